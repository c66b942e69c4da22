using DG.Tweening;
using UnityEngine;

/// <summary>
/// Boss fight camera: cameraZoom is the zoom the boss camera is set to.
/// </summary>
public class BossBattleManager : MonoBehaviour
{
    public static BossBattleManager Instance;
    public bool cameraIntroCalled;
    public float cameraZoom;

    private void Awake()
    {
        Instance = this;
    }

    public void SetCameraZoom(float zoom, float duration)
    {
        DOTween.To(() => cameraZoom, x => cameraZoom = x, zoom, duration);
    }
}

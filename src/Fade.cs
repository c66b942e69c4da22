/*
 * Drives a full-screen Image in one fixed tint. FadeIn tweens it opaque over 0.45 s. OnFadedIn
 * then resets the boss camera zoom and tweens the image clear over 0.9 s. The first instance to
 * wake becomes the shared Instance, and later copies destroy themselves.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A negative execution order runs this Awake before default-order scripts, so Instance is set
/// before they use it.
/// </summary>
[DefaultExecutionOrder(-2)]
public class Fade : MonoBehaviour
{
    public static Fade Instance;
    public Image fade;

    private void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);

        fade.gameObject.SetActive(true);
    }

    void Start()
    {
    }

    public void FadeIn(float delay = 0.1f)
    {
        if (Vollhammer.Instance != null)
        {
            // Above 0.8 fill, or above 0.4 with chestScore 3 or 4, the fade waits 0.5 s before
            // starting; otherwise it starts at once.
            if (Vollhammer.Instance.vollhammer.fillAmount > 0.8f)
            {
                Helper.Wait(this, 0.5f, () =>
                {
                    fade.color = new Color(0.1719f, 0.222f, 0.2793f, 1f);
                    fade.DOFade(1f, 0.45f).OnComplete(() => OnFadedIn());
                });
            }

            else if (Vollhammer.Instance.vollhammer.fillAmount > 0.4f && (Vollhammer.Instance.chestScore == 3 || Vollhammer.Instance.chestScore == 4))
            {
                Helper.Wait(this, 0.5f, () =>
                {
                    fade.color = new Color(0.1719f, 0.222f, 0.2793f, 1f);
                    fade.DOFade(1f, 0.45f).OnComplete(() => OnFadedIn());
                });
            }

            else
            {
                fade.color = new Color(0.1719f, 0.222f, 0.2793f, 1f);
                fade.DOFade(1f, 0.45f).OnComplete(() => OnFadedIn());
            }
        }

        else
        {
            fade.color = new Color(0.1719f, 0.222f, 0.2793f, 1f);
            fade.DOFade(1f, 0.45f).OnComplete(() => OnFadedIn());
        }
    }

    public void FadeOut(float delay = 0.1f)
    {
        fade.color = new Color(0.1719f, 0.222f, 0.2793f, 1f);
        fade.DOFade(0f, 1f);
    }

    private void OnFadedIn()
    {
        if (BossBattleManager.Instance != null)
            BossBattleManager.Instance.SetCameraZoom(0, 0);

        fade.DOFade(0f, 0.9f).OnComplete(() =>
        {
            // The zoom to 18 happens only while the camera intro has not been called.
            if (BossBattleManager.Instance != null && !BossBattleManager.Instance.cameraIntroCalled)
                BossBattleManager.Instance.SetCameraZoom(18, 0);
        });
    }
}

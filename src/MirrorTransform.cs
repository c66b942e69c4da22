using UnityEngine;

public class MirrorTransform : MonoBehaviour
{
    [SerializeField] public Transform copyFrom;
    [SerializeField] private bool mirrorPosition;
    [SerializeField] private bool mirrorRotation;
    [SerializeField] private Vector3 offset;
    [SerializeField] private Vector3 rotationOffset;
    /// <summary>
    /// LateUpdate runs after every Update, so it would read copyFrom's final pose for the frame.
    /// </summary>
    private void LateUpdate()
    {
        if (mirrorPosition)
            transform.position = copyFrom.position + offset;
        if (mirrorRotation)
            transform.rotation = copyFrom.rotation * Quaternion.Euler(rotationOffset);
    }

    /// <summary>
    /// Called after copyFrom is moved to another parent, so the copy follows at once.
    /// </summary>
    public void SetParentChange()
    {
        LateUpdate();
    }
}

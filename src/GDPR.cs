using UnityEngine;

public class GDPR : MonoBehaviour
{
    public static GDPR _Current;

    /// <summary>
    /// True while the consent dialog waits for an answer.
    /// </summary>
    public bool waiting;

    private void Awake()
    {
        _Current = this;
    }
}

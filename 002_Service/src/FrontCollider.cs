using UnityEngine;

public class FrontCollider : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; hidden in the Inspector but readable by other scripts.
    /// </summary>
    [HideInInspector] public BoxCollider box;
    private void Awake()
    {
        box = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
}

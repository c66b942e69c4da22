using UnityEngine;

/// <summary>
/// A rideable animal; offset is the camera offset while it is ridden.
/// </summary>
public class MountAI : MonoBehaviour
{
    public Vector3 offset;
}

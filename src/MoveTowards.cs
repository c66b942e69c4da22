/*
 * Each LateUpdate, places the object at target's position plus offset.
 */
using UnityEngine;

public class MoveTowards : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    private void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}

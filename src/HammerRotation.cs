/*
 * Spins the object about the z axis at rotationSpeed degrees per second, around its own pivot if
 * isSelf, else the world origin.
 */
using UnityEngine;

public class HammerRotation : MonoBehaviour
{
    public float rotationSpeed;
    public bool isSelf;

    private void Update()
    {
        if (isSelf)
        {
            transform.Rotate(Vector3.back, rotationSpeed * Time.deltaTime);
        }

        else
        {
            transform.RotateAround(Vector3.zero, Vector3.back, rotationSpeed * Time.deltaTime);
        }
    }
}

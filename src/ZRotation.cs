/*
 * Each frame, spins the object about Z at rotationSpeed degrees per second, either in place or
 * around the world origin.
 */
using UnityEngine;

public class ZRotation : MonoBehaviour
{
	private void Update()
	{
		if (isSelf)
		{
			transform.Rotate(Vector3.back, rotationSpeed * Time.deltaTime);
		}
		else
		{
			// Pivots about world (0,0,0), so the object orbits. For example, a speed of 90 at 60
			// fps turns it 1.5 degrees per frame.
			transform.RotateAround(Vector3.zero, Vector3.back, rotationSpeed * Time.deltaTime);
		}
	}

	public float rotationSpeed;

	public bool isSelf;
}

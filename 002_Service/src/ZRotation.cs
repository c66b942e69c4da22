using UnityEngine;

public class ZRotation : MonoBehaviour
{
	/// <summary>
	/// Runs once per rendered frame while the component is enabled.
	/// </summary>
	private void Update()
	{
	}

	public float rotationSpeed;

	public bool isSelf;
}

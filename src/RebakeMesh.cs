using UnityEngine;

public class RebakeMesh : MonoBehaviour
{
	public static RebakeMesh Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Rebaking re-renders the object's mesh; nothing is drawn here, so there is nothing to redo.
	/// </summary>
	public void RebakeThisMesh(GameObject target, float a, float b, float c, float d)
	{
	}
}

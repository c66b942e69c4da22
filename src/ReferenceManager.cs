using UnityEngine;

/// <summary>
/// Scene object that runs coroutines for objects that have none of their own.
/// </summary>
public class ReferenceManager : MonoBehaviour
{
	public static ReferenceManager Inst;

	private void Awake()
	{
		Inst = this;
	}
}

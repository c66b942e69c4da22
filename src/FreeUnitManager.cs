using UnityEngine;

public class FreeUnitManager : MonoBehaviour
{
	public static FreeUnitManager Instance;

	/// <summary>
	/// Set while the free units of the stage are still to be given.
	/// </summary>
	public bool shouldSpawn;

	private void Awake()
	{
		Instance = this;
	}
}

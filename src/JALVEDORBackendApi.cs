using UnityEngine;

public class JALVEDORBackendApi : MonoBehaviour
{
	public static JALVEDORBackendApi Instance;

	/// <summary>
	/// The player's placed buildings as the backend sent them.
	/// </summary>
	public PlacedBuildingData PlacedBuildingData = new PlacedBuildingData();

	private void Awake()
	{
		Instance = this;
	}
}

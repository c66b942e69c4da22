using UnityEngine;

/// <summary>
/// The zone where a fallen tower can be claimed again; a tower fall shows it.
/// </summary>
public class ClaimableZone : MonoBehaviour
{
	public static ClaimableZone instance;

	[SerializeField] private GameObject zone;

	private void Awake()
	{
		instance = this;
	}

	public void ClaimTower()
	{
		zone.SetActive(true);
	}
}

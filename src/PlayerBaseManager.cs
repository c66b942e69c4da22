using UnityEngine;

/// <summary>
/// Holds the player's bases and counts how many of their towers have fallen.
/// </summary>
public class PlayerBaseManager : MonoBehaviour
{
	public static PlayerBaseManager Instance;

	public PlayerBase PlayerBase = new PlayerBase();

	public int KillCount;

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
		EventsController.OnPlayerTowerFallEvent += this.PlayerTowerFall;
	}

	private void OnDisable()
	{
		EventsController.OnPlayerTowerFallEvent -= this.PlayerTowerFall;
	}

	private void PlayerTowerFall()
	{
		this.KillCount++;
	}
}

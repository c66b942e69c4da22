using UnityEngine;

/// <summary>
/// The player's tuning for the scene. The health and damage of playerData follow the saved hero
/// levels (PlayerHealthLevel, DamageLevel), each level picking its row of playerLevels. The game
/// counts as started once the GameLoader has finished loading.
/// </summary>
public class GlobalGameConfig : MonoBehaviour
{
	public static GlobalGameConfig instance;

	public float playerMoveSpeed;
	public Vector3 respawnPosition;
	[SerializeField] private PlayerConfigData[] playerLevels;
	[SerializeField] private int playerLevelCapacity;
	[SerializeField] private int playerHealCost;
	[SerializeField] private int playerHealAmount;

	private bool gameStarted;

	public PlayerConfigData playerData => new PlayerConfigData
	{
		health = LevelData(PPKeys.PlayerHealthLevel).health,
		damage = LevelData(PPKeys.DamageLevel).damage
	};

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		GameLoader.Instance.OnLoadComplete += () => gameStarted = true;
	}

	private PlayerConfigData LevelData(PPKeys levelKey)
	{
		return playerLevels[PPController.GetItem(levelKey)];
	}

	public int GetPlayerLevelCapacity()
	{
		return playerLevelCapacity;
	}

	public int GetPlayerHealCost()
	{
		return playerHealCost;
	}

	public int GetPlayerHealAmount()
	{
		return playerHealAmount;
	}

	public bool IsGameStarted()
	{
		return gameStarted;
	}
}

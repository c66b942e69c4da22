using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide game state: the unit life tables, the colonies, the market coin values and the
/// level result read when the level ends.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public static bool IsNewVenuGame;
	public static int BaseCoinsAdMarket = 500;
	public static int BaseCoinsFullMarket = 1000;
	public static EventVersion2 eventVersion2 = new EventVersion2();
	public static bool IsLevelLost;
	public static float TimeLeft;
	public static int LevelPlayers = 1;
	public static Action<ALife> removeFromLife = delegate { };
	public static float PriestRatio = 1f;
	public static int EnemyNPCCount = 10;
	public static UserAccount User = new UserAccount();

	public AudioSource sfxSource;
	public Transform _gameScene;
	public Dictionary<ColoniesTag, GameObject> currentColonies = new Dictionary<ColoniesTag, GameObject>();
	public Dictionary<string, NPCLifeMultiplier> NPCLifeMultipliers = new Dictionary<string, NPCLifeMultiplier>();
	public LCDReference CurrentLCDReference = new LCDReference();
	public LCDData CurrentLCD = new LCDData();

	public static bool TutorialFinished
	{
		get { return PlayerPrefs.GetInt("TutorialFinished", 0) == 1; }
		set { PlayerPrefs.SetInt("TutorialFinished", value ? 1 : 0); }
	}

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Market coin values grow with the saved market multiplier.
	/// </summary>
	public int CalculateCoinWithMultiplier(int coins)
	{
		return coins * Mathf.Max(1, PlayerPrefs.GetInt("adMult", 1));
	}

	public bool IsTutorial()
	{
		return !TutorialFinished;
	}

	public void AddReward(int coins)
	{
		PPController.AddCoin(coins);
	}

	/// <summary>
	/// Raises the maximum health of the player's town hall.
	/// </summary>
	public static void AddMaxHealth(int amount)
	{
		var townHall = FindObjectOfType<PlayerTownHall>();
		if (townHall != null)
			townHall.MaxHealth += amount;
	}

	public static bool InRatio(float value, float ratio)
	{
		return value < ratio;
	}

	/// <summary>
	/// The ratio is the chance in percent that the next unit is an elite.
	/// </summary>
	public static bool SpawnElite(int totalCount, int ratio)
	{
		return totalCount > 0 && UnityEngine.Random.Range(0, 100) < ratio;
	}
}

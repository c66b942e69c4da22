/*
 * Shares game-wide data such as the player's life, level infos and the tower health range through
 * a static Instance set in Awake; the execution order of -1010 runs that Awake before scripts at
 * default order, so they can read Instance in their own Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PathCreation;

[DefaultExecutionOrder (-1010)]
public partial class DataManager : MonoBehaviour {
    public static DataManager Instance;
    public ALife playerLife;
    public int maxLevel;
    public static readonly int EnemyTownHallRewardCoin;
    public static readonly int TownHallInitCost;
    public static readonly int TownHallUpgradeCost;
    public static readonly int TownHallInitHealth;
    public static readonly int TownHallUpgradeHealth;
    public Vector2Int towerHealthRange;
    public LevelDataInfo[] levelDataInfos;

    private void Awake() {
        Instance = this;
    }

    private void OnEnable() {
    }

    private void OnDisable() {
    }

    private void IncreaseToNextLevel() {
    }

    public int EnemyTowerHealth() {
        // Integer Random.Range excludes its maximum, so adding one makes y reachable: a range of
        // (100, 150) yields 100 through 150.
        return Random.Range(towerHealthRange.x, towerHealthRange.y + 1);
    }

    public int GetCurrentSoliderCount(NPCType nPCType) {
        return default(int);
    }
}

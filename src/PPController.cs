/*
 * Static helpers that keep the player's saved counters (coins, items, rock, completed bases,
 * deaths and soldier counts) in PlayerPrefs, one integer per key. Most keys are the PPKeys name as
 * text, and soldier keys are built from "NPCCount" and the NPC type. Writes that other systems
 * react to also notify them: coin changes raise AmountChangedEvent, rock changes push progress to
 * the current base through BaseController, and soldier changes notify that type's barrack. Nothing
 * is held in memory, so every read goes back to PlayerPrefs.
 */
using UnityEngine;

[DefaultExecutionOrder(-100)]
public partial class PPController : MonoBehaviour
{
    private const string BaseCompleted = "BaseCompleted";


    private void Awake()
    {
    }

    /// <summary>
    /// Clears the player's mount flag before reporting kills, so PlayerController.instance must
    /// exist when this is called.
    /// </summary>
    public static void AddEnemy(int count = 1)
    {
        if (PlayerController.instance.onMount)
            PlayerController.instance.onMount = false;

        GameEvents.EnemyKilledEvent(count);
    }

    /// <summary>
    /// Reads through GetItem, so a save that never held coins starts at 150: AddCoin(10) then
    /// stores 160.
    /// </summary>
    public static void AddCoin(int amount = 1)
    {
        var coinAmount = GetItem(PPKeys.Coin);

        // A spend is refused only when the balance is already zero or below, so 5 coins and an
        // amount of -10 store -5.
        if (amount < 0 && coinAmount <= 0)
            return;

        PlayerPrefs.SetInt(PPKeys.Coin.ToString(), coinAmount + amount);

        GameEvents.AmountChangedEvent();
    }

    public static void AddItem(PPKeys itemKey, int count = 1)
    {
        var itemCount = PlayerPrefs.GetInt(itemKey.ToString(), 0);
        PlayerPrefs.SetInt(itemKey.ToString(), itemCount + count);
    }

    public static void SetItem(PPKeys itemKey, int amount)
    {
        PlayerPrefs.SetInt(itemKey.ToString(), amount);
    }

    /// <summary>
    /// A stored negative count is treated as zero, and the removal is clamped to what is held: 3
    /// held and 5 removed leaves 0, and a negative count removes nothing.
    /// </summary>
    public static void RemoveItem(PPKeys itemKey, int count)
    {
        var itemCount = PlayerPrefs.GetInt(itemKey.ToString(), 0);

        if (itemCount < 0)
            itemCount = 0;

        count = Mathf.Clamp(count, 0, itemCount);
        PlayerPrefs.SetInt(itemKey.ToString(), itemCount - count);
    }

    /// <summary>
    /// Coins start at 150 when the key was never written; every other item at 0.
    /// </summary>
    public static int GetItem(PPKeys itemKey)
    {
        return PlayerPrefs.GetInt(itemKey.ToString(), itemKey == PPKeys.Coin ? 150 : 0);
    }

    /// <summary>
    /// Increments the player death counter, as RemoveNPC does the NPC one.
    /// </summary>
    public static void RemovePlayer()
    {
        PlayerPrefs.SetInt(PPKeys.PlayerDiedCount.ToString(), PlayerPrefs.GetInt(PPKeys.PlayerDiedCount.ToString(), 0) + 1);
    }

    public static void RemoveNPC()
    {
        PlayerPrefs.SetInt(PPKeys.NpcDiedCount.ToString(), PlayerPrefs.GetInt(PPKeys.NpcDiedCount.ToString(), 0) + 1);
    }

    public static int GetCompleteBaseCount()
    {
        return PlayerPrefs.GetInt(PPKeys.CompleteBaseCount.ToString(), 0);
    }

    public static int GetRockCount()
    {
        return PlayerPrefs.GetInt(PPKeys.CollectedRockCount.ToString(), 0);
    }

    public static void SetBaseCompleteCount(int index)
    {
        PlayerPrefs.SetInt(PPKeys.CompleteBaseCount.ToString(), index);
    }

    /// <summary>
    /// Adds to the collected rock total and reports that total minus the completed base count to
    /// the current base: 10 collected, 2 bases and a deposit of 5 store 15 and report 13. A
    /// negative amount lowers both.
    /// </summary>
    public static void BulkDepositRock(int amount)
    {
        int rockCount = GetRockCount() + amount;
        PlayerPrefs.SetInt(PPKeys.CollectedRockCount.ToString(), rockCount);

        int baseCount = GetCompleteBaseCount();
        BaseController.instance.GetCurrentBase().UpdateBaseProgress(rockCount - baseCount);
    }

    /// <summary>
    /// Rock and CollectedRockCount are separate keys. The collected total is only adjusted while
    /// it holds rock, and Rock is always reduced, even below zero.
    /// </summary>
    public static void UseRock(int amount = 1)
    {
        var rockAmount = PlayerPrefs.GetInt(PPKeys.Rock.ToString(), 0);

        if (GetRockCount() > 0)
        {
            // This also lowers the collected total and updates the current base's progress.
            BulkDepositRock(-amount);
        }

        PlayerPrefs.SetInt(PPKeys.Rock.ToString(), rockAmount - amount);
    }

    /// <summary>
    /// Adds to the "NPCCount" plus type key, logs the key and new count at error level, then
    /// notifies the barrack.
    /// </summary>
    public static void AddSoldierCount(NPCType key, int count = 1)
    {
        int soldier = PlayerPrefs.GetInt("NPCCount" + key, 0);
        PlayerPrefs.SetInt("NPCCount" + key, soldier + count);
        Debug.LogError(" SOLDIER ITEM OTOMATiK KAYDEDİLDİ ==> " + key.ToString() + " - " + GetSoldierCount(key));

        tryToSend(key);
    }

    public static void SetSoldierCount(NPCType key, int amount)
    {
        PlayerPrefs.SetInt("NPCCount" + key, amount);
        Debug.LogError(" SOLDIER ITEM OTOMATiK KAYDEDİLDİ ==> " + key.ToString() + " - " + GetSoldierCount(key));

        tryToSend(key);
    }


    public static int GetSoldierCount(NPCType key)
    {
        return PlayerPrefs.GetInt("NPCCount" + key, 0);
    }

    /// <summary>
    /// Elite counts use the "NPCCount" plus "Elite" plus type key, so they never mix with the
    /// regular count of the same type.
    /// </summary>
    public static void AddEliteSoldierCount(NPCType key, int count = 1)
    {
        int soldier = PlayerPrefs.GetInt("NPCCount" + NPCType.Elite + key, 0);
        PlayerPrefs.SetInt("NPCCount" + NPCType.Elite + key, soldier + count);
        Debug.LogError(" SOLDIER ITEM OTOMATiK KAYDEDİLDİ ==> " + key.ToString() + " - " + GetSoldierCount(key));

        // The key is passed as text with the Elite prefix, and tryToSend strips it again to find
        // the barrack type.
        tryToSend("" + NPCType.Elite + key);
    }

    public static void SetEliteSoldierCount(NPCType key, int amount)
    {
        PlayerPrefs.SetInt("NPCCount" + NPCType.Elite + key, amount);
        Debug.LogError(" SOLDIER ITEM OTOMATiK KAYDEDİLDİ ==> " + key.ToString() + " - " + GetSoldierCount(key));

        tryToSend("" + NPCType.Elite + key);
    }


    public static int GetEliteSoldierCount(NPCType key)
    {
        return PlayerPrefs.GetInt("NPCCount" + NPCType.Elite + key, 0);
    }


    /// <summary>
    /// Sums the elite and regular counts of one type; both default to 0 when never written.
    /// </summary>
    public static int GetBothSoldierCount(NPCType key)
    {
        return GetEliteSoldierCount(key) + GetSoldierCount(key);
    }

    /// <summary>
    /// Tells the barrack of the key's NPC type that its soldier count changed.
    /// </summary>
    static void tryToSend(NPCType key)
    {
        tryToSend(key.ToString());
    }

    /// <summary>
    /// Removes every "Elite" in the key and parses the rest as an NPCType. If the key is Elite
    /// itself, nothing is left, the parse fails, and no event is raised.
    /// </summary>
    static void tryToSend(string key)
    {
        if (System.Enum.TryParse(key.Replace(NPCType.Elite.ToString(), ""), out NPCType npcType))
            EventsController.RaiseBarrackUpdateEvent(npcType);
    }
}

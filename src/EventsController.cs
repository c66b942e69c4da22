using System;
using UnityEngine;

/// <summary>
/// Every member is static, so publishers and listeners share one set of events through the class
/// itself, and no instance has to be in a scene. Field-like events can only be invoked from inside
/// the declaring class, so other code must call the matching Raise method. Each Raise method runs
/// its handlers synchronously, in the order they subscribed, on the caller's thread. If one handler
/// throws, the later ones are skipped and the exception reaches the caller.
/// </summary>
public class EventsController : MonoBehaviour
{
	public static void RaiseReachHomeEvent()
	{
		// The null-conditional invoke makes raising with no subscribers a no-op rather than a
		// NullReferenceException.
		OnReachHomeEvent?.Invoke();
	}

	/// <summary>
	/// Static events keep a strong reference to each handler's target, and this survives scene
	/// loads. A listener that never unsubscribes stays reachable and keeps being called after its
	/// object is destroyed.
	/// </summary>
	public static event Action OnReachHomeEvent;

	public static void RaiseWaveTimerStartEvent()
	{
		OnWaveTimerStartEvent?.Invoke();
	}

	public static event Action OnWaveTimerStartEvent;

	public static void RaiseBulkDepositRockEvent(int amount)
	{
		// The amount is passed to handlers unchanged, with no range check, so zero or negative
		// values reach subscribers as given.
		OnBulkDepositRockEvent?.Invoke(amount);
	}

	public static event Action<int> OnBulkDepositRockEvent;

	public static void RaisePlayerDamageDealEvent(int amount, Vector3 pos)
	{
		// The position travels with the amount, so handlers can act at that world point without
		// looking anything up.
		OnPlayerDamageDealEvent?.Invoke(amount, pos);
	}

	public static event Action<int, Vector3> OnPlayerDamageDealEvent;

	public static void RaiseUseRockEvent()
	{
		OnUseRockEvent?.Invoke();
	}

	public static event Action OnUseRockEvent;

	public static void RaiseBulkUseRockEvent(int amount)
	{
		OnBulkUseRockEvent?.Invoke(amount);
	}

	public static event Action<int> OnBulkUseRockEvent;

	public static void RaiseBaseCreateEvent(int index)
	{
		// The index is forwarded unchecked, and each handler must map it to a base itself.
		OnBaseCreateEvent?.Invoke(index);
	}

	public static event Action<int> OnBaseCreateEvent;

	public static void RaiseUpgradeShowEvent(BaseType baseType)
	{
		OnUpgradeShowEvent?.Invoke(baseType);
	}

	public static event Action<BaseType> OnUpgradeShowEvent;

	public static void RaiseUpgradeCloseEvent()
	{
		OnUpgradeCloseEvent?.Invoke();
	}

	public static event Action OnUpgradeCloseEvent;

	public static void RaiseEnemyTownHallFallEvent()
	{
		// This method raises OnEnemyTowerFallEvent, so code reacting to it subscribes to that
		// event, not to one named after the method.
		OnEnemyTowerFallEvent?.Invoke();
	}

	public static event Action OnEnemyTowerFallEvent;

	public static void RaisePlayerTowerFallEvent()
	{
		OnPlayerTowerFallEvent?.Invoke();
	}

	public static event Action OnPlayerTowerFallEvent;

	public static void RaiseSendMsgEvent(string msg, int eventType)
	{
		// The message and eventType are both forwarded as given. What each eventType value means
		// is decided by the subscribers, not here.
		OnSendMsgEvent?.Invoke(msg, eventType);
	}

	public static event Action<string, int> OnSendMsgEvent;

	public static void RaisePlayerHealEvent()
	{
		OnPlayerHealEvent?.Invoke();
	}

	public static event Action OnPlayerHealEvent;

	public static void RaisePlayerLevelUpEvent()
	{
		OnPlayerLevelUpEvent?.Invoke();
	}

	public static event Action OnPlayerLevelUpEvent;

	public static void RaiseTownHallLevelUpEvent()
	{
		OnTownHallLevelUpEvent?.Invoke();
	}

	public static event Action OnTownHallLevelUpEvent;

	public static void RaiseMinerLevelUpEvent()
	{
		OnMinerLevelUpEvent?.Invoke();
	}

	public static event Action OnMinerLevelUpEvent;

	public static void RaiseWatchTowerLevelUpEvent(BaseType baseType)
	{
		OnWatchTowerLevelUpEvent?.Invoke(baseType);
	}

	public static event Action<BaseType> OnWatchTowerLevelUpEvent;

	public static void RaiseDamageLevelUpEvent()
	{
		OnDamageLevelUpEvent?.Invoke();
	}

	public static event Action OnDamageLevelUpEvent;

	public static void RaiseArmorLevelUpEvent()
	{
		OnArmorLevelUpEvent?.Invoke();
	}

	public static event Action OnArmorLevelUpEvent;

	public static void RaiseShowArrowEvent(int index)
	{
		OnShowArrowEvent?.Invoke(index);
	}

	public static event Action<int> OnShowArrowEvent;

	public static void RaisePlayerAttackTownhallEvent(Transform player)
	{
		// Handlers receive the player's Transform by reference, so they see its live position and
		// any changes made to it.
		OnPlayerAttackTownhallEvent?.Invoke(player);
	}

	public static event Action<Transform> OnPlayerAttackTownhallEvent;

	public static void RaiseSoldierSpawnStart(NPCType npcType, float duration)
	{
		// The NPC type and duration are forwarded unchanged. Any timing based on the duration is
		// up to the subscribers.
		OnSoldierSpawnStart?.Invoke(npcType, duration);
	}

	public static event Action<NPCType, float> OnSoldierSpawnStart;

	public static void RaiseBarrackUpdateEvent(NPCType barrackType)
	{
		OnBarrackUpdateEvent?.Invoke(barrackType);
	}

	public static event Action<NPCType> OnBarrackUpdateEvent;

	public static void RaisePlayerGetCoinEvent(int amount, Vector3 pos)
	{
		OnPlayerGetCoinEvent?.Invoke(amount, pos);
	}

	public static event Action<int, Vector3> OnPlayerGetCoinEvent;

	public static void RaiseToggleButtonPressed(ToggleType toggle)
	{
		OnToggleButtonPressed?.Invoke(toggle);
	}

	public static event Action<ToggleType> OnToggleButtonPressed;

	public static void RaiseRewardUnitPopupCloseEvent()
	{
		OnRewardUnitPopupCloseEvent?.Invoke();
	}

	public static event Action OnRewardUnitPopupCloseEvent;

	public static void RaiseRewardCoinPopupEvent()
	{
		OnRewardCoinPopupEvent?.Invoke();
	}

	public static event Action OnRewardCoinPopupEvent;

	public static void RaisePlayerReviveEvent()
	{
		OnPlayerReviveEvent?.Invoke();
	}

	public static event Action OnPlayerReviveEvent;

	public static void RaiseCameraZoomEvent(bool isZoom)
	{
		OnCameraZoomEvent?.Invoke(isZoom);
	}

	public static event Action<bool> OnCameraZoomEvent;

	public static void RaiseRewardUnitPopupEvent()
	{
		OnRewardUnitPopupEvent?.Invoke();
	}

	public static event Action OnRewardUnitPopupEvent;

	public static void RaiseCloseOtherPopupEvent(IPopup popup)
	{
		// The popup argument lets each handler tell the popup being opened apart from the others
		// it should close.
		OnCloseOtherPopupEvent?.Invoke(popup);
	}

	public static event Action<IPopup> OnCloseOtherPopupEvent;

	public static void RaiseEnemyAttackTownhallEvent(Transform transform)
	{
		// Like the player variant above, this passes a live Transform, here for the enemy side.
		OnEnemyAttackTownhallEvent?.Invoke(transform);
	}

	public static event Action<Transform> OnEnemyAttackTownhallEvent;

	public static void RaiseAutoMinerFullEvent()
	{
		OnAutoMinerFullEvent?.Invoke();
	}

	public static event Action OnAutoMinerFullEvent;

	public static void RaiseSkinChangeEvent(int id)
	{
		OnSkinChangeEvent?.Invoke(id);
	}

	public static event Action<int> OnSkinChangeEvent;

	public static void RaiseRemoveAdPopupEvent()
	{
		OnRemoveAdPopupEvent?.Invoke();
	}

	public static event Action OnRemoveAdPopupEvent;

	public static void RaiseRebuildAllBaseEvent()
	{
		OnRebuildAllBaseEvent?.Invoke();
	}

	public static event Action OnRebuildAllBaseEvent;

	public static void RaisePlayerBaseFallEvent()
	{
		OnPlayerBaseFallEvent?.Invoke();
	}

	public static event Action OnPlayerBaseFallEvent;

	public static void RaiseRewardCoinPopupCloseEvent()
	{
		OnRewardCoinPopupCloseEvent?.Invoke();
	}

	public static event Action OnRewardCoinPopupCloseEvent;

	public static void RaiseMountedEvent(MountAI mountAI)
	{
		// The same MountAI instance is passed to every subscriber. Pairing it with the one later
		// sent to OnEndMountEvent lets listeners match a mount to its dismount.
		OnMountedEvent?.Invoke(mountAI);
	}

	public static event Action<MountAI> OnMountedEvent;

	public static void RaiseEndMountEvent(MountAI mountAI)
	{
		OnEndMountEvent?.Invoke(mountAI);
	}

	public static event Action<MountAI> OnEndMountEvent;

	public static void RaiseNotEnoughCash(BuyArea buyArea, bool dead)
	{
		// The handler field behind this method is named onNotEnoughCash, in lower camel case
		// unlike the rest, and subscribers must use that exact name.
		onNotEnoughCash?.Invoke(buyArea, dead);
	}

	/// <summary>
	/// Handlers receive the BuyArea and the dead flag as passed, and nothing here checks the
	/// BuyArea for null.
	/// </summary>
	public static event Action<BuyArea, bool> onNotEnoughCash;
}

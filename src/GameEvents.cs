using System;
using UnityEngine;

/// <summary>
/// Static event hub of the stage. Each event is a public delegate field that starts empty, so any
/// system can subscribe to it and raise it without a null check.
/// </summary>
public static class GameEvents
{
	public static Action OnPlayerHealthChange = delegate { };

	public static Action ChestFalling = delegate { };

	public static Action BaseWon = delegate { };

	public static Action BaseAttack = delegate { };

	public static Action BaseUpgrade = delegate { };

	public static Action BaseDefence = delegate { };

	public static Action<int> EnemyKilledEvent = delegate { };

	public static Action AmountChangedEvent = delegate { };

	public static Action<int> UpdatePlayerHealthEvent = delegate { };

	public static Action<MarkerType, Transform> MarkerFade = delegate { };
}

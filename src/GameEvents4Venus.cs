using System;
using UnityEngine;

/// <summary>
/// Stage events used while GameManager.IsNewVenuGame is false, shaped like GameEvents.
/// </summary>
public static class GameEvents4Venus
{
	public static Action ChestFalling = delegate { };

	public static Action BaseWon = delegate { };

	public static Action BaseAttack = delegate { };

	public static Action BaseUpgrade = delegate { };

	public static Action BaseDefence = delegate { };

	public static Action<MarkerType, Transform> MarkerFade = delegate { };
}

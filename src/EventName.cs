public enum EventName
{
	/// <summary>
	/// ActivateBossHealthBarEvent is 0 and AttackFromGroupEvent is 1.
	/// </summary>
	ActivateBossHealthBarEvent,
	AttackFromGroupEvent
}

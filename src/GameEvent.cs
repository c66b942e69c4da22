/// <summary>
/// Keys of EventManager's GameEvent bus; ALife broadcasts OnHealthChange.
/// </summary>
public enum GameEvent
{
	OnHealthChange,
	OnPlayerAttack,
	OnSoldierKilled,
	OnEliteSoldierKilled,
	OnNPCVoiceHit
}

public enum EventName
{
	ActivateBossHealthBarEvent
}

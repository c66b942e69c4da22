/// <summary>
/// A small listener list; a listener is removed by delegate equality (same method and target).
/// </summary>
public class EventVersion2
{
	public delegate void EventAction2();

	private EventAction2 listeners;

	public void AddListener(EventAction2 listener)
	{
		listeners += listener;
	}

	public void RemoveListener(EventAction2 listener)
	{
		listeners -= listener;
	}

	public void Invoke()
	{
		listeners?.Invoke();
	}
}

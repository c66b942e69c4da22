using System;
using System.Collections.Generic;

/// <summary>
/// Event bus keyed by EventName whose events carry one value of type T.
/// </summary>
public static class EventManager<T>
{
	private static readonly Dictionary<EventName, Action<T>> events = new Dictionary<EventName, Action<T>>();

	public static void Listen(EventName eventName, Action<T> action)
	{
		events.TryGetValue(eventName, out var current);
		events[eventName] = current + action;
	}

	public static void Unsubscribe(EventName eventName, Action<T> action)
	{
		if (events.TryGetValue(eventName, out var current))
			events[eventName] = current - action;
	}

	public static void Trigger(EventName eventName, T value)
	{
		if (events.TryGetValue(eventName, out var current))
			current?.Invoke(value);
	}
}

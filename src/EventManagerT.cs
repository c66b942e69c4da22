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
		EventManager.Add(events, eventName, action);
	}

	public static void Unsubscribe(EventName eventName, Action<T> action)
	{
		EventManager.Remove(events, eventName, action);
	}

	public static void Trigger(EventName eventName, T value)
	{
		if (events.TryGetValue(eventName, out var current))
			current?.Invoke(value);
	}
}

/// <summary>
/// Event bus keyed by EventName whose events carry two values.
/// </summary>
public static class EventManager<T1, T2>
{
	private static readonly Dictionary<EventName, Action<T1, T2>> events = new Dictionary<EventName, Action<T1, T2>>();

	public static void Listen(EventName eventName, Action<T1, T2> action)
	{
		EventManager.Add(events, eventName, action);
	}

	public static void Unsubscribe(EventName eventName, Action<T1, T2> action)
	{
		EventManager.Remove(events, eventName, action);
	}
}

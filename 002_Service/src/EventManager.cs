using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event bus keyed by name or by GameEvent, for the events that EventsController does not carry.
/// </summary>
public static class EventManager
{
	private static readonly Dictionary<string, Action> named = new Dictionary<string, Action>();
	private static readonly Dictionary<GameEvent, Action> events = new Dictionary<GameEvent, Action>();

	public static void StartListening(string eventName, Action listener)
	{
		named.TryGetValue(eventName, out var current);
		named[eventName] = current + listener;
	}

	public static void StopListening(string eventName, Action listener)
	{
		if (named.TryGetValue(eventName, out var current))
			named[eventName] = current - listener;
	}

	public static void TriggerEvent(string eventName)
	{
		if (named.TryGetValue(eventName, out var current))
			current?.Invoke();
	}

	public static void AddListener(GameEvent gameEvent, Action listener)
	{
		events.TryGetValue(gameEvent, out var current);
		events[gameEvent] = current + listener;
	}

	public static void RemoveListener(GameEvent gameEvent, Action listener)
	{
		if (events.TryGetValue(gameEvent, out var current))
			events[gameEvent] = current - listener;
	}

	/// <summary>
	/// Adds the listener once: an earlier subscription of the same handler is replaced.
	/// </summary>
	public static void UpdateListener(GameEvent gameEvent, Action listener)
	{
		RemoveListener(gameEvent, listener);
		AddListener(gameEvent, listener);
	}

	public static void Broadcast(GameEvent gameEvent, GameObject sender = null)
	{
		if (events.TryGetValue(gameEvent, out var current))
			current?.Invoke();
	}
}

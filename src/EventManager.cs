/*
 * Keeps one multicast Action per key in two static dictionaries, one keyed by name and one by
 * GameEvent. The public methods route to shared Add, Remove and Invoke helpers, and
 * EventManager<T> reuses Add and Remove for its own dictionaries. Listeners take no arguments.
 */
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
		Add(named, eventName, listener);
	}

	public static void StopListening(string eventName, Action listener)
	{
		Remove(named, eventName, listener);
	}

	public static void TriggerEvent(string eventName)
	{
		Invoke(named, eventName);
	}

	public static void AddListener(GameEvent gameEvent, Action listener)
	{
		Add(events, gameEvent, listener);
	}

	public static void RemoveListener(GameEvent gameEvent, Action listener)
	{
		Remove(events, gameEvent, listener);
	}

	/// <summary>
	/// Adds the listener once: an earlier subscription of the same handler is replaced.
	/// </summary>
	public static void UpdateListener(GameEvent gameEvent, Action listener)
	{
		RemoveListener(gameEvent, listener);
		AddListener(gameEvent, listener);
	}

	/// <summary>
	/// The sender is not passed on, because listeners are parameterless Actions.
	/// </summary>
	public static void Broadcast(GameEvent gameEvent, GameObject sender = null)
	{
		Invoke(events, gameEvent);
	}

	internal static void Add<TKey, TAction>(Dictionary<TKey, TAction> bus, TKey key, TAction listener) where TAction : Delegate
	{
		// A missing key leaves current null, and Combine(null, listener) yields just the listener.
		bus.TryGetValue(key, out var current);
		bus[key] = (TAction)Delegate.Combine(current, listener);
	}

	internal static void Remove<TKey, TAction>(Dictionary<TKey, TAction> bus, TKey key, TAction listener) where TAction : Delegate
	{
		// Removing the last listener leaves the key mapped to null instead of deleting it; the
		// null check in Invoke covers that case.
		if (bus.TryGetValue(key, out var current))
			bus[key] = (TAction)Delegate.Remove(current, listener);
	}

	private static void Invoke<TKey>(Dictionary<TKey, Action> bus, TKey key)
	{
		if (bus.TryGetValue(key, out var current))
			current?.Invoke();
	}
}

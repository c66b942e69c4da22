/*
 * Extension helpers that find the nearest living unit, punch-scale a transform, measure a distance
 * and swap two list items.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// The position of the closest living unit within range, or Vector3.zero when none is.
	/// </summary>
	public static Vector3 FindClosest(this List<NPCController> npcs, Vector3 position, float range, out NPCController closest)
	{
		closest = null;
		// The search starts at range and needs a strictly smaller distance, so a unit at exactly
		// range is skipped; with range 5 and units at 3 and 4, the unit at 3 wins.
		var best = range;
		foreach (var npc in npcs)
		{
			if (npc == null || npc.state == NPCState.Dead)
				continue;
			var distance = Vector3.Distance(npc.transform.position, position);
			if (distance < best)
			{
				best = distance;
				closest = npc;
			}
		}

		return closest != null ? closest.transform.position : Vector3.zero;
	}

	public static Tween DoPunchScale(this Transform transform, Vector3 punch)
	{
		// Two yoyo loops of 0.1s scale the transform up by punch and back again, 0.2s in total.
		return transform.DOScale(transform.localScale + punch, .1f).SetLoops(2, LoopType.Yoyo);
	}

	public static float DistanceTo(this Vector3 from, Vector3 to)
	{
		return Vector3.Distance(from, to);
	}

	public static void Swap<T>(this IList<T> list, int i, int j)
	{
		var item = list[i];
		list[i] = list[j];
		list[j] = item;
	}
}

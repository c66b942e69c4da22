using System;
using System.Collections;
using UnityEngine;

namespace Dorrivex.Utility
{
	public static class Clock
	{
		public static class SeExt
		{
			/// <summary>
			/// Calls the action count times, interval seconds apart, on the owner's coroutine; with
			/// immediate the first call comes at once, else after one interval.
			/// </summary>
			public static Coroutine MakeRepeater(MonoBehaviour owner, float interval, Action action, int count, bool immediate)
			{
				return owner.StartCoroutine(Repeat(interval, action, count, immediate));
			}

			private static IEnumerator Repeat(float interval, Action action, int count, bool immediate)
			{
				for (var i = 0; i < count; i++)
				{
					if (i > 0 || !immediate)
						yield return new WaitForSeconds(interval);
					action();
				}
			}
		}
	}
}

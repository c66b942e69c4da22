// Stands in for the Unity engine API UnityEngine.Coroutine and the yield instructions (WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForSecondsRealtime : YieldInstruction { public float waitTime { get; set; } public WaitForSecondsRealtime(float time) { waitTime = time; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Fixed, EndOfFrame, Child, Done }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Wait wait;
		float until;
		bool realtime;
		int lastFrame = -1;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.Begin();
			return c;
		}

		void Begin()
		{
			owner.coroutines.Add(this);
			Engine.routines.Add(this);
			Advance();
		}

		internal void Stop()
		{
			if (wait == Wait.Done) return;
			wait = Wait.Done;
			owner.coroutines.Remove(this);
			Engine.routines.Remove(this);
		}

		void Advance()
		{
			lastFrame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, owner); more = false; }
			if (wait == Wait.Done) return;
			if (!more)
			{
				Stop();
				foreach (var w in waiters) if (w.wait == Wait.Child) w.Advance();
				return;
			}
			until = float.MinValue;
			realtime = false;
			wait = Wait.Frame;
			switch (routine.Current)
			{
				case WaitForSeconds w: until = Time.time + w.seconds; break;
				case WaitForSecondsRealtime w: until = Time.realtimeSinceStartup + w.waitTime; realtime = true; break;
				case WaitForEndOfFrame _: wait = Wait.EndOfFrame; break;
				case WaitForFixedUpdate _: wait = Wait.Fixed; break;
				case Coroutine c: if (c.wait != Wait.Done) { wait = Wait.Child; c.waiters.Add(this); } break;
				case IEnumerator e:
					var child = new Coroutine { owner = owner, routine = e };
					wait = Wait.Child;
					child.waiters.Add(this);
					child.Begin();
					break;
			}
		}

		internal static void Resume(Wait phase)
		{
			foreach (var c in Engine.routines.ToArray())
			{
				if (c.wait != phase || phase == Wait.Frame && c.lastFrame == Time.frameCount) continue;
				if ((c.realtime ? Time.realtimeSinceStartup : Time.time) < c.until - 1e-5f) continue;
				c.Advance();
			}
		}
	}
}

// Stands in for the Unity engine API UnityEngine.Coroutine and the yield instructions (WaitForSeconds, WaitForEndOfFrame, WaitUntil...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Fixed, EndOfFrame, Child, Done }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Wait wait;
		float until = float.MinValue;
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
			owner.coroutines.Add(c);
			Engine.routines.Add(c);
			c.Advance();
			return c;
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
			if (!more) { Finish(); return; }
			var y = routine.Current;
			until = float.MinValue;
			wait = Wait.Frame;
			switch (y)
			{
				case WaitForSeconds w: until = Time.time + w.seconds; break;
				case WaitForEndOfFrame _: wait = Wait.EndOfFrame; break;
				case WaitForFixedUpdate _: wait = Wait.Fixed; break;
				case AsyncOperation op: if (!op.isDone) Nest(new WaitUntil(() => op.isDone)); break;
				case Coroutine c: if (c.wait != Wait.Done) { wait = Wait.Child; c.waiters.Add(this); } break;
				case IEnumerator e: Nest(e); break;
			}
		}

		void Nest(IEnumerator e)
		{
			var child = new Coroutine { owner = owner, routine = e };
			owner.coroutines.Add(child);
			Engine.routines.Add(child);
			wait = Wait.Child;
			child.waiters.Add(this);
			child.Advance();
		}

		void Finish()
		{
			Stop();
			foreach (var w in waiters.ToArray()) if (w.wait == Wait.Child) w.Advance();
		}

		internal static void Resume(Wait phase)
		{
			foreach (var c in Engine.routines.ToArray())
			{
				if (c.wait != phase || c.lastFrame == Time.frameCount && phase == Wait.Frame) continue;
				if (Time.time < c.until - 1e-5f) continue;
				c.Advance();
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until = -1;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0) until = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < until - 1e-5f) return true;
				until = -1;
				return false;
			}
		}
		public override void Reset() => until = -1;
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}

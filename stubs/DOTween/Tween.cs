// Stand-in for DOTween's tweens (DG.Tweening.Tween, Tweener, Sequence; DG.Tweening.Core.TweenerCore): timing, delay, loops, ease and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
	public abstract class Tween
	{
		public TweenCallback onComplete;
		internal TweenCallback onUpdate, onStepComplete;
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool active = true, started, complete, independentUpdate;
		internal Sequence parent;

		// Frame times add up in floats, so a time within this of a step counts as reached (as for the engine's waits).
		internal const float Tolerance = 1e-5f;

		internal Tween() => TweenManager.Add(this);

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

		internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

		// Reads the start values (when the tween starts, after its delay).
		internal abstract void Startup();

		// Applies the value at x = eased fraction of a loop, plus the completed loops for incremental loops.
		internal abstract void Apply(float x);

		// Moves the tween to a time since it was (re)started, delay included, firing its callbacks.
		internal void Goto(float to)
		{
			elapsed = to;
			if (to < delay - Tolerance || complete)
				return;
			if (!started)
			{
				started = true;
				Startup();
			}
			float t = Math.Max(to - delay, 0), full = FullDuration - delay;
			bool end = t >= full - Tolerance;
			int n = duration > 0 ? (int)(Math.Min(t, full) / duration) : loops;
			float pos = duration > 0 ? Math.Min(t, full) - n * duration : 0;
			if (end || duration <= 0)
			{
				n = Math.Max(loops, 1) - 1;
				pos = duration;
			}
			float f = duration > 0 ? pos / duration : 1;
			if (loopType == LoopType.Yoyo && n % 2 == 1)
				f = 1 - f;
			Apply((loopType == LoopType.Incremental ? n : 0) + EaseManager.Evaluate(ease, f));
			int steps = (end ? Math.Max(loops, 1) : n) - completedLoops;
			completedLoops += steps;
			Call(onUpdate);
			for (int i = 0; i < steps; i++)
				Call(onStepComplete);
			if (end)
			{
				complete = true;
				Call(onComplete);
			}
		}

		// As in DOTween's safe mode, an error in a callback is logged and the tween goes on.
		internal static void Call(TweenCallback callback)
		{
			try
			{
				callback?.Invoke();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogException(e);
			}
		}

		// Back to the start values and the start of the delay.
		internal void Rewind()
		{
			Restore();
			elapsed = 0;
			completedLoops = 0;
			complete = false;
		}

		internal virtual void Restore()
		{
			if (started && !TargetDestroyed)
				Apply(0);
		}
	}

	public abstract class Tweener : Tween
	{
	}

	public sealed class Sequence : Tween
	{
		private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
		private float reached = -1;

		internal Sequence() => ease = Ease.Linear;

		internal void Add(float at, Tween tween, TweenCallback callback)
		{
			if (tween != null)
			{
				TweenManager.Remove(tween);
				tween.parent = this;
			}
			items.Add((at, tween, callback));
			duration = Math.Max(duration, at + (tween == null ? 0 : tween.FullDuration));
		}

		internal override void Startup()
		{
		}

		internal override void Apply(float x)
		{
			float p = (x - (float)Math.Floor(x)) * duration;
			if (x > 0 && p == 0)
				p = duration;
			if (p < reached)
			{
				Run(duration);
				Restore();
			}
			Run(p);
		}

		private void Run(float p)
		{
			for (int i = 0; i < items.Count; i++)
			{
				var (at, tween, callback) = items[i];
				if (callback != null)
				{
					if (at > reached + Tolerance && at <= p + Tolerance)
						Call(callback);
				}
				else if (at <= p + Tolerance && !tween.complete && !tween.TargetDestroyed)
					tween.Goto(p - at);
			}
			reached = p;
		}

		internal override void Restore()
		{
			for (int i = items.Count - 1; i >= 0; i--)
				items[i].tween?.Rewind();
			reached = -1;
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, DG.Tweening.Plugins.Options.IPlugOptions
	{
		private readonly Func<Action<float>> setup;
		private Action<float> apply;

		// setup reads the start values and gives back what applies a value.
		internal TweenerCore(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
		}

		internal override void Startup() => apply = setup();

		internal override void Apply(float x) => apply(x);
	}
}

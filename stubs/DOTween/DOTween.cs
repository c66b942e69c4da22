// Stand-in for DOTween's entry points (DG.Tweening.DOTween, DOVirtual) and its tween manager, which runs the tweens on the engine's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float, float, FloatOptions>(null, duration, () =>
			{
				float start = getter();
				return x => setter(start + (endValue - start) * x);
			});
		}

		public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(null, duration, () =>
			{
				Color start = getter();
				return x => setter(ShortcutExtensions.Lerp(start, endValue, x));
			});
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			// Only a tween whose target is this same reference is killed; DOTween also kills
			// tweens whose id equals targetOrId.
			foreach (Tween t in TweenManager.tweens.ToArray())
				if (t.active && t.parent == null && ReferenceEquals(t.target, targetOrId))
				{
					t.Kill(complete);
					count++;
				}
			return count;
		}

		public static Sequence Sequence() => new Sequence();
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence();
			s.duration = delay;
			s.onStepComplete = callback;
			s.independentUpdate = ignoreTimeScale;
			return s;
		}
	}

	internal static class TweenManager
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		static TweenManager()
		{
			Engine.Updating += Update;
			Engine.Resetting += () =>
			{
				foreach (Tween t in tweens)
					t.active = false;
				tweens.Clear();
			};
		}

		internal static void Add(Tween t) => tweens.Add(t);

		internal static void Remove(Tween t) => tweens.Remove(t);

		private static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || t.parent != null)
					continue;
				// Safe mode: a tween whose target was destroyed, or whose update fails, is killed without its callbacks.
				if (t.TargetDestroyed)
					t.active = false;
				else
					try
					{
						t.Goto(t.elapsed + (t.independentUpdate ? unscaledDeltaTime : deltaTime));
						if (t.complete)
							t.active = false;
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						t.active = false;
					}
			}
			tweens.RemoveAll(t => !t.active);
		}
	}
}

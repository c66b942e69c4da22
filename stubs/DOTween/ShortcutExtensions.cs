// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions for Transform/Component, DOTweenModuleUI for Image, ShortcutExtensionsTMPText for TMP_Text).
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// snapping is ignored here, as in DOLocalMove and DOJump; in DOTween true rounds each
		/// tweened value to a whole number.
		/// </summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.position, v => target.position = v, endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, duration, () => target.rotation, q => target.rotation = q, () => endValue, mode);
		}

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, duration, () => target.localRotation, q => target.localRotation = q, () => endValue, mode);
		}

		// The end rotation looks from the target's position at the start toward `towards`, flattened on the constrained axis.
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
		{
			return Rotation(target, duration, () => target.rotation, q => target.rotation = q, () =>
			{
				Vector3 dir = towards - target.position;
				if (axisConstraint == AxisConstraint.X) dir.x = 0;
				if (axisConstraint == AxisConstraint.Y) dir.y = 0;
				if (axisConstraint == AxisConstraint.Z) dir.z = 0;
				return Quaternion.LookRotation(dir, up ?? Vector3.up).eulerAngles;
			}, RotateMode.Fast);
		}

		// Rotates by the change since the last update, so it adds up with other tweens on the same transform.
		public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration, () =>
			{
				Quaternion last = Quaternion.identity;
				return x =>
				{
					Quaternion now = Quaternion.Euler(byValue * x);
					target.rotation = now * new Quaternion(-last.x, -last.y, -last.z, last.w) * target.rotation;
					last = now;
				};
			});
		}

		// Moves straight to endValue (the height eased OutQuad) while making numJumps arcs of jumpPower height; the sequence eases OutQuad.
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			int jumps = Math.Max(numJumps, 1);
			Sequence s = DOTween.Sequence().SetEase(Ease.OutQuad);
			s.target = target;
			s.Add(0, new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration, () =>
			{
				Vector3 start = target.position;
				return x =>
				{
					float f = x * jumps % 1;
					Vector3 p = start + (endValue - start) * x;
					p.y = start.y + (endValue.y - start.y) * EaseManager.Evaluate(Ease.OutQuad, x) + jumpPower * 4 * f * (1 - f);
					target.position = p;
				};
			}).SetEase(Ease.Linear), null);
			return s;
		}

		// The path starts at the target's local position when the tween starts.
		public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathMode and gizmoColor are not used here; in DOTween the path mode sets how the
			// target orients along the path when it looks ahead, and the gizmo color draws the
			// path in the editor.
			return new TweenerCore<Vector3, Path, PathOptions>(target, duration, () =>
			{
				Vector3[] wps = new Vector3[path.Length + 1];
				wps[0] = target.localPosition;
				path.CopyTo(wps, 1);
				Path p = new Path(pathType, wps, resolution);
				return x => target.localPosition = p.Point(x);
			});
		}

		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

		private static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration, () =>
			{
				Vector3 start = get();
				return x => set(start + (end - start) * x);
			});
		}

		// Fast turns each Euler axis the short way (at most 180 degrees); FastBeyond360 turns the full difference.
		private static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(Transform target, float duration, Func<Quaternion> get, Action<Quaternion> set, Func<Vector3> end, RotateMode mode)
		{
			return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration, () =>
			{
				Vector3 start = get().eulerAngles, change = end() - start;
				if (mode == RotateMode.Fast)
					change = new Vector3(Short(change.x), Short(change.y), Short(change.z));
				return x => set(Quaternion.Euler(start + change * x));
			});
		}

		private static float Short(float angle) => ((angle % 360 + 540) % 360) - 180;

		internal static Color Lerp(Color a, Color b, float x) => new Color(a.r + (b.r - a.r) * x, a.g + (b.g - a.g) * x, a.b + (b.b - a.b) * x, a.a + (b.a - a.a) * x);

		internal static TweenerCore<Color, Color, ColorOptions> Fade(Graphic target, float endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(target, duration, () =>
			{
				float start = target.color.a;
				return x =>
				{
					Color c = target.color;
					c.a = start + (endValue - start) * x;
					target.color = c;
				};
			});
		}
	}

	public static class DOTweenModuleUI
	{
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration) => ShortcutExtensions.Fade(target, endValue, duration);
	}

	public static class ShortcutExtensionsTMPText
	{
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this TMP_Text target, float endValue, float duration) => ShortcutExtensions.Fade(target, endValue, duration);

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this TMP_Text target, Color endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(target, duration, () =>
			{
				Color start = target.color;
				return x => target.color = ShortcutExtensions.Lerp(start, endValue, x);
			});
		}
	}
}

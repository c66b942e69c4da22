// Stand-in for DOTween's easing functions (DG.Tweening.Core.Easing.EaseManager), with DOTween's default overshoot 1.70158 and period 0.3.
using System;

namespace DG.Tweening.Core.Easing
{
	internal static class EaseManager
	{
		const float S = 1.70158f, TwoPi = (float)(Math.PI * 2), HalfPi = (float)(Math.PI / 2);

		/// <summary>
		/// t is the fraction of a loop, from 0 to 1; DOTween's Evaluate takes elapsed time,
		/// duration, overshoot and period instead, so no tween here can set its own overshoot or
		/// period.
		/// </summary>
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * HalfPi);
				case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -0.5f * ((2 * t - 1) * (2 * t - 3) - 1);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: t -= 1; return t * t * t + 1;
				case Ease.InOutCubic: t *= 2; if (t < 1) return 0.5f * t * t * t; t -= 2; return 0.5f * (t * t * t + 2);
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: t -= 1; return -(t * t * t * t - 1);
				case Ease.InOutQuart: t *= 2; if (t < 1) return 0.5f * t * t * t * t; t -= 2; return -0.5f * (t * t * t * t - 2);
				case Ease.InQuint: return t * t * t * t * t;
				case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
				case Ease.InOutQuint: t *= 2; if (t < 1) return 0.5f * t * t * t * t * t; t -= 2; return 0.5f * (t * t * t * t * t + 2);
				case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				case Ease.InOutExpo:
					if (t == 0 || t == 1) return t;
					t *= 2;
					return t < 1 ? 0.5f * (float)Math.Pow(2, 10 * (t - 1)) : 0.5f * (2 - (float)Math.Pow(2, -10 * (t - 1)));
				case Ease.InCirc: return -((float)Math.Sqrt(1 - t * t) - 1);
				case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
				case Ease.InOutCirc:
					t *= 2;
					if (t < 1) return -0.5f * ((float)Math.Sqrt(1 - t * t) - 1);
					t -= 2; return 0.5f * ((float)Math.Sqrt(1 - t * t) + 1);
				case Ease.InElastic: return t == 0 || t == 1 ? t : -Elastic(t - 1, 0.3f);
				case Ease.OutElastic: return t == 0 || t == 1 ? t : ElasticDecay(t, 0.3f) + 1;
				case Ease.InOutElastic:
					if (t == 0 || t == 1) return t;
					t *= 2;
					return t < 1 ? -0.5f * Elastic(t - 1, 0.45f) : 0.5f * ElasticDecay(t - 1, 0.45f) + 1;
				case Ease.InBack: return t * t * ((S + 1) * t - S);
				case Ease.OutBack: t -= 1; return t * t * ((S + 1) * t + S) + 1;
				case Ease.InOutBack:
					{
						float s = S * 1.525f;
						t *= 2;
						if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
						t -= 2; return 0.5f * (t * t * ((s + 1) * t + s) + 2);
					}
				case Ease.InBounce: return 1 - Bounce(1 - t);
				case Ease.OutBounce: return Bounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) * 0.5f : Bounce(2 * t - 1) * 0.5f + 0.5f;
				default: return -t * (t - 2);
			}
		}

		// Amplitude S (> 1), so the phase shift is p / 2pi * asin(1 / S).
		static float Shift(float p) => p / TwoPi * (float)Math.Asin(1 / S);

		static float Elastic(float t, float p) => S * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - Shift(p)) * TwoPi / p);

		static float ElasticDecay(float t, float p) => S * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - Shift(p)) * TwoPi / p);

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
	}
}

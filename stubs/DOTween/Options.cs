// Stand-in for DOTween's plugin option types (DG.Tweening.Plugins.Options) and its path (DG.Tweening.Plugins.Core.PathCore.Path).
using System;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	/// <summary>
	/// Every options struct below is empty and carries no settings; DOTween's hold settings such as
	/// snapping, axis constraint or rotate mode.
	/// </summary>
	public interface IPlugOptions
	{
	}

	public struct FloatOptions : IPlugOptions
	{
	}

	public struct VectorOptions : IPlugOptions
	{
	}

	public struct ColorOptions : IPlugOptions
	{
	}

	public struct QuaternionOptions : IPlugOptions
	{
	}

	public struct PathOptions : IPlugOptions
	{
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	// A path through waypoints, walked at constant speed (lengths sampled `resolution` times per segment).
	public class Path
	{
		private readonly Vector3[] wps;
		private readonly PathType type;
		private readonly float[] lengths;

		internal Path(PathType type, Vector3[] waypoints, int resolution)
		{
			this.type = type;
			wps = waypoints;
			lengths = new float[Math.Max(wps.Length - 1, 1) * Math.Max(resolution, 1) + 1];
			Vector3 prev = At(0);
			for (int k = 1; k < lengths.Length; k++)
			{
				Vector3 p = At(k / (float)(lengths.Length - 1));
				lengths[k] = lengths[k - 1] + (p - prev).magnitude;
				prev = p;
			}
		}

		internal Vector3 Point(float perc)
		{
			int n = lengths.Length - 1;
			float l = Mathf.Clamp01(perc) * lengths[n];
			int k = 1;
			while (k < n && lengths[k] < l)
				k++;
			float part = lengths[k] > lengths[k - 1] ? (l - lengths[k - 1]) / (lengths[k] - lengths[k - 1]) : 0;
			return At((k - 1 + part) / n);
		}

		private Vector3 At(float u)
		{
			int segs = wps.Length - 1;
			if (segs < 1)
				return wps[0];
			int i = Math.Min((int)(u * segs), segs - 1);
			float t = u * segs - i;
			Vector3 p1 = wps[i], p2 = wps[i + 1];
			if (type == PathType.Linear)
				return p1 + (p2 - p1) * t;
			Vector3 p0 = wps[Math.Max(i - 1, 0)], p3 = wps[Math.Min(i + 2, segs)];
			return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
		}
	}
}

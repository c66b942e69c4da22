// Stand-in for AppLovin MAX: shows no ads; a rewarded ad is reported as watched on the next frame.
using System;
using UnityEngine;

public class MaxSdkBase
{
	public enum ConsentFlowUserGeography
	{
		Unknown,
		NotDetermined
	}

	public class SdkConfiguration
	{
	}

	public class Reward
	{
	}

	public class AdInfo
	{
	}
}

public class MaxSdk : MaxSdkBase
{
	/// <summary>Interstitials shown so far (nothing is drawn).</summary>
	public static int InterstitialsShown;

	public static void ShowInterstitial(string adUnitId)
	{
		InterstitialsShown++;
	}

	/// <summary>The ad plays until the next frame, then reports its reward.</summary>
	public static void ShowRewardedAd(string adUnitId)
	{
		Action<float, float> watched = null;
		watched = (deltaTime, unscaledDeltaTime) =>
		{
			Engine.Updating -= watched;
			MaxSdkCallbacks.Rewarded.ReportReward(adUnitId);
		};
		Engine.Updating += watched;
	}
}

public static class MaxSdkCallbacks
{
	public static class Rewarded
	{
		public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;

		internal static void ReportReward(string adUnitId)
		{
			OnAdReceivedRewardEvent?.Invoke(adUnitId, new MaxSdkBase.Reward(), new MaxSdkBase.AdInfo());
		}
	}
}

public static class MaxSdkUtils
{
	/// <summary>The device's free memory in MB; the machine's at start, settable as the device.</summary>
	public static long AvailableMemory = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024);

	public static long GetAvailableMemory()
	{
		return AvailableMemory;
	}
}

public static class MAXHelper
{
	public class AdInfo
	{
	}
}

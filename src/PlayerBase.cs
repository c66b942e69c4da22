using System;
using System.Collections.Generic;

[Serializable]
public class PlayerBase
{
	/// <summary>
	/// Coins paid for a won stage, before StatsManager.BaseCoinMultiplier.
	/// </summary>
	public static int CoinReward;

	public List<BaseController> bases = new List<BaseController>();
}

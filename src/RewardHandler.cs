using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Research values by research id; an unresearched id is worth 0.
/// </summary>
public class RewardHandler : MonoBehaviour
{
	public static RewardHandler Instance;

	public Dictionary<int, float> researches = new Dictionary<int, float>();

	private void Awake()
	{
		Instance = this;
	}

	public float GetResearch(int id)
	{
		return this.researches.TryGetValue(id, out float value) ? value : 0f;
	}
}

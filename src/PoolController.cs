/*
 * Holds the rock prefab that other scripts reach through the last instance to wake.
 */
using UnityEngine;

public class PoolController : MonoBehaviour
{
	public static PoolController instance;

	public RockController rockPref;

	private void Awake()
	{
		instance = this;
	}
}

/*
 * Holds the base Transform and the per-batch count given to the constructor. SetBasePos can later
 * swap the base without touching the count. keepEnemySpawning is a public switch that other
 * scripts set.
 */
using System.Collections;
using UnityEngine;

public class AISpawner : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	private void MsgSendCallback(string arg1, int arg2)
	{
	}

	private void OnDisable()
	{
	}

	public IEnumerator Spawner(SoldierSpawnInfo[] npcDataList, SoldierSpawnInfo[] enemyDataList)
	{
		return null;
	}

	/// <summary>
	/// Public so other scripts can set it; HideInInspector keeps it out of the Inspector, but Unity
	/// still serializes it.
	/// </summary>
	[HideInInspector]
	public bool keepEnemySpawning;

	private const int spawnDataLength = 9;

	private int[] lastNPCCount;

	private int[] lastEnemyCount;

	private Transform basePos;

	private int count;

	/// <summary>
	/// A spawner for the enemy base at basePos, spawning count units at a time.
	/// </summary>
	public AISpawner(Transform basePos, int count)
	{
		this.basePos = basePos;
		this.count = count;
	}

	public IEnumerator SpawnNext()
	{
		yield break;
	}

	public void SetBasePos(Transform basePos)
	{
		// Replaces the constructor's transform; count keeps its earlier value.
		this.basePos = basePos;
	}
}

/*
 * Keeps the scene's enemy units in a list; ManuallyRemoveFromList drops the first matching entry
 * and does nothing if the unit is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public static EnemyManager Instance;

	public List<NPCController> enemies = new List<NPCController>();

	private void Awake()
	{
		Instance = this;
	}

	public void ManuallyRemoveFromList(NPCController enemy)
	{
		this.enemies.Remove(enemy);
	}
}

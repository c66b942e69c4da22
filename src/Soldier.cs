using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A unit that can be sent at a town hall. The death of any unit (NPCController broadcasts it) is
/// announced as OnSoldierDead.
/// </summary>
public class Soldier : MonoBehaviour
{
	public static event Action OnSoldierDead;

	static Soldier()
	{
		EventManager.AddListener(GameEvent.OnSoldierKilled, SoldierKilled);
		EventManager.AddListener(GameEvent.OnEliteSoldierKilled, SoldierKilled);
	}

	private static void SoldierKilled()
	{
		OnSoldierDead?.Invoke();
	}

	public void StartAttackTownhall(Transform townHall)
	{
		base.GetComponent<NavMeshAgent>().SetDestination(townHall.position);
	}
}

/*
 * Spawns a group's NPCs into fixed slots of list, handing out slot indices from a stack and taking
 * them back when units return them. SpawnNPC builds the stack on first use, picks an elite rank,
 * fills the popped slot, drags the shared formation lines toward the next slot, and gives the last
 * slot a health bar and the boss health bar event. While enabled, it also forwards group attack
 * events to the slot they name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static DataManager;
using UnityEngine;
using UnityEngine.AI;

public partial class SoldierSpawnInfo : MonoBehaviour
{
	public void Start()
	{
		if (this.isEnemy)
		{
			// Enemy spawn time shrinks by a fraction: 10 s with a chance of 0.5 and a research
			// value of 0.2 becomes 10 - 1 = 9 s.
			this.spawnTime -= this.spawnTime * GameUtility.Get().ChanceOfEnemyAnts() * RewardHandler.Instance.GetResearch(467);
		}
	}

	private void OnEnable()
	{
		EventManager<string, int>.Listen(EventName.AttackFromGroupEvent, new Action<string, int>(this.AttackStartCallback));
	}

	private void AttackStartCallback(string msg, int index)
	{
		// Indices outside list are ignored, and the message text is not used.
		if (index >= 0 && index < this.list.Count)
		{
			NPCMovement movement = this.list[index].GetComponent<NPCMovement>();
			if (movement != null)
			{
				movement.AttackCallback();
			}
		}
	}

	private void OnDisable()
	{
		EventManager<string, int>.Unsubscribe(EventName.AttackFromGroupEvent, new Action<string, int>(this.AttackStartCallback));
	}

	public void ReturnIndex(int index)
	{
		// Each return lowers eliteCount by one while it is above zero, whether or not the returned
		// unit was elite.
		if (this.eliteCount > 0)
		{
			this.eliteCount--;
		}
		// A slot returned before the first spawn is dropped.
		if (this.indices == null)
		{
			Dorrivex.DataPersistence.Debug.Log("stack is not init");
			return;
		}
		this.indices.Push(index);
	}

	public virtual void SpawnNPC(int count, int totalCount, int chosen = -1)
	{
		bool isElite = false;
		if (this.indices == null)
		{
			// The first call builds the slot stack. With no slots the stack is empty, so nothing
			// ever spawns.
			bool hasSlots = this.list.Count > 0;
			List<int> list;
			if (hasSlots)
			{
				list = Enumerable.Range(0, this.list.Count).ToList<int>();
			}
			else
			{
				list = new List<int>();
			}
			if (hasSlots)
			{
				list.Swap<int>(list[0], list[this.list.Count - 1]);
			}
			// The stack pops the list's last element first. The Swap arguments are list values,
			// which equal their positions here because the list runs from 0 to Count - 1.
			this.indices = new Stack<int>(list);
		}
		if (this.indices.Count == 0)
		{
			return;
		}
		int rank = 0;
		// Integer division runs first: a totalCount of 7 and an EnemyNPCCount of 2 give 3 * 5 =
		// 15. An EnemyNPCCount of 0 throws.
		int ratio = totalCount / GameManager.EnemyNPCCount * 5;
		Debug.Log("P.spawnRatio: " + ratio);
		if (GameManager.SpawnElite(totalCount, ratio) && (!this.isEnemy || this.npcType != NPCType.Archer) && this.baseType != BaseType.HERO)
		{
			rank = 2;
			isElite = true;
			this.eliteCount++;
		}
		if (this.npcType == NPCType.Priest)
		{
			float eliteShare = (float)this.eliteCount / totalCount;
			if (this.isEnemy)
			{
				eliteShare *= GameManager.PriestRatio;
			}
			if (GameManager.InRatio(eliteShare, 0.25f))
			{
				// Priest elite ranks run from 3 to 11, since the integer Range excludes 12.
				rank = UnityEngine.Random.Range(3, 12);
				isElite = true;
				this.eliteCount++;
			}
		}
		int index = this.indices.Pop();
		this.list[index].InstantiateNPC(rank, index, isElite, chosen);
		// Formation lines are shared transforms, snapped onto the NavMesh near the next unit's
		// line within 1 unit. This step is skipped for the last slot, and for a line the spawner
		// does not have.
		if ((this.defendLine != null || this.attackLine != null) && this.indices.Count > 0)
		{
			this.list[index].movement.groupDefend = this.defendLine;
			this.list[index].movement.groupAttack = this.attackLine;
			NavMeshHit navMeshHit;
			if (this.defendLine != null)
			{
				NavMesh.SamplePosition(this.list[this.indices.Peek()].movement.groupDefend.position, out navMeshHit, 1f, -1);
				this.defendLine.position = navMeshHit.position;
			}
			if (this.attackLine != null)
			{
				NavMesh.SamplePosition(this.list[this.indices.Peek()].movement.groupAttack.position, out navMeshHit, 1f, -1);
				this.attackLine.position = navMeshHit.position;
			}
		}
		if (this.indices.Count == 0)
		{
			// The coroutine runs on ReferenceManager's instance, so the wait does not depend on
			// this component staying enabled.
			ReferenceManager.Inst.StartCoroutine(this.SetHealthBar(this.list[index]));
			EventManager<UIHealth>.Trigger(EventName.ActivateBossHealthBarEvent, this.list[index].uiHealth);
		}
	}

	[SerializeField]
	private bool isEnemy;

	public float spawnTime;

	public BaseType baseType;

	public NPCType npcType;

	public GameObject prefab;

	public GameObject elitePrefab;

	public Transform spawnPoint;

	[SerializeField]
	private RadialTimerUI radialTimerUI;

	[Space]
	public Transform defendLine;

	public Transform attackLine;

	[HideInInspector]
	public List<NPCController> list;

	private Stack<int> indices;

	private int eliteCount;

	public ColoniesType coloniesType;

	/// <summary>
	/// Shows the unit's health bar once it has been set up, at the end of the frame.
	/// </summary>
	private IEnumerator SetHealthBar(NPCController npc)
	{
		yield return new WaitForEndOfFrame();
		npc.uiHealth.gameObject.SetActive(true);
		npc.uiHealth.SetHealth(npc.life);
	}
}

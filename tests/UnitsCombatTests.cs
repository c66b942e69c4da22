using System;
using System.Collections;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class UnitsCombatTests : EngineTest
{
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public UnitsCombatTests()
	{
		foreach (var f in new[] { "named", "events" })
			((IDictionary)typeof(EventManager).GetField(f, All).GetValue(null)).Clear();
		GameManager.LevelPlayers = 1;
		GameManager.IsLevelLost = false;
	}

	static void Set(object o, string name, object v)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
			if (t.GetField(name, All) is FieldInfo f) { f.SetValue(o, v); return; }
		throw new MissingFieldException(name);
	}

	static void Call(object o, string name) => o.GetType().GetMethod(name, All).Invoke(o, null);

	static T Add<T>(string name, Transform parent = null, Vector3 pos = default) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.position = pos;
		return go.AddComponent<T>();
	}

	static GameManager Manager()
	{
		var gm = Add<GameManager>("GM");
		gm.NPCLifeMultipliers[""] = new NPCLifeMultiplier { Value = 2 };
		gm.CurrentLCD.lifeMultiplier = 2;
		gm.currentColonies[ColoniesTag.Colonies_1] = new GameObject();
		gm.currentColonies[ColoniesTag.Colonies_2] = new GameObject();
		return gm;
	}

	static NPCController Npc(Vector3 pos = default, ColoniesType kind = ColoniesType.Sword, Type type = null, Transform parent = null)
	{
		var go = new GameObject("npc");
		go.SetActive(false);
		go.transform.SetParent(parent);
		go.transform.position = pos;
		go.tag = "NPC";
		go.AddComponent<BoxCollider>();
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<NavmeshMovement>();
		go.AddComponent<ALife>();
		var w = go.AddComponent<NPCWeaponController>();
		w.attackTag = "NPC";
		w.frontCollider = Add<FrontCollider>("front", go.transform);
		w.swordPoint = Add<BoxCollider>("hand", go.transform).transform;
		w.swordPoint = new GameObject("sword").transform;
		w.swordPoint.SetParent(go.transform.Find("hand"));
		var npc = (NPCController)go.AddComponent(type ?? typeof(NPCController));
		npc.spawnInfo = Add<SoldierSpawnInfo>("spawn");
		npc.spawnInfo.coloniesType = kind;
		go.SetActive(true);
		return npc;
	}

	static BoxCollider Sword(NPCController npc) => npc.transform.Find("hand").GetComponent<BoxCollider>();

	[Fact]
	public void HealthChangeReachesOwnerAndUnitDiesOnce()
	{
		Manager();
		var npc = Npc();
		int changes = 0, kills = 0;
		EventManager.AddListener(GameEvent.OnHealthChange, () => changes++);
		EventManager.AddListener(GameEvent.OnSoldierKilled, () => kills++);
		npc.npcType = NPCType.Soldier;
		npc.life.Damage(30, false);
		Assert.Equal(70, npc.life.Health);
		npc.life.Heal(50);
		Assert.Equal(100, npc.life.Health);
		npc.life.TakeDamage(150);
		npc.life.TakeDamage(10);
		Assert.Equal((0, true, NPCState.Dead, 1, 4), (npc.life.Health, npc.life.isDead, npc.state, kills, changes));
		Assert.True(npc.GetComponent<NavMeshAgent>().isStopped);
	}

	[Fact]
	public void SoldierPopsInAndSpawnsWithMultipliedLife()
	{
		Manager();
		var npc = Npc();
		Assert.Equal(.5f, npc.transform.localScale.x);
		Engine.RunFor(1f);
		Assert.Equal(1f, npc.transform.localScale.x, 3);
		Set(npc, "initLife", 50);
		npc.InstantiateNPC(2, 0, true, 0);
		Assert.Equal(100, npc.life.Health);
	}

	[Theory]
	[InlineData(NPCType.Soldier, false, 160)]
	[InlineData(NPCType.Archer, false, 340)]
	[InlineData(NPCType.Soldier, true, 240)]
	[InlineData(NPCType.Archer, true, 400)]
	public void PlayerLevelUpRaisesUnitHealth(NPCType type, bool elite, int expected)
	{
		Manager();
		var npc = Npc();
		npc.npcType = type;
		Set(npc, "isElite", elite);
		EventsController.RaisePlayerLevelUpEvent();
		Assert.Equal(expected, npc.life.Health);
	}

	[Theory]
	[InlineData(ColoniesType.Sword, "Attack")]
	[InlineData(ColoniesType.Bow, "Attack Bow")]
	[InlineData(ColoniesType.Spear, "Attack Bow")]
	public void DoAttackShootsOrSwings(ColoniesType kind, string trigger)
	{
		Manager();
		Add<NPCManager>("manager").npcs.Add(Npc(new Vector3(5, 0, 0)));
		var npc = Npc(default, kind);
		npc.DoAttack(Vector3.zero);
		Assert.Equal(trigger, npc.animator.lastTrigger);
	}

	[Fact]
	public void PlayerHitKillsWithTheRolledDamage()
	{
		Manager();
		var npc = Npc();
		for (var i = 0; i < 40; i++)
		{
			npc.life.Health = 2;
			Sword(npc).enabled = true;
			EventManager.Broadcast(GameEvent.OnPlayerAttack);
			Assert.True(npc.life.Health == 1 || npc.life.Health == 0);
			Assert.Equal(npc.life.Health == 0, !Sword(npc).enabled);
		}
	}

	[Theory]
	[InlineData(20f, NPCState.Moving)]
	[InlineData(2.8f, NPCState.Attacking)]
	[InlineData(1f, NPCState.Attacking)]
	public void SetPositionOnPathPathsInOrFacesTheHeart(float offset, NPCState state)
	{
		Manager();
		var heart = new Vector3(10, 0, 10);
		var npc = Npc(heart + new Vector3(offset, 0, 0));
		Set(npc, "playerT", new GameObject("player").transform);
		var path = Add<PathCreation.PathCreator>("path");
		path.heart = heart;
		npc.SetPositionOnPath(path);
		Engine.RunFor(.5f);
		Assert.Equal(state, npc.state);
		if (offset == 20f)
			Assert.Equal(heart, npc.GetComponent<NavMeshAgent>().destination);
		if (offset == 2.8f)
			Assert.True(Vector3.Angle(npc.transform.forward, Vector3.left) < 1f);
	}

	[Theory]
	[InlineData("BowAttack", 14f, true)]
	[InlineData("BowAttack", 16f, false)]
	[InlineData("BalistaAttack", 9f, true)]
	[InlineData("BalistaAttack", 11f, false)]
	[InlineData("PyroAttack", 11f, false)]
	public void RangedUnitsPickTheClosestLivingUnitInRange(string attack, float distance, bool shoots)
	{
		Manager();
		var manager = Add<NPCManager>("manager");
		var dead = Npc(new Vector3(2, 0, 0));
		dead.state = NPCState.Dead;
		var target = Npc(new Vector3(distance, 0, 0));
		manager.npcs.AddRange(new[] { dead, target });
		var player = new GameObject("player");
		player.SetActive(false);
		PlayerController.instance = player.AddComponent<PlayerController>();
		player.transform.position = new Vector3(100, 0, 0);
		var w = Npc().weaponController;
		w.GetType().GetMethod(attack).Invoke(w, new object[] { Vector3.zero });
		Assert.Equal(shoots, w.animator.lastTrigger != null);
		if (shoots)
			Assert.Equal(target.transform.position, w.targetPos);
	}

	[Fact]
	public void BowEventFiresArrowForTheDamageRule()
	{
		Manager();
		var target = Npc(new Vector3(10, 0, 0));
		Add<NPCManager>("manager").npcs.Add(target);
		var archer = Npc(default, ColoniesType.Bow);
		var arrow = Add<ArrowController>("arrow");
		Set(archer.weaponController, "arrowPrefab", arrow.gameObject);
		Set(archer.weaponController, "bowPoint", archer.transform);
		var model = Add<AnimationEvents>("model", archer.transform);
		Engine.Step();
		archer.DoAttack(Vector3.zero);
		Call(model, "BowAttackEvent");
		Engine.RunFor(2f);
		Assert.Equal(60, target.life.Health);
	}

	[Fact]
	public void MeleeHitsOnceForCountedContacts()
	{
		Manager();
		var npc = Npc();
		var other = Npc(new Vector3(1, 0, 0));
		other.name = "NinjaShape1";
		Engine.Step();
		var hit = other.GetComponent<Collider>();
		npc.weaponController.frontCollider.onTriggerEnter(hit);
		Assert.True(Sword(other).enabled);
		npc.weaponController.targetPos = Vector3.zero;
		Call(npc.weaponController, "SwordAttackCallback");
		npc.weaponController.frontCollider.onTriggerEnter(hit);
		Assert.False(Sword(other).enabled);
		Sword(other).enabled = true;
		npc.weaponController.frontCollider.onTriggerEnter(hit);
		Assert.True(Sword(other).enabled);
	}
}

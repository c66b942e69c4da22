/*
 * Tests unit health, attacks, ranged targeting, heroes, siege buildings and base structures in a
 * hand-built scene driven by the EngineTest harness. The constructor clears EventManager's static
 * named and events dictionaries and resets GameManager's static level fields, because these
 * outlive a test and old listeners would fire in the next one. Npc assembles a unit while inactive
 * and creates a GameManager on first use. Set and Call reach private members through reflection.
 * Tests move time with Engine.Step or Engine.RunFor and assert on health, state, triggers and
 * flags.
 */
using System;
using System.Collections;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class UnitsCombatTests : EngineTest
{
	/// <summary>
	/// Covers instance and static members of any visibility, so Set, Call and the constructor can
	/// reach private state.
	/// </summary>
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	public UnitsCombatTests()
	{
		// The fields are cast to the non-generic IDictionary so they can be cleared without
		// knowing their key and value types.
		foreach (var f in new[] { "named", "events" })
			((IDictionary)typeof(EventManager).GetField(f, All).GetValue(null)).Clear();
		GameManager.LevelPlayers = 1;
		GameManager.IsLevelLost = false;
	}

	/// <summary>
	/// Takes name/value pairs. Each name is searched from the runtime type up through its base
	/// types and set on the first match. An unmatched name is skipped silently, and an odd count
	/// throws IndexOutOfRangeException on the missing value.
	/// </summary>
	static void Set(object o, params object[] nameValues)
	{
		for (var i = 0; i < nameValues.Length; i += 2)
			for (var t = o.GetType(); t != null; t = t.BaseType)
				if (t.GetField((string)nameValues[i], All) is FieldInfo f) { f.SetValue(o, nameValues[i + 1]); break; }
	}

	/// <summary>
	/// Invokes a parameterless method by name; an exception thrown inside reaches the test wrapped
	/// in TargetInvocationException.
	/// </summary>
	static void Call(object o, string name) => o.GetType().GetMethod(name, All).Invoke(o, null);
	/// <summary>
	/// Ground-plane position with y fixed at 0; for example, V(5) is (5, 0, 0) and V(0, 14) is (0,
	/// 0, 14).
	/// </summary>
	static Vector3 V(float x, float z = 0) => new Vector3(x, 0, z);

	/// <summary>
	/// SetParent(null) leaves the object at the root, which is why parent can be omitted.
	/// </summary>
	static T Add<T>(Transform parent = null, string name = "") where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Builds a unit inactive so all its parts, including the weapon's front collider and sword
	/// point, exist before it wakes. type lets a subclass such as EnemyHeroController be added. The
	/// first call creates GameManager with a life multiplier of 2 under the empty key and one
	/// GameObject shared by both colonies.
	/// </summary>
	static NPCController Npc(Vector3 pos = default, ColoniesType kind = ColoniesType.Sword, Type type = null)
	{
		if (GameManager.Instance == null)
		{
			var gm = Add<GameManager>();
			gm.NPCLifeMultipliers[""] = new NPCLifeMultiplier { Value = 2 };
			gm.CurrentLCD.lifeMultiplier = 2;
			gm.currentColonies[ColoniesTag.Colonies_1] = gm.currentColonies[ColoniesTag.Colonies_2] = new GameObject();
		}
		var go = new GameObject();
		go.SetActive(false);
		go.transform.position = pos;
		go.tag = "NPC";
		go.AddComponent<BoxCollider>();
		go.AddComponent<Animator>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<NavmeshMovement>();
		go.AddComponent<ALife>();
		var w = go.AddComponent<NPCWeaponController>();
		w.attackTag = "NPC";
		w.frontCollider = Add<FrontCollider>(go.transform);
		// The sword point sits under its own BoxCollider object; Sword reaches that collider again
		// through swordPoint.parent.
		w.swordPoint = Add<Transform>(Add<BoxCollider>(go.transform).transform);
		var npc = (NPCController)go.AddComponent(type ?? typeof(NPCController));
		npc.spawnInfo = Add<SoldierSpawnInfo>();
		npc.spawnInfo.coloniesType = kind;
		go.SetActive(true);
		return npc;
	}

	static BoxCollider Sword(NPCController npc) => npc.weaponController.swordPoint.parent.GetComponent<BoxCollider>();

	/// <summary>
	/// Damage 30 followed by Heal 50 must end at 100. A lethal TakeDamage(150) and a further
	/// TakeDamage(10) are then expected to give four health-change events in total, a single kill,
	/// the Dead state and a stopped agent.
	/// </summary>
	[Fact]
	public void HealthChangeReachesOwnerAndUnitDiesOnce()
	{
		var npc = Npc();
		int changes = 0, kills = 0;
		EventManager.AddListener(GameEvent.OnHealthChange, () => changes++);
		EventManager.AddListener(GameEvent.OnSoldierKilled, () => kills++);
		npc.npcType = NPCType.Soldier;
		npc.life.Damage(30, false);
		npc.life.Heal(50);
		Assert.Equal(100, npc.life.Health);
		npc.life.TakeDamage(150);
		npc.life.TakeDamage(10);
		Assert.Equal((0, true, NPCState.Dead, 1, 4, true), (npc.life.Health, npc.life.isDead, npc.state, kills, changes, npc.GetComponent<NavMeshAgent>().isStopped));
	}

	/// <summary>
	/// The unit must start at half scale and reach full scale within one second. InstantiateNPC
	/// with initLife 50 must then give 100 health, in line with the multiplier of 2 that Npc
	/// registers.
	/// </summary>
	[Fact]
	public void SoldierPopsInAndSpawnsWithMultipliedLife()
	{
		var npc = Npc();
		Assert.Equal(.5f, npc.transform.localScale.x);
		Engine.RunFor(1f);
		Assert.Equal(1f, npc.transform.localScale.x, 3);
		Set(npc, "initLife", 50);
		npc.InstantiateNPC(2, 0, true, 0);
		Assert.Equal(100, npc.life.Health);
	}

	/// <summary>
	/// After one player level-up event, the rows expect 160 health for a soldier, 340 for an archer
	/// and 400 for an elite archer.
	/// </summary>
	[Theory]
	[InlineData(NPCType.Soldier, false, 160)]
	[InlineData(NPCType.Archer, false, 340)]
	[InlineData(NPCType.Archer, true, 400)]
	public void PlayerLevelUpRaisesUnitHealth(NPCType type, bool elite, int expected)
	{
		var npc = Npc();
		npc.npcType = type;
		Set(npc, "isElite", elite);
		EventsController.RaisePlayerLevelUpEvent();
		Assert.Equal(expected, npc.life.Health);
	}

	/// <summary>
	/// A listed unit at (5, 0, 0) gives the attacker a target. Sword units must fire the Attack
	/// trigger, and bow and spear units Attack Bow.
	/// </summary>
	[Theory]
	[InlineData(ColoniesType.Sword, "Attack")]
	[InlineData(ColoniesType.Bow, "Attack Bow")]
	[InlineData(ColoniesType.Spear, "Attack Bow")]
	public void DoAttackShootsOrSwings(ColoniesType kind, string trigger)
	{
		Add<NPCManager>().npcs.Add(Npc(V(5)));
		var npc = Npc(default, kind);
		npc.DoAttack(Vector3.zero);
		Assert.Equal(trigger, npc.animator.lastTrigger);
	}

	/// <summary>
	/// Each round resets health to 2 and re-enables the sword. One OnPlayerAttack must leave 0 or 1
	/// health, with the sword disabled exactly when health reaches 0. Forty rounds with a nonzero
	/// sum of survivors show the rolled damage is not always lethal.
	/// </summary>
	[Fact]
	public void PlayerHitKillsWithTheRolledDamage()
	{
		var npc = Npc();
		npc.AttackedByPlayer(null);
		var left = 0;
		for (var i = 0; i < 40; i++)
		{
			npc.life.Health = 2;
			Sword(npc).enabled = true;
			EventManager.Broadcast(GameEvent.OnPlayerAttack);
			Assert.InRange(npc.life.Health, 0, 1);
			Assert.Equal(npc.life.Health == 0, !Sword(npc).enabled);
			left += npc.life.Health;
		}
		Assert.NotEqual(0, left);
	}

	/// <summary>
	/// The unit starts offset along x from the heart at (10, 0, 10). At 20 it must walk with the
	/// heart as its agent destination. At 2.8 or 1 it must be attacking, and at 2.8 it must also
	/// face -x, toward the heart.
	/// </summary>
	[Theory]
	[InlineData(20f, NPCState.Moving)]
	[InlineData(2.8f, NPCState.Attacking)]
	[InlineData(1f, NPCState.Attacking)]
	public void SetPositionOnPathPathsInOrFacesTheHeart(float offset, NPCState state)
	{
		var heart = V(10, 10);
		var npc = Npc(heart + V(offset));
		Set(npc, "playerT", new GameObject().transform);
		var path = Add<PathCreation.PathCreator>();
		path.heart = heart;
		npc.SetPositionOnPath(path);
		Engine.RunFor(.5f);
		Assert.Equal(state, npc.state);
		if (offset == 20f)
			Assert.Equal(heart, npc.GetComponent<NavMeshAgent>().destination);
		if (offset == 2.8f)
			Assert.True(Vector3.Angle(npc.transform.forward, Vector3.left) < 1f);
	}

	/// <summary>
	/// A dead unit at distance 2 is listed first, so it must be ignored. Balista and pyro attacks
	/// reach 9 but not 11. The bow attack always fires: at the unit when it is at 14, and at the
	/// player's (0, 0, 14) when the unit is at 16.
	/// </summary>
	[Theory]
	[InlineData("BowAttack", 14f, true)]
	[InlineData("BalistaAttack", 9f, true)]
	[InlineData("BalistaAttack", 11f, false)]
	[InlineData("PyroAttack", 9f, true)]
	[InlineData("PyroAttack", 11f, false)]
	[InlineData("BowAttack", 16f, true)]
	public void RangedUnitsPickTheClosestLivingUnitInRange(string attack, float distance, bool shoots)
	{
		var player = new GameObject();
		player.SetActive(false);
		player.transform.position = V(0, 14);
		// The player is never activated; its position and the static instance are what the attacks
		// read here.
		PlayerController.instance = player.AddComponent<PlayerController>();
		var dead = Npc(V(2));
		dead.state = NPCState.Dead;
		var target = Npc(V(distance));
		Add<NPCManager>().npcs.AddRange(new[] { dead, target });
		var w = Npc().weaponController;
		// The attack method is chosen by name so one theory covers all three weapons.
		w.GetType().GetMethod(attack).Invoke(w, new object[] { Vector3.zero });
		Assert.Equal(shoots, w.animator.lastTrigger != null);
		if (shoots)
			Assert.Equal(distance > 15 ? V(0, 14) : target.transform.position, w.targetPos);
	}

	/// <summary>
	/// The archer's DoAttack prepares the shot and the model's BowAttackEvent launches the arrow.
	/// Two seconds must be enough for the arrow to bring the target to 60.
	/// </summary>
	[Fact]
	public void BowEventFiresArrowForTheDamageRule()
	{
		var target = Npc(V(10));
		Add<NPCManager>().npcs.Add(target);
		var archer = Npc(default, ColoniesType.Bow);
		Set(archer.weaponController, "arrowPrefab", Add<ArrowController>().gameObject, "bowPoint", archer.transform);
		var model = Add<AnimationEvents>(archer.transform);
		Engine.Step();
		archer.DoAttack(Vector3.zero);
		Call(model, "BowAttackEvent");
		Engine.RunFor(2f);
		Assert.Equal(60, target.life.Health);
	}

	/// <summary>
	/// One trigger enter must enable the other unit's sword, and after SwordAttackCallback the next
	/// enter must disable it. A re-enabled sword must stay enabled through enter, exit and enter
	/// again. With attackTag Player, an object named NinjaShape1 must take the equipped tier's 25
	/// base damage, going from 100 to 75.
	/// </summary>
	[Fact]
	public void MeleeHitsOnceForCountedContacts()
	{
		var w = Npc().weaponController;
		var other = Npc(V(1));
		other.name = "NinjaShape1";
		Engine.Step();
		var hit = other.GetComponent<Collider>();
		w.frontCollider.onTriggerEnter(hit);
		Assert.True(Sword(other).enabled);
		Call(w, "SwordAttackCallback");
		w.frontCollider.onTriggerEnter(hit);
		Assert.False(Sword(other).enabled);
		Sword(other).enabled = true;
		w.frontCollider.onTriggerEnter(hit);
		w.frontCollider.onTriggerExit(hit);
		w.frontCollider.onTriggerEnter(hit);
		Assert.True(Sword(other).enabled);
		var player = new GameObject("NinjaShape1");
		player.SetActive(false);
		var life = player.AddComponent<ALife>();
		Set(player.AddComponent<PlayerController>(), "life", life);
		w.attackTag = "Player";
		w.GetComponent<NPCController>().EquippedWeapon = new Weapon { Tier = new[] { new WeaponProperty { baseDamage = 25 } } };
		Call(w, "SwordAttackCallback");
		w.frontCollider.onTriggerEnter(player.AddComponent<BoxCollider>());
		Assert.Equal(75, life.Health);
	}

	/// <summary>
	/// Striking a bronze drop must, within half a second, disable the struck collider, hide its
	/// child and switch its Rigidbody to gravity.
	/// </summary>
	[Fact]
	public void BronzeDropIsPunchedAndFalls()
	{
		var w = Npc().weaponController;
		GameManager.Instance.sfxSource = Add<AudioSource>();
		Add<AudioManager>();
		Engine.Step();
		var drop = Add<DropItem>();
		drop.dropType = Drop.Type.Bronze;
		drop.gameObject.AddComponent<DropVFX>().dropSound = new SoundData { prefab = Add<AudioSource>().gameObject };
		var hit = Add<BoxCollider>(drop.transform);
		var gem = Add<Transform>(drop.transform);
		w.frontCollider.onTriggerEnter(hit);
		Engine.RunFor(.5f);
		Assert.Equal((false, false, true), (hit.enabled, gem.gameObject.activeSelf, drop.GetComponent<Rigidbody>().useGravity));
	}

	/// <summary>
	/// Starting a sword attack turns the weapon trail on, and it must turn off within 0.4 s.
	/// GoBackToPosition must reach the point within 3 s. After a lethal hit the health bar hides;
	/// two ReviveEvent calls follow, and the hero must walk back again. The final tuple checks the
	/// upgrade levels, the count of Analytics lines, that the game loop started, and max health
	/// from healthUpgrade.
	/// </summary>
	[Fact]
	public void EnemyHeroFallsRevivesOnceAndWalksBack()
	{
		Add<ALife>(null, "Hospital");
		var trail = Add<TrailRenderer>();
		var bar = Add<UIHealth>();
		var h = (EnemyHeroController)Npc(default, ColoniesType.Sword, typeof(EnemyHeroController));
		var model = Add<AnimationEvents>(h.transform);
		Set(h, "weaponTrail", trail, "uIHealth", bar, "maxLevel", new Vector3Int(1, 1, 1), "healthUpgrade", new AnimationCurve(new Keyframe(1, 150)), "damageUpgrade", new AnimationCurve(), "armorUpgrade", new AnimationCurve());
		Engine.Step();
		Call(model, "SwordAttackStartEvent");
		Assert.True(trail.emitting);
		Engine.RunFor(.4f);
		Assert.False(trail.emitting);
		h.GoBackToPosition(V(5));
		Engine.RunFor(3f);
		Assert.Equal(V(5), h.transform.position);
		var log = new System.IO.StringWriter();
		var output = Console.Out;
		// Console output goes to a StringWriter only for the damage and revive steps, so only the
		// Analytics lines from those steps are counted.
		Console.SetOut(log);
		h.life.TakeDamage(500);
		Assert.False(bar.gameObject.activeSelf);
		h.ReviveEvent();
		h.ReviveEvent();
		Console.SetOut(output);
		h.GoBackToPosition(V(8));
		Engine.RunFor(3f);
		Assert.Equal(V(8), h.transform.position);
		Assert.Equal((1, 1, 1, 8, true, 150), (PPController.GetItem(PPKeys.PlayerHealthLevel), PPController.GetItem(PPKeys.DamageLevel),
			PPController.GetItem(PPKeys.ArmorLevel), log.ToString().Split("Analytics").Length - 1, GameRoot.GetGameLoop().IsStarted, h.life.MaxHealth));
	}

	[Fact]
	public void RiderChasesThePlayerUntilItDies()
	{
		var player = new GameObject();
		player.SetActive(false);
		player.transform.position = V(3);
		PlayerController.instance = player.AddComponent<PlayerController>();
		Set(PlayerController.instance, "life", player.AddComponent<ALife>());
		var life = Add<ALife>();
		var rider = life.gameObject.AddComponent<GriffinController>();
		rider.animator = life.gameObject.AddComponent<Animator>();
		rider.agent = life.gameObject.AddComponent<NavMeshAgent>();
		life.Damage(10, false);
		Engine.Step();
		Assert.Equal((true, V(3)), (rider.animator.GetBool("Running"), rider.agent.destination));
		Assert.True(Vector3.Angle(life.transform.forward, Vector3.right) < 1f);
		PlayerController.instance.GetLife().isDead = true;
		Engine.Step();
		Assert.Equal((false, life.transform.position), (rider.animator.GetBool("Running"), rider.agent.destination));
		life.Damage(100, false);
		Assert.True(rider.agent.isStopped);
	}

	/// <summary>
	/// With the child tagged Bolt and a far destination, one frame must show the loaded bolt.
	/// Firing hides it and spawns a boltPref clone 0.2 further along z. After 2.1 s the bolt is
	/// shown again.
	/// </summary>
	[Fact]
	public void BallistaLoadsAndFiresBolt()
	{
		var go = new GameObject();
		go.SetActive(false);
		var bolt = new GameObject();
		bolt.tag = Constants.Tag.Bolt;
		bolt.transform.SetParent(go.transform);
		bolt.SetActive(false);
		var agent = go.AddComponent<NavMeshAgent>();
		Set(go.AddComponent<BalistaController>(), "boltPref", new GameObject("boltPref"), "agent", agent);
		Add<AudioManager>();
		go.SetActive(true);
		agent.SetDestination(V(0, 100));
		Engine.Step();
		Assert.True(bolt.activeSelf);
		Call(go.AddComponent<AnimationEvents>(), "FireBoltEvent");
		Assert.False(bolt.activeSelf);
		Assert.Equal(bolt.transform.position.z + .2f, GameObject.Find("boltPref(Clone)").transform.position.z, 3);
		Engine.RunFor(2.1f);
		Assert.True(bolt.activeSelf);
	}

	/// <summary>
	/// Every building gets a BaseController beside it and starts inactive, so callers can wire
	/// fields before it wakes.
	/// </summary>
	static T Building<T>() where T : Component
	{
		var go = new GameObject();
		go.SetActive(false);
		go.AddComponent<BaseController>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The tower is marked as enemy so it becomes the opponent the fireballs hit: 90 health after
	/// 0.3 s, then 60 after one more second. By then an explosion clone plays near z 6.9 while the
	/// template stays stopped. The second part gives the pyro an AutoMiner warrior life and a
	/// 30-damage weapon, and the foe must end at 70.
	/// </summary>
	[Fact]
	public void PyroThrowsFourFireballsAtTheOpponent()
	{
		var tower = Building<PlayerTower>();
		Set(tower.GetComponent<BaseController>(), "isEnemy", true);
		tower.gameObject.SetActive(true);
		var npc = Npc();
		npc.currentTarget = Npc(V(0, 8));
		var model = new GameObject();
		model.SetActive(false);
		model.transform.SetParent(npc.transform);
		var explosion = Add<ParticleSystem>(null, "Boom");
		// The template is stopped and hidden so the assertion can tell the spawned clone apart
		// from it.
		explosion.Stop();
		explosion.gameObject.SetActive(false);
		Set(model.AddComponent<PyroAttack>(), "pyroPrefab", new GameObject(), "launchPoint", model.transform, "explosion", explosion);
		model.SetActive(true);
		Call(model.AddComponent<AnimationEvents>(), "ThrowStartEvent");
		Engine.RunFor(.3f);
		Assert.Equal(90, tower.Health);
		Engine.RunFor(1f);
		var boom = GameObject.Find("Boom(Clone)").GetComponent<ParticleSystem>();
		Assert.Equal((60, false, true, 6.9), (tower.Health, explosion.isPlaying, boom.isPlaying, Math.Round(boom.transform.position.z, 1)));
		var foe = Npc(V(0, 8));
		Globals.enemyBaseController = foe.gameObject.AddComponent<BaseController>();
		(npc.life.baseType, npc.life.npcType) = (BaseType.AutoMiner, NPCType.Warrior);
		// WeaponsWID is static, so this one-entry, 30-damage table remains set for any later test.
		DatabaseManager.WeaponsWID = new[,] { { new Weapon { Tier = new[] { new WeaponProperty { baseDamage = 30 } } } } };
		Call(model.GetComponent<PyroAttack>(), "PyroAttackCallback");
		// Destroying the thrower right after the callback checks that the pending hit still lands.
		UnityEngine.Object.Destroy(npc.gameObject);
		Engine.RunFor(.5f);
		Assert.Equal(70, foe.life.Health);
	}

	/// <summary>
	/// Builds a cannon aimed at (0, 0, 10), with a mob target of max health 200 placed at that
	/// point. It also sets stage index 1 and firstLevelEnemyDeadDamage 0.2 on DevelopSection.
	/// </summary>
	static (Canon, ALife) Cannon()
	{
		DevelopSection.Instance.CurrentStageIndex = 1;
		DevelopSection.Instance.firstLevelEnemyDeadDamage = .2f;
		var canon = Building<Canon>();
		var go = canon.gameObject;
		canon.dirTarget = new GameObject().transform;
		canon.dirTarget.position = V(0, 10);
		canon.startPoint = go.transform;
		canon.canonPrefab = new GameObject("Shot");
		canon.explosion = Add<ParticleSystem>();
		var life = Add<ALife>(canon.dirTarget);
		life.tag = "TAG_MOB";
		life.gameObject.layer = LayerMask.NameToLayer("THROWABLE");
		life.gameObject.AddComponent<BoxCollider>();
		life.gameObject.AddComponent<BaseController>().data.ep.values[0] = 200;
		life.SetMaxHealth(200);
		life.transform.localPosition = Vector3.zero;
		go.SetActive(true);
		return (canon, life);
	}

	/// <summary>
	/// After one second of firing, the target must be at 160. A watch-tower level-up must then play
	/// the explosion at the aim point.
	/// </summary>
	[Fact]
	public void CannonShotDamagesWithFalloffFromTheBlast()
	{
		var (canon, life) = Cannon();
		Engine.RunFor(1f);
		Assert.Equal(160, life.Health);
		EventsController.RaiseWatchTowerLevelUpEvent(BaseType.WatchTower2);
		Assert.Equal((true, canon.dirTarget.position), (canon.explosion.isPlaying, canon.explosion.transform.position));
	}

	/// <summary>
	/// Deactivating the cannon, the enemy town hall falling, or reaching home must each cancel the
	/// shots pending after the first frame. The result is no damage, no Shot clone, and only the
	/// target's own object left under dirTarget.
	/// </summary>
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void CannonCancelsPendingShots(int cancel)
	{
		var (canon, life) = Cannon();
		Engine.Step();
		if (cancel == 0) canon.gameObject.SetActive(false);
		if (cancel == 1) EventsController.RaiseEnemyTownHallFallEvent();
		if (cancel == 2) EventsController.RaiseReachHomeEvent();
		Engine.RunFor(4f);
		Assert.Equal((200, null, 1), (life.Health, GameObject.Find("Shot(Clone)"), canon.dirTarget.childCount));
	}

	/// <summary>
	/// One hit of 5 must collapse the tower exactly once: it leaves home.enemyTowers, keeps health
	/// 2, is not marked dead, and raises one fall event. The piece at x 1.5 must get a collider and
	/// a force of (3, 0, 0). A player revive replays the fall particles, and a not-enough-cash
	/// event stops them.
	/// </summary>
	[Fact]
	public void EnemyTowerCollapsesOnceAndResets()
	{
		var home = Add<BaseController>();
		var t = Building<EnemyTower>();
		t.brokenParts = new GameObject().transform;
		var piece = Add<Rigidbody>(t.brokenParts);
		piece.transform.position = V(1.5f);
		var fall = Add<ParticleSystem>();
		Set(t, "fallParticle", fall);
		home.enemyTowers.Add(t);
		var falls = 0;
		EventsController.OnEnemyTowerFallEvent += () => falls++;
		t.gameObject.SetActive(true);
		Engine.Step();
		t.TakeDamage(5);
		Assert.Empty(home.enemyTowers);
		Assert.Equal((V(3), 2, false, 1), (piece.forces[0].force, t.Health, t.isDead, falls));
		Assert.NotNull(piece.GetComponent<BoxCollider>());
		EventsController.RaisePlayerReviveEvent();
		Assert.True(fall.isPlaying);
		EventsController.RaiseNotEnoughCash(null, true);
		Assert.False(fall.isPlaying);
	}

	/// <summary>
	/// Town hall with empty castle and broken-state models, activated so its start-up runs.
	/// </summary>
	static PlayerTownHall Hall()
	{
		var hall = Building<PlayerTownHall>();
		hall.castle = new GameObject().transform;
		hall.broken1 = new GameObject();
		hall.broken2 = new GameObject();
		hall.brokenParts = new GameObject().transform;
		hall.gameObject.SetActive(true);
		return hall;
	}

	/// <summary>
	/// Health 80 shows only the castle, 41 to 70 the first broken model, and 40 both broken models.
	/// </summary>
	[Theory]
	[InlineData(80, true, false, false)]
	[InlineData(70, false, true, false)]
	[InlineData(41, false, true, false)]
	[InlineData(40, false, true, true)]
	public void TownHallShowsModelByHealth(int health, bool castle, bool broken1, bool broken2)
	{
		var hall = Hall();
		hall.Health = health;
		Assert.Equal((castle, broken1, broken2), (hall.castle.gameObject.activeSelf, hall.broken1.activeSelf, hall.broken2.activeSelf));
	}

	/// <summary>
	/// Setting max health 500 must fill health by the next frame. Zero health marks the hall dead,
	/// and a revive at health 10 shows the castle again. A level-up takes the template's 300.
	/// Deactivating must save Mission1Stars as 10 and Mission1TimeLeft as 42 from a TimeLeft of
	/// 42.7.
	/// </summary>
	[Fact]
	public void TownHallLevelsUpAndSavesTheMission()
	{
		// Template lists are static, so clearing first leaves only this test's single level.
		DatabaseManager.CastleTemplates.list.Clear();
		DatabaseManager.CastleTemplates.list.Add(new BuildingTemplate { Level = new[] { new BuildingLevel { health = 300 } } });
		var hall = Hall();
		hall.MaxHealth = 500;
		Engine.Step();
		Assert.Equal(500, hall.Health);
		hall.Health = 0;
		Assert.True(hall.isDead);
		hall.Health = 10;
		EventsController.RaisePlayerReviveEvent();
		Assert.True(hall.castle.gameObject.activeSelf);
		EventsController.RaiseTownHallLevelUpEvent();
		Assert.Equal(300, hall.Health);
		GameManager.TimeLeft = 42.7f;
		hall.gameObject.SetActive(false);
		Assert.Equal((10, 42), (PlayerPrefs.GetInt("Mission1Stars"), PlayerPrefs.GetInt("Mission1TimeLeft")));
	}

	/// <summary>
	/// Once started, the bar reads 200 / 200, and after health 50 and eventVersion2 the fill width
	/// is 9.15. Two 50-damage hits collapse the tower. It moves under home.TowerParent, home
	/// becomes CurrentBase, the opponent aura stops, and both fall handlers fire. Rebuilding all
	/// bases restores 200 health.
	/// </summary>
	[Fact]
	public void PlayerTowerBarFollowsLevelAndCollapseReportsTheFall()
	{
		DatabaseManager.TowerTemplates.list.Clear();
		DatabaseManager.TowerTemplates.list.Add(new BuildingTemplate { Level = new[] { new BuildingLevel { health = 50 }, new BuildingLevel { health = 100 } } });
		var tower = Building<PlayerTower>();
		Npc().transform.SetParent(tower.transform);
		var bar = Add<UIHealth>(tower.transform);
		var fill = Add<SpriteRenderer>();
		var text = Add<TextMeshPro>();
		Set(bar, "mask", fill, "fill", fill, "healthText", text);
		var home = tower.GetComponent<BaseController>();
		home.TowerParent = new GameObject().transform;
		tower.opponentBase = Add<BaseController>();
		var aura = Add<ParticleSystem>(tower.opponentBase.gameObject.AddComponent<AuraSpawner>().transform);
		aura.Play();
		var falls = 0;
		EventsController.OnPlayerTowerFallEvent += () => falls++;
		// Weighting base falls by 10 lets one sum hold both counts: 11 means one tower fall and
		// one base fall.
		EventsController.OnPlayerBaseFallEvent += () => falls += 10;
		tower.MaxHealth = 200;
		tower.gameObject.SetActive(true);
		Engine.Step();
		Assert.Equal("200 / 200", text.text);
		tower.Health = 50;
		GameManager.eventVersion2.Invoke();
		Assert.Equal(9.15f, fill.size.x, 3);
		tower.TakeDamage(50);
		tower.TakeDamage(50);
		Assert.Equal((home.TowerParent, home, false, 11), (tower.transform.parent, BaseController.CurrentBase, aura.isPlaying, falls));
		EventsController.RaiseRebuildAllBaseEvent();
		Assert.Equal((200, false), (tower.Health, tower.isDead));
	}

	/// <summary>
	/// With a base complete count of 3 and 12 rock deposited, the label must read 9/20 against
	/// brickToUpgrade 20. Damage 30 and heal 10 must then leave 80 health.
	/// </summary>
	[Fact]
	public void BaseTakesRockProgressHealAndDamage()
	{
		var life = Add<ALife>();
		var home = life.gameObject.AddComponent<BaseController>();
		var label = Add<TextMeshPro>();
		Set(home, "label", label, "brickToUpgrade", 20);
		PPController.SetBaseCompleteCount(3);
		PPController.BulkDepositRock(12);
		Assert.Equal("9/20", label.text);
		home.TakeDamage(30);
		home.Heal(10);
		Assert.Equal(80, life.Health);
	}
}

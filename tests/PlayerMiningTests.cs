using System;
using System.Linq;
using System.Reflection;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PlayerMiningTests : EngineTest
{
	static T Set<T>(T o, string name, object v)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(o, v); return o; }
		}
		throw new MissingFieldException(name);
	}

	static Transform Node(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		g.transform.SetParent(parent);
		return g.transform;
	}

	PlayerController player;
	PlayerWeaponController weapon;
	ALife life;
	Joystick joystick;
	Animator animator;
	ParticleSystem hitFx, walkFx;
	GameObject zone, reviveUi;
	Transform axePoint, swordPoint, shieldPoint, axeModel, frontBox;
	GameObject brick;
	ALife baseLife;

	static RockController Rock(Vector3 at, int pieces = 2)
	{
		var root = Node("rock", null, false);
		root.position = at;
		var rock = root.gameObject.AddComponent<RockController>();
		var pieceRoot = Node("pieces", root);
		for (int i = 0; i < pieces; i++)
		{
			var p = Node("piece" + i, pieceRoot);
			p.localPosition = new Vector3(i + 1, 0, 0);
			p.gameObject.AddComponent<MeshFilter>();
			p.gameObject.AddComponent<MeshCollider>().enabled = false;
		}
		Set(rock, "ps", Node("ps", root).gameObject.AddComponent<ParticleSystem>());
		root.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		root.gameObject.SetActive(true);
		return rock;
	}

	void Scene(bool tutorial = false)
	{
		PlayerPrefs.SetInt("TutorialFinished", tutorial ? 0 : 1);
		var m = Node("managers", null, false).gameObject;
		m.AddComponent<GameManager>();
		m.AddComponent<GameLoader>();
		var config = m.AddComponent<GlobalGameConfig>();
		config.playerMoveSpeed = 4;
		config.respawnPosition = new Vector3(10, 0, 10);
		Set(config, "playerLevels", new[] { new PlayerConfigData { health = 100, damage = 7 }, new PlayerConfigData { health = 150, damage = 9 } });
		Set(config, "playerLevelCapacity", 1);
		Set(config, "playerHealCost", 5);
		Set(config, "playerHealAmount", 20);
		joystick = m.AddComponent<Joystick>();
		zone = Node("zone", null, false).gameObject;
		Set(m.AddComponent<ClaimableZone>(), "zone", zone);
		reviveUi = Node("revive", null, false).gameObject;
		Set(m.AddComponent<PlayerReviveWindow>(), "panel", reviveUi);
		var rockSpawner = m.AddComponent<RockSpawner>();
		rockSpawner.prefab = Rock(new Vector3(100, 0, 0)).gameObject;
		m.AddComponent<PoolController>().rockPref = rockSpawner.prefab.GetComponent<RockController>();
		baseLife = Node("base", null, false).gameObject.AddComponent<ALife>();
		baseLife.gameObject.AddComponent<BaseController>();
		baseLife.MaxHealth = 100;
		m.SetActive(true);
		baseLife.gameObject.SetActive(true);
	}

	void Player()
	{
		var p = Node("player", null, false);
		p.gameObject.layer = 8;
		p.gameObject.AddComponent<CharacterController>();
		p.gameObject.AddComponent<NavMeshAgent>();
		life = p.gameObject.AddComponent<ALife>();
		p.gameObject.AddComponent<AudioSource>();
		p.gameObject.AddComponent<JoystickMovement>();
		animator = p.gameObject.AddComponent<Animator>();
		weapon = p.gameObject.AddComponent<PlayerWeaponController>();
		var depositor = p.gameObject.AddComponent<PlayerRockDepositor>();
		player = p.gameObject.AddComponent<PlayerController>();
		player.animator = weapon.animator = animator;
		var bar = Node("bar", p);
		Set(bar.gameObject.AddComponent<UIHealth>(), "mask", bar.gameObject.AddComponent<SpriteRenderer>());
		Set(bar.GetComponent<UIHealth>(), "fill", bar.GetComponent<SpriteRenderer>());
		Set(bar.GetComponent<UIHealth>(), "healthText", Node("t", bar).gameObject.AddComponent<TextMeshPro>());
		Set(player, "uIHealth", bar.GetComponent<UIHealth>());
		Set(player, "playerHealthParticle", hitFx = Node("hit", p).gameObject.AddComponent<ParticleSystem>());
		Set(player, "playerWalkParticle", walkFx = Node("walk", p).gameObject.AddComponent<ParticleSystem>());
		Set(player, "revivePortal", Node("portal", p, false).gameObject);
		Set(weapon, "axePoint", axePoint = Node("axe", p));
		Set(weapon, "swordPoint", swordPoint = Node("sword", p));
		Set(weapon, "shieldPoint", shieldPoint = Node("shield", p));
		Set(weapon, "axeModel", axeModel = Node("axeModel", axePoint));
		Set(weapon, "axeHitPos", new Vector3(0, 0, 1));
		Set(weapon, "axeHitRotation", new Vector3(90, 0, 0));
		Set(weapon, "shieldUpgradeParticle", Node("su", p).gameObject.AddComponent<ParticleSystem>());
		frontBox = Node("front", p);
		frontBox.gameObject.layer = 8;
		frontBox.localPosition = new Vector3(0, 0, 3);
		frontBox.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		weapon.frontCollider = frontBox.gameObject.AddComponent<FrontCollider>();
		Set(weapon, "rockDepositor", depositor);
		brick = Node("brick", null, false).gameObject;
		Set(depositor, "bricks", new[] { brick, brick, brick });
		p.gameObject.SetActive(true);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Joystick_MovesAndTurnsThePlayer_OnceTheGameHasStarted(bool characterController)
	{
		Scene();
		Player();
		player.GetComponent<CharacterController>().enabled = characterController;
		joystick.Direction = new Vector2(1, 0);
		Engine.Step();
		Assert.Equal(Vector3.zero, player.transform.position);
		Engine.RunFor(1f);
		Assert.InRange(player.transform.position.x, 3.7f, 4.1f);
		Assert.True(Vector3.Distance(Vector3.right, player.transform.forward) < 1e-3f);
		Assert.Equal(characterController ? 2f : 4f, animator.GetFloat("Speed"), 2);
		Assert.True(walkFx.isPlaying);
		joystick.Direction = Vector2.zero;
		Engine.Step();
		Assert.False(walkFx.isPlaying);
	}

	[Fact]
	public void Tutorial_IdleStickWalksForward()
	{
		Scene(tutorial: true);
		Player();
		Engine.RunFor(1f);
		Assert.InRange(player.transform.position.z, 3.7f, 4.1f);
	}

	[Fact]
	public void Death_ScattersRocks_SpendsThem_OpensTheReviveWindow_AndReviveTeleports()
	{
		Scene();
		Player();
		Engine.Step();
		Assert.Equal(100, life.MaxHealth);
		PPController.BulkDepositRock(12);
		player.GotHit(30);
		Assert.Equal("OnHit", animator.lastTrigger);
		Assert.True(hitFx.isPlaying);
		int rocks = UnityEngine.Object.FindObjectsOfType<RockController>().Length;
		player.GotHit(70);
		Assert.InRange(UnityEngine.Object.FindObjectsOfType<RockController>().Length - rocks, 6, 7);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerDiedCount"));
		Assert.Equal(0, PPController.GetRockCount());
		Assert.False(player.GetComponentInChildren<UIHealth>(true).gameObject.activeSelf);
		Assert.True(reviveUi.activeSelf);
		Engine.RunFor(7f);
		Assert.False(reviveUi.activeSelf);
		Assert.Equal(new Vector3(10, 0, 10), player.transform.position);
		Assert.Equal(100, life.Health);
		Assert.True(player.GetComponentInChildren<UIHealth>(true).gameObject.activeSelf);
	}

	[Theory]
	[InlineData(1, 70, 50, 5)]
	[InlineData(2, 50, 70, 0)]
	public void HealEvent_HealsTheBaseWithinCapacity_ElseThePlayer(int completedBases, int baseHealth, int playerHealth, int rock)
	{
		Scene();
		Player();
		Engine.Step();
		PPController.SetBaseCompleteCount(completedBases);
		baseLife.Health = 50;
		life.Health = 50;
		EventsController.RaisePlayerHealEvent();
		Assert.Equal(baseHealth, baseLife.Health);
		Assert.Equal(playerHealth, life.Health);
		Assert.Equal(rock, PPController.GetRockCount());
	}

	[Fact]
	public void LevelUp_RaisesMaxHealth_AndTowerFallShowsTheClaimZone()
	{
		Scene();
		Player();
		Engine.Step();
		PPController.SetItem(PPKeys.PlayerHealthLevel, 1);
		EventsController.RaisePlayerLevelUpEvent();
		Assert.Equal(150, life.MaxHealth);
		EventsController.RaisePlayerTowerFallEvent();
		Assert.True(zone.activeSelf);
	}

	[Fact]
	public void AttackStart_TweensTheAxeToItsHitPose_AndBack()
	{
		Scene();
		Player();
		Engine.Step();
		player.gameObject.SendMessage("SwordAttackStartCallback");
		Engine.RunFor(0.2f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 1), axeModel.localPosition) < 0.05f);
		Engine.RunFor(0.3f);
		Assert.True(axeModel.localPosition.magnitude < 0.01f);
	}

	[Fact]
	public void WeaponHit_DealsTheConfiguredDamage_ToAnythingWithHealth()
	{
		Scene();
		Player();
		PPController.SetItem(PPKeys.DamageLevel, 1);
		Engine.RunFor(0.2f);
		var enemy = Node("enemy").gameObject.AddComponent<ALife>();
		enemy.transform.position = new Vector3(0, 0, 3);
		enemy.gameObject.AddComponent<BoxCollider>();
		Engine.Step();
		Assert.Equal(91, enemy.Health);
		Assert.Equal(9, typeof(PlayerWeaponController).GetField("damageDeal", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(weapon));
	}

	[Theory]
	[InlineData(0, 0f)]
	[InlineData(2, 1f)]
	public void ShowWeapon_FollowsTheSavedWeaponLevel(int level, float swordHeight)
	{
		Scene();
		Player();
		PPController.SetItem(PPKeys.PlayerWeaponLevel, level);
		player.ShowWeapon(true);
		Assert.Equal(swordHeight, swordPoint.localScale.y);
		Assert.Equal(0f, axePoint.localScale.y);
	}

	[Fact]
	public void Shield_StartsHidden_ArmourLevelUpScalesIt_DamageLevelPicksTheAttack()
	{
		Scene();
		Player();
		Assert.Equal(Vector3.zero, shieldPoint.localScale);
		Engine.RunFor(0.2f);
		EventsController.RaiseArmorLevelUpEvent();
		Assert.Equal(Vector3.one * 3, shieldPoint.localScale);
		Assert.Equal(Vector3.one * 3, axeModel.localScale);
		PPController.SetItem(PPKeys.DamageLevel, 2);
		EventsController.RaiseDamageLevelUpEvent();
		Assert.Equal(2, animator.GetInteger("AttackIndex"));
	}

	[Fact]
	public void Bricks_ShowOnBulkDeposit_AndHideOnUseAndRevive()
	{
		Scene();
		Player();
		Engine.Step();
		var bricks = UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.name == "brick(Clone)").Select(t => t.gameObject).ToArray();
		Assert.Equal(3, bricks.Length);
		Assert.All(bricks, b => Assert.False(b.activeSelf));
		EventsController.RaiseBulkDepositRockEvent(2);
		Engine.RunFor(0.3f);
		Assert.Equal(2, bricks.Count(b => b.activeSelf));
		EventsController.RaiseBulkDepositRockEvent(3);
		Engine.RunFor(0.3f);
		Assert.Equal(2, bricks.Count(b => b.activeSelf));
		EventsController.RaiseBulkUseRockEvent(2);
		Engine.RunFor(0.3f);
		Assert.Equal(1, bricks.Count(b => b.activeSelf));
		EventsController.RaisePlayerReviveEvent();
		Assert.All(bricks, b => Assert.False(b.activeSelf));
		Engine.RunFor(0.4f);
		EventsController.RaiseBulkDepositRockEvent(3);
		Engine.RunFor(0.4f);
		player.GetComponent<PlayerRockDepositor>().Take();
		Assert.All(bricks, b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void AxeHit_BreaksTheRock_PiecesFlyBack_AndFourRocksSpawn_AlsoOnASecondHit()
	{
		Scene();
		Player();
		Engine.RunFor(0.2f);
		int vibrations = MMVibrationManager.VibrationCount;
		int rocks = UnityEngine.Object.FindObjectsOfType<RockController>().Length;
		var rock = Rock(Vector3.zero, 1);
		var piece = rock.transform.GetChild(0).GetChild(0);
		for (int hit = 1; hit <= 2; hit++)
		{
			Engine.Step();
			var stone = piece.Find("Broken");
			Assert.Equal(new Vector3(350, 0, 0), stone.GetComponent<Rigidbody>().forces[0].force);
			Engine.RunFor(6.65f);
			Assert.True(rock.GetComponentInChildren<ParticleSystem>().isPlaying);
			Assert.Equal(0, player.gameObject.layer);
			Assert.Equal(vibrations + hit, MMVibrationManager.VibrationCount);
			Engine.RunFor(0.6f);
			Assert.Equal(8, player.gameObject.layer);
			var spawned = UnityEngine.Object.FindObjectsOfType<RockController>();
			Assert.Equal(rocks + 1 + 4 * hit, spawned.Length);
			Assert.True(spawned.Last().transform.GetChild(0).GetChild(0).GetComponent<MeshCollider>().enabled);
			rock.transform.position = Vector3.one * 50;
			Engine.Step();
			rock.transform.position = Vector3.zero;
		}
	}

	[Fact]
	public void PlayerCollision_BreaksTheRock_WithThePushFromThePlayer()
	{
		Scene();
		Player();
		var rock = Rock(new Vector3(0, 0, 20), 1);
		rock.CollideWithPlayer(new Vector3(0, 0, 2), player.GetComponent<Collider>());
		var stone = rock.transform.GetChild(0).GetChild(0).Find("Broken");
		Assert.Equal(new Vector3(0, 0, -700), stone.GetComponent<Rigidbody>().forces[0].force);
		Engine.RunFor(7.3f);
		Assert.True(stone == null);
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<RockController>().Length);
	}
}

/*
 * Builds a reduced player scene in code and checks movement, enemy hits, death and revive,
 * healing, level-ups, weapon display, brick carrying, rock breaking, the auto-miner and skin
 * switching. Scene creates managers, config and player with fields wired by reflection, keeping
 * each root inactive until wired so activation callbacks see a complete setup. Tests then change
 * saved progress through PPController, raise static events, call private callbacks by reflection,
 * advance the engine clock, and assert on health, positions, layers, animator values, active
 * states and counts.
 */
using System.Linq;
using System.Reflection;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static EventsController;
using Object = UnityEngine.Object;

public class PlayerMiningTests : EngineTest
{
	/// <summary>
	/// Takes (name, value) pairs, including private fields, and returns the object so calls nest; a
	/// missing field makes GetField null and SetValue throw, and an odd-length list throws on the
	/// absent value.
	/// </summary>
	static T Set<T>(T o, params object[] nameValues)
	{
		for (int i = 0; i < nameValues.Length; i += 2)
			o.GetType().GetField((string)nameValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, nameValues[i + 1]);
		return o;
	}

	/// <summary>
	/// Active state is set before parenting; a null parent leaves the node at the root.
	/// </summary>
	static Transform Node(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		g.transform.SetParent(parent);
		return g.transform;
	}

	/// <summary>
	/// FindObjectsOfType skips inactive objects, so only live rocks count.
	/// </summary>
	static int Rocks => Object.FindObjectsOfType<RockController>().Length;

	PlayerController player;
	PlayerWeaponController weapon;
	ALife life;
	Joystick joystick;
	Animator animator;
	ParticleSystem hitFx, walkFx;
	GameObject zone, reviveUi;
	Transform axePoint, swordPoint, shieldPoint, axeModel;
	ALife baseLife;

	/// <summary>
	/// Pieces sit under a "pieces" child one unit right, with disabled mesh colliders; tests reach
	/// the first one by GetChild(0).GetChild(0).
	/// </summary>
	static RockController Rock(Vector3 at, int pieces = 1)
	{
		var root = Node("rock", null, false);
		root.position = at;
		var rock = root.gameObject.AddComponent<RockController>();
		var pieceRoot = Node("pieces", root);
		for (int i = 0; i < pieces; i++)
		{
			var p = Node("piece", pieceRoot);
			p.localPosition = Vector3.right;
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
		// Finished is stored as 1 unless tutorial is asked for, which changes how the idle player
		// moves.
		PlayerPrefs.SetInt("TutorialFinished", tutorial ? 0 : 1);
		var m = Node("managers", null, false).gameObject;
		m.AddComponent<GameManager>();
		m.AddComponent<GameLoader>();
		var config = m.AddComponent<GlobalGameConfig>();
		// Values the assertions use: speed 4, respawn (10, 0, 10), levels of 100 health/7 damage
		// and 150/9, capacity 1, heal cost 5, heal amount 20.
		config.playerMoveSpeed = 4;
		config.respawnPosition = new Vector3(10, 0, 10);
		Set(config, "playerLevels", new[] { new PlayerConfigData { health = 100, damage = 7 }, new PlayerConfigData { health = 150, damage = 9 } },
			"playerLevelCapacity", 1, "playerHealCost", 5, "playerHealAmount", 20);
		joystick = m.AddComponent<Joystick>();
		zone = Node("zone", null, false).gameObject;
		Set(m.AddComponent<ClaimableZone>(), "zone", zone);
		reviveUi = Node("revive", null, false).gameObject;
		Set(m.AddComponent<PlayerReviveWindow>(), "panel", reviveUi);
		var rockSpawner = m.AddComponent<RockSpawner>();
		// The template is itself a live rock at x 100, so Rocks counts it.
		rockSpawner.prefab = Rock(new Vector3(100, 0, 0)).gameObject;
		m.AddComponent<PoolController>().rockPref = rockSpawner.prefab.GetComponent<RockController>();
		baseLife = Node("base", null, false).gameObject.AddComponent<ALife>();
		baseLife.gameObject.AddComponent<BaseController>();
		baseLife.MaxHealth = 100;
		m.SetActive(true);
		baseLife.gameObject.SetActive(true);
		var p = Node("NinjaShape1", null, false);
		// Layer 8 is the value rock tests expect the player to leave for 0 and return to.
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
		// One animator serves controller and weapon, so both write to what the assertions read.
		player.animator = weapon.animator = animator;
		var bar = Node("bar", p).gameObject;
		var sprite = bar.AddComponent<SpriteRenderer>();
		Set(player, "uIHealth", Set(bar.AddComponent<UIHealth>(), "mask", sprite, "fill", sprite, "healthText", bar.AddComponent<TextMeshPro>()),
			"playerHealthParticle", hitFx = Node("hit", p).gameObject.AddComponent<ParticleSystem>(),
			"playerWalkParticle", walkFx = Node("walk", p).gameObject.AddComponent<ParticleSystem>(), "revivePortal", Node("portal", p, false).gameObject);
		Set(weapon, "axePoint", axePoint = Node("axe", p), "swordPoint", swordPoint = Node("sword", p), "shieldPoint", shieldPoint = Node("shield", p),
			"axeModel", axeModel = Node("axeModel", axePoint), "axeHitPos", new Vector3(0, 0, 1),
			"shieldUpgradeParticle", hitFx.gameObject.AddComponent<ParticleSystem>(), "rockDepositor", depositor);
		var frontBox = Node("front", p);
		frontBox.gameObject.layer = 8;
		frontBox.localPosition = new Vector3(0, 0, 3);
		frontBox.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		weapon.frontCollider = frontBox.gameObject.AddComponent<FrontCollider>();
		var brick = Node("brick", null, false).gameObject;
		// One template three times; the brick test expects three "brick(Clone)" objects.
		Set(depositor, "bricks", new[] { brick, brick, brick });
		p.gameObject.SetActive(true);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Joystick_MovesAndTurnsThePlayer_OnceStarted(bool characterController)
	{
		Scene();
		player.GetComponent<CharacterController>().enabled = characterController;
		joystick.Direction = new Vector2(1, 0);
		// No movement on the first step; after 1 s at speed 4, x lands in 3.7 to 4.1 and the
		// player faces +x, with animator Speed 2 under CharacterController and 4 without.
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
	public void EnemySword_HitsThePlayerWhoStepsIntoItsFront_ForTheWeaponsDamage()
	{
		Scene();
		GameManager.Instance.NPCLifeMultipliers[""] = new NPCLifeMultiplier { Value = 1 };
		var unit = Node("enemy", null, false);
		unit.gameObject.AddComponent<NavMeshAgent>();
		unit.gameObject.AddComponent<NavmeshMovement>();
		unit.gameObject.AddComponent<ALife>();
		unit.gameObject.AddComponent<Animator>();
		var sword = unit.gameObject.AddComponent<NPCWeaponController>();
		sword.attackTag = sword.attackLayer = "Player";
		sword.frontCollider = Node("front", unit).gameObject.AddComponent<FrontCollider>();
		sword.frontCollider.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// The single tier's base damage 25 should take the player from 100 to 75.
		unit.gameObject.AddComponent<NPCController>().EquippedWeapon = new Weapon { Tier = new[] { new WeaponProperty { baseDamage = 25 } } };
		unit.position = sword.targetPos = new Vector3(20, 0, 0);
		unit.gameObject.SetActive(true);
		Engine.Step();
		// The private callback is invoked directly, then the player steps onto the unit so the
		// sword's front trigger touches it next step.
		sword.GetType().GetMethod("SwordAttackCallback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sword, null);
		player.transform.position = unit.position;
		Engine.Step();
		Assert.Equal(75, life.Health);
	}

	[Fact]
	public void Tutorial_IdleStickWalksForward()
	{
		// With the tutorial unfinished and no input the player still walks about 4 units along z
		// in 1 s.
		Scene(tutorial: true);
		Engine.RunFor(1f);
		Assert.InRange(player.transform.position.z, 3.7f, 4.1f);
	}

	[Fact]
	public void Death_ScattersRocks_SpendsThem_AndReviveTeleports()
	{
		Scene();
		Engine.Step();
		Assert.Equal(100, life.MaxHealth);
		PPController.BulkDepositRock(12);
		player.GotHit(30);
		Assert.Equal("OnHit", animator.lastTrigger);
		Assert.True(hitFx.isPlaying);
		Engine.Step();
		Assert.Equal("70 / 100", player.GetComponentInChildren<TMP_Text>().text);
		int rocks = Rocks;
		// The 70 hit kills and the extra 10 must not count a second death; six or seven rocks
		// scatter from the 12, all carried rocks are spent, the bar hides and the revive window
		// opens.
		player.GotHit(70);
		player.GotHit(10);
		Assert.InRange(Rocks - rocks, 6, 7);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerDiedCount"));
		Assert.Equal(0, PPController.GetRockCount());
		Assert.False(player.GetComponentInChildren<UIHealth>(true).gameObject.activeSelf);
		Assert.True(reviveUi.activeSelf);
		// After 7 s the window closes and the player is back at (10, 0, 10) with 100 health.
		Engine.RunFor(7f);
		Assert.False(reviveUi.activeSelf);
		Assert.Equal(new Vector3(10, 0, 10), player.transform.position);
		Assert.Equal(100, life.Health);
	}

	[Theory]
	[InlineData(1, 70, 50, 5)]
	[InlineData(2, 50, 70, 0)]
	public void HealEvent_HealsBaseWithinCapacity_ElsePlayer(int completedBases, int baseHealth, int playerHealth, int rock)
	{
		Scene();
		Engine.Step();
		PPController.SetBaseCompleteCount(completedBases);
		baseLife.Health = 50;
		life.Health = 50;
		RaisePlayerHealEvent();
		Assert.Equal(baseHealth, baseLife.Health);
		Assert.Equal(playerHealth, life.Health);
		Assert.Equal(rock, PPController.GetRockCount());
	}

	[Fact]
	public void LevelUp_RaisesMaxHealth_TowerFallShowsClaimZone()
	{
		Scene();
		Engine.Step();
		// Toggling off and on checks the level-up listener still works after re-enabling.
		player.gameObject.SetActive(false);
		player.gameObject.SetActive(true);
		// Health level 1 picks the second entry, so max health becomes 150.
		PPController.SetItem(PPKeys.PlayerHealthLevel, 1);
		RaisePlayerLevelUpEvent();
		Assert.Equal(150, life.MaxHealth);
		RaisePlayerTowerFallEvent();
		Assert.True(zone.activeSelf);
	}

	[Fact]
	public void AttackStart_TweensTheAxeToItsHitPose_AndBack()
	{
		Scene();
		Engine.Step();
		var clip = Node("model", player.transform).gameObject.AddComponent<AnimationEvents>();
		// The private event starts the axe tween: within 0.05 of axeHitPos (0, 0, 1) after 0.2 s,
		// back near zero 0.3 s later.
		clip.GetType().GetMethod("SwordAttackStartEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(clip, null);
		Engine.RunFor(0.2f);
		Assert.True(Vector3.Distance(new Vector3(0, 0, 1), axeModel.localPosition) < 0.05f);
		Engine.RunFor(0.3f);
		Assert.True(axeModel.localPosition.magnitude < 0.01f);
	}

	[Fact]
	public void WeaponHit_DealsTheConfiguredDamage_ToAnythingWithHealth()
	{
		Scene();
		// Damage level 1 means 9, so an enemy inside the front trigger at z 3 is expected at 91
		// after one step.
		PPController.SetItem(PPKeys.DamageLevel, 1);
		Engine.RunFor(0.2f);
		var enemy = Node("enemy").gameObject.AddComponent<ALife>();
		enemy.transform.position = new Vector3(0, 0, 3);
		enemy.gameObject.AddComponent<BoxCollider>();
		Engine.Step();
		Assert.Equal(91, enemy.Health);
	}

	[Fact]
	public void WeaponLevel_Shield_ArmourScale_AttackIndex()
	{
		Scene();
		// Level 0 collapses the sword on y; level 2 shows the sword, collapses the axe and zeroes
		// the shield until an armour level-up scales shield and axe model to 3.
		player.ShowWeapon(true);
		Assert.Equal(0f, swordPoint.localScale.y);
		PPController.SetItem(PPKeys.PlayerWeaponLevel, 2);
		player.ShowWeapon(true);
		Assert.Equal(Vector3.one, swordPoint.localScale);
		Assert.Equal(0f, axePoint.localScale.y);
		Assert.Equal(Vector3.zero, shieldPoint.localScale);
		Engine.RunFor(0.2f);
		RaiseArmorLevelUpEvent();
		Assert.Equal(Vector3.one * 3, shieldPoint.localScale);
		Assert.Equal(Vector3.one * 3, axeModel.localScale);
		PPController.SetItem(PPKeys.DamageLevel, 2);
		RaiseDamageLevelUpEvent();
		Assert.Equal(2, animator.GetInteger("AttackIndex"));
	}

	[Fact]
	public void Bricks_ShowOnBulkDeposit_AndHideOnUseAndRevive()
	{
		Scene();
		Engine.Step();
		var bricks = Object.FindObjectsOfType<Transform>(true).Where(t => t.name == "brick(Clone)").Select(t => t.gameObject).ToArray();
		Assert.Equal(3, bricks.Length);
		Assert.All(bricks, b => Assert.False(b.activeSelf));
		// A deposit of 2 shows two bricks, 3 more still two, using 2 leaves one; revive and Take
		// hide all.
		RaiseBulkDepositRockEvent(2);
		Engine.RunFor(0.3f);
		Assert.Equal(2, bricks.Count(b => b.activeSelf));
		RaiseBulkDepositRockEvent(3);
		Engine.RunFor(0.3f);
		Assert.Equal(2, bricks.Count(b => b.activeSelf));
		RaiseBulkUseRockEvent(2);
		Engine.RunFor(0.3f);
		Assert.Equal(1, bricks.Count(b => b.activeSelf));
		RaisePlayerReviveEvent();
		Assert.All(bricks, b => Assert.False(b.activeSelf));
		Engine.RunFor(0.4f);
		RaiseBulkDepositRockEvent(3);
		Engine.RunFor(0.4f);
		player.GetComponent<PlayerRockDepositor>().Take();
		Assert.All(bricks, b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void AxeHit_BreaksRock_FourSpawn_AlsoOnSecondHit()
	{
		Scene();
		Engine.RunFor(0.2f);
		int vibrations = MMVibrationManager.VibrationCount;
		int rocks = Rocks;
		var rock = Rock(Vector3.zero, 3);
		var piece = rock.transform.GetChild(0).GetChild(0);
		// Moving the rock away and back at the end of each pass re-enters the front trigger for
		// the next hit.
		for (int hit = 1; hit <= 2; hit++)
		{
			Engine.Step();
			var stone = piece.Find("Broken");
			Assert.Equal(new Vector3(350, 0, 0), stone.GetComponent<Rigidbody>().forces[0].force);
			// At 6.65 s the rock's particles play, the player is on layer 0 and one vibration is
			// added per hit; 0.6 s later the layer is 8 again.
			Engine.RunFor(6.65f);
			Assert.True(rock.GetComponentInChildren<ParticleSystem>().isPlaying);
			Assert.Equal(0, player.gameObject.layer);
			Assert.Equal(vibrations + hit, MMVibrationManager.VibrationCount);
			Engine.RunFor(0.6f);
			Assert.Equal(8, player.gameObject.layer);
			var spawned = Object.FindObjectsOfType<RockController>();
			// Baseline plus the test's rock plus four per hit: +5 after hit 1, +9 after hit 2.
			Assert.Equal(rocks + 1 + 4 * hit, spawned.Length);
			var newPiece = spawned.Last().transform.GetChild(0).GetChild(0);
			Assert.True(newPiece.GetComponent<MeshCollider>().enabled);
			// Each new piece is pushed by (outward direction + up) × 200.
			Assert.True(Vector3.Distance(((newPiece.position - spawned.Last().transform.position).normalized + Vector3.up) * 200, newPiece.GetComponent<Rigidbody>().forces[0].force) < 0.01f);
			rock.transform.position = Vector3.one * 50;
			Engine.Step();
			rock.transform.position = Vector3.zero;
		}
	}

	[Fact]
	public void PlayerCollision_BreaksRock_PushFromPlayer()
	{
		Scene();
		var rock = Rock(new Vector3(0, 0, 20), 3);
		// A hit point at z 2 on a rock at z 20 pushes its piece by (0, 0, -700).
		rock.CollideWithPlayer(new Vector3(0, 0, 2), player.GetComponent<Collider>());
		Rock(new Vector3(0, 0, 30)).CollideWithPlayer(Vector3.zero, player.GetComponent<Collider>());
		var stone = rock.transform.GetChild(0).GetChild(0).Find("Broken");
		Assert.Equal(new Vector3(0, 0, -700), stone.GetComponent<Rigidbody>().forces[0].force);
		Engine.RunFor(7.3f);
		Assert.True(stone == null);
		// 11 rocks: the template, the two test rocks and four spawned for each.
		Assert.Equal(11, Rocks);
		Assert.Equal(8, player.gameObject.layer);
	}

	[Fact]
	public void AutoMiner_Counts_DumpsWhenFull_UnloadsOnTrain()
	{
		// Only a GameLoader is set up; the saved 1 is expected to show as "1 / 2".
		Node("loader").gameObject.AddComponent<GameLoader>();
		PlayerPrefs.SetInt("AutoMinerBrick", 1);
		var m = Node("miner", null, false);
		Transform slots = Node("slots", m), store = Node("store", m), send = Node("send", m), ship = Node("ship");
		Node("b", send, false);
		for (int i = 0; i < 3; i++)
		{
			Set(Node("slot", slots).gameObject.AddComponent<AutoMinerBrick>(), "ship", ship);
			Node("brick", store, false);
		}
		slots.position = new Vector3(22, 0, 0);
		var text = Node("t", m).gameObject.AddComponent<TextMeshPro>();
		var fx = Node("fx", m).gameObject.AddComponent<ParticleSystem>();
		Set(fx.gameObject.AddComponent<AutoMinerFX>(), "dumpParticle", fx);
		var miner = m.gameObject.AddComponent<AutoMiner>();
		Set(miner, "trolleyBricksRoot", slots, "trolleyBrickSendPoint", send, "storeBricksRoot", store, "brickCountText", text);
		miner.autoMinerCapacity = 2;
		miner.brickCreateRate = 3;
		m.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		m.gameObject.SetActive(true);
		Engine.Run(3);
		Assert.Equal("1 / 2", text.text);
		Assert.True(slots.GetChild(0).gameObject.activeSelf);
		// A "Train"-tagged collider at the miner unloads it to "0 / 2" within 1.1 s.
		var train = Node("train");
		train.tag = "Train";
		train.gameObject.AddComponent<BoxCollider>();
		Engine.RunFor(1.1f);
		Assert.Equal("0 / 2", text.text);
		train.position = Vector3.one * 50;
		// With capacity 3 and two store bricks shown, 4.2 s gives "2 / 3", a saved 2, store brick
		// 0 hidden and slot 1 shown at x 22.
		miner.autoMinerCapacity = 3;
		store.GetChild(0).gameObject.SetActive(true);
		store.GetChild(1).gameObject.SetActive(true);
		Engine.RunFor(4.2f);
		Assert.Equal("2 / 3", text.text);
		miner.autoMinerCapacity = 2;
		Assert.Equal(2, PlayerPrefs.GetInt("AutoMinerBrick"));
		Assert.False(store.GetChild(0).gameObject.activeSelf);
		Assert.True(slots.GetChild(1).gameObject.activeSelf);
		Assert.Equal(22, slots.GetChild(1).position.x, 3);
		// At a full count of 2, a newly shown store brick is hidden after one step.
		store.GetChild(2).gameObject.SetActive(true);
		Engine.Step();
		Assert.False(store.GetChild(2).gameObject.activeSelf);
		Engine.RunFor(1.1f);
		RaiseMinerLevelUpEvent();
		Assert.True(fx.isPlaying);
		// The train's return clears the saved count at once; 1.1 s later the text is "0 / 2" and
		// all three slots are hidden.
		train.position = Vector3.zero;
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("AutoMinerBrick"));
		Engine.RunFor(1.1f);
		Assert.Equal("0 / 2", text.text);
		Assert.Equal(3, slots.childCount);
		Assert.All(slots.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
	}

	[Fact]
	public void Skins_OnStartOnChangeAndSkinChanger_Rebind()
	{
		Scene();
		foreach (var tag in new[] { "LeftHand3d", "RightHand3d", "LeftHand3d2", "RightHand3d2" })
			Node(tag).tag = tag;
		// Ids 3 and 5 line up with a3 and a5 in skinInfos, as the assertions expect; 3 is current
		// at start.
		DatabaseManager.CatSkinsWID.list = new() { new CatSkinTemplate { id = 3, maskName = "Equit" }, new CatSkinTemplate { id = 5 } };
		GameData.CurrentSkin = 3;
		var skin = Node("skin", player.transform, false);
		Animator a3 = Node("a3", skin).gameObject.AddComponent<Animator>(), a5 = Node("a5", skin).gameObject.AddComponent<Animator>();
		MirrorTransform Mirror() { var t = Node("m", skin).gameObject.AddComponent<MirrorTransform>(); t.copyFrom = Node("c"); return t; }
		var axeMirror = Mirror();
		Set(skin.gameObject.AddComponent<SkinSelector>(), "playerController", player, "playerWeaponController", weapon, "animatorMovement", skin.gameObject.AddComponent<AnimateMovement>(),
			"swordPointMirror", Mirror(), "axePointMirror", axeMirror, "shieldPointMirror", Mirror(),
			"skinInfos", new[] { new SkinInfo { animator = a3, green = true }, new SkinInfo { animator = a5, green = true } });
		var changer = skin.gameObject.AddComponent<SkinChanger>();
		Set(changer, "animator", a5, "axePoint", Mirror(), "swordPoint", Mirror(), "sheildPoint", Mirror());
		var renderer = skin.gameObject.AddComponent<MeshRenderer>();
		renderer.material = new Material((Shader)null) { color = Color.red };
		GameManager.Instance._gameScene = Node("scene");
		Node("rebake").gameObject.AddComponent<RebakeMesh>();
		skin.gameObject.SetActive(true);
		// Skin 3 is applied on activation: the player uses a3 and the axe mirror copies from the
		// LeftHand3d node.
		Engine.Step();
		Assert.Same(a3, player.animator);
		Assert.Equal("LeftHand3d", axeMirror.copyFrom.parent.name);
		RaiseSkinChangeEvent(5);
		Assert.Same(a5, weapon.animator);
		player.animator = a3;
		// SetThisSkin puts a5 on the player, turns the red material white and reparents the player
		// under the game scene.
		changer.SetThisSkin();
		Assert.Same(a5, player.animator);
		Assert.Equal(Color.white, renderer.material.color);
		Assert.Same(GameManager.Instance._gameScene, player.transform.parent);
	}
}

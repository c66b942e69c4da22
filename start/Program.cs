// The start: does the Unity engine's part. It builds the game's main scene from the game's own classes, as the
// scene file would hold them (references set as the inspector sets them, placeholder art), runs the stand-in
// frame loop for the number of frames given on the command line and prints what the game logs. It exits 1
// when the game threw an exception, else 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Service;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		// Frame count from the first argument, 300 when none is given; a non-numeric argument
		// makes int.Parse throw FormatException before anything is built.
		int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
		int exceptions = 0;
		// Hooked up before MainScene, so exceptions logged while the roots wake at the end of
		// scene building are counted along with those from the frame loop; every other log type,
		// errors included, is ignored here.
		Application.logMessageReceived += (message, stack, type) =>
		{
			if (type != LogType.Exception) return;
			exceptions++;
			// Only the stack trace goes to stderr, not the message text.
			Console.Error.WriteLine(stack);
		};
		MainScene();
		Engine.Run(frames);
		// PlayerController.instance is read directly, so it has to be assigned by the time the
		// frames end. FindObjectsOfType skips inactive objects by default, so templates under
		// Prefabs are not counted; with nothing spawned or removed, the units are the three tower
		// archers and the rocks are the six field rocks.
		Console.WriteLine($"{frames} frames, {Time.time:0.0} s of game time, {exceptions} exceptions; player at {PlayerController.instance.transform.position}, "
			+ $"{UnityEngine.Object.FindObjectsOfType<NPCController>().Length} units, {UnityEngine.Object.FindObjectsOfType<RockController>().Length} rocks");
		// Exit code 1 when at least one exception was logged, however many frames ran.
		return exceptions == 0 ? 0 : 1;
	}

	// Sets a field as the inspector does, public or [SerializeField], on the type or a base type.
	static T Set<T>(T o, params object[] nameValues)
	{
		// Arguments come as name, value pairs: for each pair the loop walks from the runtime type
		// up through its base types, looking only at fields declared on each level, so private
		// fields of a base class are reachable too. A name found on no level is skipped silently,
		// a wrong value type makes SetValue throw ArgumentException, and an odd argument count
		// makes nameValues[i + 1] throw IndexOutOfRangeException.
		for (int i = 0; i < nameValues.Length; i += 2)
			for (var t = o.GetType(); t != null; t = t.BaseType)
				t.GetField((string)nameValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(o, nameValues[i + 1]);
		// Returning the object lets a Set call sit inside another expression, as it does in Bar
		// and AdButton.
		return o;
	}

	// Every object hangs under a root that stays inactive until the scene is built, so Awake and OnEnable run
	// once all references are set, as when Unity loads a scene.
	static GameObject Node(string name, Transform parent, Vector3 position = default)
	{
		var go = new GameObject(name);
		// Parent first, then position: transform.position is in world space, so the node ends up
		// at the given point wherever its parent sits; the spawn and defend lines below rely on
		// this, their z values being world z.
		go.transform.SetParent(parent);
		go.transform.position = position;
		return go;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		// Switched off on its own object, so it stays off when its root is activated at the end of
		// MainScene and only turns on if something enables it.
		var go = Node(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each Add makes a fresh child node with the given name and puts the component there, never on
	/// the parent itself; the GameObject overload routes to the Component one through the parent's
	/// transform.
	/// </summary>
	static T Add<T>(string name, Component parent) where T : Component => Node(name, parent.transform).AddComponent<T>();
	static T Add<T>(string name, GameObject parent) where T : Component => Add<T>(name, parent.transform);
	/// <summary>
	/// Text fields get a TextMeshPro, returned as the shared TMP_Text base type.
	/// </summary>
	static TMP_Text Text(string name, Component parent) => Add<TextMeshPro>(name, parent);
	static TMP_Text Text(string name, GameObject parent) => Add<TextMeshPro>(name, parent);
	/// <summary>
	/// Each call makes a new 4×4 texture and wraps all of it in a sprite pivoted at Vector2.zero.
	/// </summary>
	static Sprite Art() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

	static UIHealth Bar(Component parent)
	{
		var bar = Add<SpriteRenderer>("HealthBar", parent);
		// One SpriteRenderer is given as both mask and fill, and the health text is its child.
		return Set(bar.gameObject.AddComponent<UIHealth>(), "mask", bar, "fill", bar, "healthText", Text("HealthText", bar));
	}

	/// <summary>
	/// Top-level objects made inactive by Root, kept in creation order; the last line of MainScene
	/// activates them in this same order.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	static GameObject Root(string name, Vector3 position = default)
	{
		// A null parent makes the node a scene root.
		var go = Node(name, null, position);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static void MainScene()
	{
		// The canvas, and the services object kept across scenes.
		var ui = Root("UI");
		// The notification label is a TextMeshPro on the notification node itself.
		var notification = Node("Notification", ui.transform);
		Set(ui.AddComponent<UI>(), "notification", notification, "notificationLabel", notification.AddComponent<TextMeshPro>());
		var services = Root("GameService");
		Set(services.AddComponent<Ads>(), "enable", true, "noAdsPopup", Hidden("NoAdsPopup", services.transform));
		services.AddComponent<Analytics>();
		services.AddComponent<Rate>();
		Set(services.AddComponent<Store>(), "InappProducts", new List<string> { Store.DEFAULT_VIRTUAL_CURENCY, Store.DEFAULT_REMOVE_AD, Store.REMOVE_ADS_1 });
		services.AddComponent<PurchaseManager>();
		services.AddComponent<GameService>();

		// Templates that the game instantiates: they stay out of the scene, as prefabs do.
		var prefabs = new GameObject("Prefabs");
		// Made with new GameObject rather than Root, so it is not in roots and is never activated:
		// nothing under it wakes, and only copies made from these templates can run.
		prefabs.SetActive(false);
		// The single rock template, used again below by both RockSpawner and PoolController.
		var rock = Rock(prefabs.transform, Vector3.zero);
		var brick = Node("Brick", prefabs.transform);
		// A unit: its body collider, its weapon parts (the front collider it hits through, a sword, a bow point for archers)
		// aimed at the other side, and a one-tier weapon.
		GameObject Unit(string name, bool register = true, bool enemy = false)
		{
			// Unit bodies sit at the world origin under Prefabs, so Front at (0,0,1) is one unit
			// ahead of the body on z.
			var unit = Body(name, prefabs.transform);
			unit.AddComponent<BoxCollider>();
			var weapon = unit.AddComponent<NPCWeaponController>();
			// Enemy units aim at Player and player units at NPC; the one string fills both the tag
			// field and the layer field.
			weapon.attackTag = weapon.attackLayer = enemy ? "Player" : "NPC";
			var front = Node("Front", unit.transform, new Vector3(0, 0, 1));
			front.AddComponent<BoxCollider>().isTrigger = true;
			weapon.frontCollider = front.AddComponent<FrontCollider>();
			// The sword point is a child of a Sword node carrying its own BoxCollider, and both
			// hang under the unit.
			weapon.swordPoint = Node("SwordPoint", Add<BoxCollider>("Sword", unit).transform).transform;
			// Only names ending in Archer get a bow point; among the templates made here those are
			// Archer and EnemyArcher.
			if (name.EndsWith("Archer")) Set(weapon, "bowPoint", Node("BowPoint", unit.transform).transform);
			// Each unit gets its own one-tier weapon: tier 0 with 25 base damage.
			unit.AddComponent<NPCController>().EquippedWeapon = new Weapon { Tier = new[] { new WeaponProperty { baseDamage = 25 } } };
			// Templates made with register false, the spawn templates below, stay out of
			// Resources; the four made on the next line are registered by name.
			if (register) Resources.Register(name, unit);
			return unit;
		}
		foreach (var name in new[] { "Knight", "Spearman", "Archer", "Horseman" }) Unit(name);

		// The managers that the scripts look up.
		var managers = Root("Managers");
		// Managers wake before the player, the bases and the AI root, because their root was added
		// to roots earlier.
		var game = managers.AddComponent<GameManager>();
		// The reference name and the dictionary key are the same string, Level1, so the level's
		// multiplier can be found; a new NPCLifeMultiplier holds 1.
		game.CurrentLCDReference.ReferenceName = "Level1";
		game.NPCLifeMultipliers["Level1"] = new NPCLifeMultiplier();
		managers.AddComponent<GameLoader>();
		var config = managers.AddComponent<GlobalGameConfig>();
		config.playerMoveSpeed = 4;
		config.respawnPosition = new Vector3(0, 0, -5);
		// Two player level rows: index 0 with 100 health and 7 damage, index 1 with 150 health and
		// 9 damage. Set reaches these fields whether they are public or [SerializeField] private.
		Set(config, "playerLevels", new[] { new PlayerConfigData { health = 100, damage = 7 }, new PlayerConfigData { health = 150, damage = 9 } },
			"playerLevelCapacity", 1, "playerHealCost", 5, "playerHealAmount", 20);
		var audio = managers.AddComponent<AudioManager>();
		// Background music plays from the managers object itself and button clicks from a child
		// source; SoundPlayer uses buttonAS for every sfx except LevelUp.
		audio.bgMusic = managers.AddComponent<AudioSource>();
		audio.buttonAS = Add<AudioSource>("ButtonAudio", managers);
		// Both build particles sit under Prefabs as templates and stay inactive with it.
		Set(Add<Factory>("Factory", managers), "buildStepParticle", Add<ParticleSystem>("BuildStep", prefabs.transform), "buildCompleteParticle", Add<ParticleSystem>("BuildComplete", prefabs.transform));
		Add<Fade>("Fade", managers).fade = Add<Image>("FadeImage", managers);
		managers.AddComponent<GameSaveManager>();
		managers.AddComponent<RewardHandler>();
		managers.AddComponent<FreeUnitManager>();
		managers.AddComponent<EnemyManager>();
		// Kept so that each player tower below can be added to PlayerBase.bases before anything
		// wakes.
		var baseManager = managers.AddComponent<PlayerBaseManager>();
		managers.AddComponent<JALVEDORBackendApi>();
		Set(managers.AddComponent<IndicatorManager>(), "indicatorPrefab", Add<SpriteRenderer>("Indicator", prefabs.transform));
		var hints = Add<CanvasGroup>("Hints", ui.transform);
		// The tutorial text sits under the hint group; the enemy timer node starts active and
		// EnemyTimerEnable toggles it.
		Set(Add<InGameUIManager>("InGameUI", ui.transform), "hintGroup", hints, "tutorialText", Text("Tutorial", hints), "enemyTimer", Node("EnemyTimer", ui.transform));
		Set(managers.AddComponent<ClaimableZone>(), "zone", Hidden("ClaimZone", managers.transform));
		// The revive panel starts hidden, so PlayerReviveWindow's Update returns early until open
		// activates it.
		Set(managers.AddComponent<PlayerReviveWindow>(), "panel", Hidden("RevivePanel", ui.transform));
		var joystick = Add<Joystick>("Joystick", ui.transform);
		// One template serves both users: RockSpawner takes its GameObject, PoolController the
		// RockController on it.
		managers.AddComponent<RockSpawner>().prefab = rock.gameObject;
		managers.AddComponent<PoolController>().rockPref = rock;
		Add<ALife>("Hospital", managers);
		managers.AddComponent<MessageManager>();
		managers.AddComponent<AnalyticsManager>();
		// Two animals, both starting with isActive false until Activate is called.
		Set(managers.AddComponent<AnimalManager>(), "animals", new[] { Add<MyanimalAi>("Animal0", managers), Add<MyanimalAi>("Animal1", managers) });
		managers.AddComponent<StackManager>();
		var assets = managers.AddComponent<AssetManager>();
		// One UpgradeEntry per price in the order given; Prices(100, 250), for example, gives a
		// two-step list costing 100 and then 250.
		List<UpgradeEntry> Prices(params int[] prices) => prices.Select(p => new UpgradeEntry { Price = p }).ToList();
		assets.townHall = new BuildingUpgradeAsset { baseType = BaseType.PlayerTownHall, upgrades = Prices(100, 250, 500, 1000) };
		assets.watchTower = new BuildingUpgradeAsset { baseType = BaseType.WatchTower, upgrades = Prices(50, 120, 300, 600) };
		assets.coinCost = new[] { Color.white, Color.red };
		// Three hero specs: the first two active, the third left at the default false.
		assets.heroSpecs = new[] { new HeroSpec { isActive = true }, new HeroSpec { isActive = true }, new HeroSpec() };
		managers.AddComponent<Advertisement>();
		managers.AddComponent<Net>();
		managers.AddComponent<Socket>();
		managers.AddComponent<NPCManager>();
		managers.AddComponent<ReferenceManager>();
		managers.AddComponent<HapticManager>();
		managers.AddComponent<PoolManager>();
		managers.AddComponent<TutorialManager>();
		ui.AddComponent<Canvas>();
		// The floating text template sits under Prefabs, so it never wakes by itself.
		ui.AddComponent<PlayerUI>().floatingText = Text("FloatingText", prefabs).transform;
		var msg = Add<MsgUI>("MsgLine", ui);
		msg.msgText = msg.gameObject.AddComponent<TextMeshPro>();

		// The rock field.
		for (int i = 0; i < 6; i++) Rock(Root("Rocks" + i).transform, new Vector3(i * 3 - 8, 0, 8));

		// The player.
		// The player's root is its model's body, the collider that enemy swords hit by name.
		var player = Root("NinjaShape1");
		// The player root is created inactive like every root; the front trigger below copies this
		// layer.
		player.layer = 8;
		player.AddComponent<CharacterController>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<ALife>();
		player.AddComponent<AudioSource>();
		player.AddComponent<JoystickMovement>();
		var animator = player.AddComponent<Animator>();
		var weapon = player.AddComponent<PlayerWeaponController>();
		var depositor = player.AddComponent<PlayerRockDepositor>();
		// The same brick template is passed three times.
		Set(depositor, "bricks", new[] { brick, brick, brick });
		var controller = player.AddComponent<PlayerController>();
		// The controller and the weapon controller share one Animator.
		controller.animator = weapon.animator = animator;
		Set(controller, "joystick", joystick, "uIHealth", Bar(player.transform), "playerHealthParticle", Add<ParticleSystem>("HitParticle", player),
			"playerWalkParticle", Add<ParticleSystem>("WalkParticle", player), "revivePortal", Hidden("RevivePortal", player.transform),
			"weaponHolder", Node("WeaponHolder", player.transform).transform, "rockDepositePoint", Node("RockPoint", player.transform).transform);
		// The axe model is a child of the axe point, so moving the point carries the model with
		// it.
		var axe = Node("AxePoint", player.transform).transform;
		Set(weapon, "axePoint", axe, "swordPoint", Node("SwordPoint", player.transform).transform, "shieldPoint", Node("ShieldPoint", player.transform).transform,
			"axeModel", Node("Axe", axe).transform, "axeHitPos", new Vector3(0, 0, 1), "rockDepositor", depositor,
			"swordUpdateParticle", Add<ParticleSystem>("SwordParticle", player), "shieldUpgradeParticle", Add<ParticleSystem>("ShieldParticle", player));
		// The front trigger sits 1.5 ahead of the player root on z.
		var front = Node("Front", player.transform, new Vector3(0, 0, 1.5f));
		front.layer = 8;
		front.AddComponent<BoxCollider>().isTrigger = true;
		weapon.frontCollider = front.AddComponent<FrontCollider>();
		// The shovel's weapon has an empty tier array.
		Add<Shovel>("Shovel", player).Weapon = new Weapon();

		// The player's town hall and towers, and the enemy's.
		// The enemy's base wakes first, so the last base to wake, the one the player builds, is the player's.
		var enemyTownHall = Root("EnemyTownHall", new Vector3(0, 0, 40));
		// Enemy town hall root at z 40, the far end from the player's side.
		enemyTownHall.AddComponent<NavMeshAgent>();
		enemyTownHall.AddComponent<AuraSpawner>();
		// isEnemy is set only here, leaving the player town hall's BaseController at its default.
		var enemyBase = Set(enemyTownHall.AddComponent<BaseController>(), "isEnemy", true);
		var townHall = Root("PlayerTownHall", new Vector3(0, 0, -10));
		townHall.AddComponent<BaseController>();
		townHall.AddComponent<NavMeshAgent>();
		townHall.AddComponent<Soldier>();
		townHall.AddComponent<TowerDestroyController>();
		var hall = townHall.AddComponent<PlayerTownHall>();
		// MaxHealth 500 matches the single castle template level added below.
		hall.MaxHealth = 500;
		hall.castle = Node("Castle", townHall.transform).transform;
		hall.broken1 = Hidden("Broken1", townHall.transform);
		hall.broken2 = Hidden("Broken2", townHall.transform);
		hall.brokenParts = Node("BrokenParts", townHall.transform).transform;
		hall.uiHealth = Bar(townHall.transform);
		// healthBar is the game object of the same bar that uiHealth points at.
		hall.healthBar = hall.uiHealth.gameObject;
		// Adds one BuildingTemplate with a single 500-health level to a static list.
		DatabaseManager.CastleTemplates.list.Add(new BuildingTemplate { Level = new[] { new BuildingLevel { health = 500 } } });
		var towers = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			// Three player towers at x = -10, 0 and 10, all at z -4.
			var tower = Root("PlayerTower" + i, new Vector3(i * 10 - 10, 0, -4));
			baseManager.PlayerBase.bases.Add(tower.AddComponent<BaseController>());
			Bar(tower.transform);
			// Each tower holds a TowerArcher body with an NPCController, the only units active at
			// start.
			Body("TowerArcher", tower.transform).AddComponent<NPCController>();
			var life = tower.AddComponent<PlayerTower>();
			life.MaxHealth = 200;
			life.opponentBase = enemyBase;
			// The bar made by Bar above is the tower's only UIHealth, so this finds it; passing
			// true also searches inactive children.
			life.healthBar = tower.GetComponentInChildren<UIHealth>(true).gameObject;
			towers.Add(tower.transform);
		}

		// The AI manager with its spawn data and the enemy hero.
		var aiObject = Root("AIManager");
		// The AI root wakes after the towers, so playerBasePos is set before its Awake runs.
		var ai = aiObject.AddComponent<AIManager>();
		ai.attackUI = Add<CanvasGroup>("AttackUI", ui.transform);
		ai.attackTimer = Text("AttackTimer", ai.attackUI);
		ai.playerTownHall = townHall.transform;
		ai.enemyTownHall = enemyTownHall.transform;
		// The enemy hero is a Body at z 35 under the AI object, driven by EnemyHeroController
		// rather than NPCController.
		ai.enemyHero = Body("EnemyHero", aiObject.transform, new Vector3(0, 0, 35)).AddComponent<EnemyHeroController>();
		Set(ai.enemyHero, "uIHealth", Bar(ai.enemyHero));
		// The hero defends at z 30 and attacks towards z 0.
		ai.enemyHeroDefendPoint = Node("HeroDefend", aiObject.transform, new Vector3(0, 0, 30)).transform;
		ai.enemyHeroAttackPoint = Node("HeroAttack", aiObject.transform, new Vector3(0, 0, 0)).transform;
		SoldierSpawnInfo Spawn(string name, GameObject prefab, float z, bool enemy)
		{
			var info = Add<SoldierSpawnInfo>(name, aiObject);
			Set(info, "isEnemy", enemy);
			info.spawnTime = 10;
			// The same template serves as both regular and elite prefab, and every group gets a
			// spawnTime of 10.
			info.prefab = info.elitePrefab = prefab;
			info.spawnPoint = Node(name + "Spawn", info.transform, new Vector3(0, 0, z)).transform;
			// The lines are world positions. The defend line sits 5 from the spawn point towards
			// the other side, and the attack line is at z 0 for enemies or z 30 for the player.
			// Player knights spawn at -8, defend at -3 and attack at 30; the enemy groups spawn at
			// 38, defend at 33 and attack at 0.
			info.defendLine = Node(name + "Defend", info.transform, new Vector3(0, 0, z + (enemy ? -5 : 5))).transform;
			info.attackLine = Node(name + "Attack", info.transform, new Vector3(0, 0, enemy ? 0 : 30)).transform;
			info.list = new List<NPCController>();
			return info;
		}
		// The spawn templates are made with register false, so they live under Prefabs but not in
		// Resources.
		ai.npcSpawnDataList = new[] { Spawn("PlayerKnights", Unit("PlayerKnight", false), -8, false) };
		// Enemy knights and archers share the spawn z of 38.
		ai.enemySpawnDataList = new[] { Spawn("EnemyKnights", Unit("EnemyKnight", false, true), 38, true), Spawn("EnemyArchers", Unit("EnemyArcher", false, true), 38, true) };
		// The three tower transforms become playerBasePos, in tower order.
		Set(ai, "playerBasePos", towers, "freeUnitPopup", Popup<FreeUnitPopupUI>("FreeUnitPopup", ui));

		// The popups and their UI manager.
		var uiManager = ui.AddComponent<UIManager>();
		var shop = Popup<ShopUI>("Shop", ui);
		// The shop gets ten skin buttons, each with a Label child, plus ten bought markers and ten
		// icons, so the three arrays match index for index.
		Set(shop, "buttons", Enumerable.Range(0, 10).Select(i => { var b = Add<Button>("Skin" + i, shop); Text("Label", b); return b; }).ToArray(),
			"buySkins", Enumerable.Range(0, 10).Select(i => Node("Bought" + i, shop.transform)).ToArray(), "icons", Enumerable.Range(0, 10).Select(i => Art()).ToArray(),
			"selected", Art(), "deselected", Art(), "shopButton", Add<Image>("ShopButton", ui).gameObject, "removeAdButton", Add<CanvasGroup>("RemoveAdButton", shop));
		// Switched off after its fields are set, so the shop does not wake with the UI root.
		shop.gameObject.SetActive(false);
		// The base info title and text are children of the UI root, not of the popup.
		Set(uiManager, "shopUI", shop, "baseInfoPopup", Set(Popup<BaseInfoPopup>("BaseInfo", ui), "title", Text("Title", ui), "info", Text("Info", ui)),
			"respawnUI", Hidden("RespawnUI", ui.transform), "respawnTitle", Text("RespawnTitle", ui));
		var reward = Popup<RewardCoinPopup>("RewardCoinPopup", ui);
		Set(reward, "upgradeAd", AdButton(reward), "earned", Text("Earned", reward), "toEarn", Text("ToEarn", reward), "noThanks", Text("NoThanks", reward));
		var rebuild = Popup<RebuildBasePopup>("RebuildBasePopup", ui);
		Set(rebuild, "upgradeAd", AdButton(rebuild), "noThanks", Text("NoThanks", rebuild));
		// The remove-ads popup shows by its active state alone.
		var removeAd = Hidden("RemoveAdPopup", ui.transform);
		removeAd.AddComponent<CanvasGroup>();
		Set(removeAd.AddComponent<RemoveAdPopupUI>(), "bg", Node("Bg", removeAd.transform), "popup", Node("Popup", removeAd.transform));
		// adUpgrade is typed object so one helper can pass an UpgradeAd for the town hall or a
		// GameObject for the watch tower; SetValue throws if the field cannot hold the type given.
		void Upgrades(IPopup popup, BaseType type, object adUpgrade)
		{
			// baseType is set through the IPopup interface, and the other fields by name on the
			// popup's runtime type.
			popup.baseType = type;
			Set(popup, "levelText", Text("Level", popup), "priceText", Text("Price", popup), "levelUpHolder", Add<CanvasGroup>("LevelUp", popup), "adUpgrade", adUpgrade);
		}
		var hallPopup = Popup<TownHallPopupUI>("TownHallPopup", ui);
		Upgrades(hallPopup, BaseType.PlayerTownHall, AdButton(hallPopup));
		var towerPopup = Popup<WatchTowerPopupUI>("WatchTowerPopup", ui);
		Upgrades(towerPopup, BaseType.WatchTower, AdButton(towerPopup).gameObject);
		var skins = Popup<SkinSelectPopup>("SkinSelectPopup", ui);
		AdButton(skins);
		// Three skin buttons, plus a link to the shop popup built above.
		Set(skins, "buttons", Enumerable.Range(0, 3).Select(i => Add<Button>("Skin" + i, skins)).ToArray(), "selected", Art(), "deselected", Art(), "shop", shop);
		var mount = Popup<MountDinoUI>("MountPopup", ui);
		// The dino timer image sits on a hidden child, and the popup gets a one-sprite array.
		Set(mount, "upgradeAd", AdButton(mount), "dinoTimer", Hidden("DinoTimer", mount.transform).AddComponent<Image>(), "dinoIcon", Add<Image>("DinoIcon", mount), "dinoSprite", new[] { Art() });
		var market = Popup<MarketPopupUI>("MarketPopup", ui);
		market.rockAdText = Text("RockAd", market);
		market.coinAdText = Text("CoinAd", market);
		market.multiplierText = Text("Multiplier", market);
		market.rockFullText = Text("RockFull", market);
		market.coinFullText = Text("CoinFull", market);
		market.adBuyButton = Add<Button>("AdBuy", market);
		market.fullBuyButton = Add<Button>("FullBuy", market);
		// bg and playerTransform go through Set; the other fields are plain assignments.
		Set(market, "bg", Add<Image>("Bg", market), "playerTransform", player.transform);

		// The stage-end chest, with its marker on the canvas.
		var chest = Root("WinChest", new Vector3(0, 0, -14));
		// The chest root sits at z -14, behind the player town hall at -10; its marker is a hidden
		// child of the UI root.
		var marker = Hidden("ChestMarker", ui.transform).AddComponent<ReturnHomeMarker>();
		// The cast only holds if adding an Image turns the node's Transform into a RectTransform,
		// as Unity does for UI graphics.
		marker.homeIcon = (RectTransform)Add<Image>("HomeIcon", marker).transform;
		marker.arrow = (RectTransform)Add<Image>("Arrow", marker).transform;
		marker.target = chest.transform;
		// Both chest particles are on hidden children, so they stay off when the chest wakes.
		Set(chest.AddComponent<WinChest>(), "animator", chest.AddComponent<Animator>(), "chestOpenParticle", Hidden("ChestOpen", chest.transform).AddComponent<ParticleSystem>(),
			"chestSparkleParticle", Hidden("ChestSparkle", chest.transform).AddComponent<ParticleSystem>(), "chestMarker", marker);

		// The seventeen roots wake in the order they were made: UI, GameService, Managers, the six
		// rock roots, the player, the enemy town hall, the player town hall, the three towers,
		// AIManager and the chest. A script's Awake therefore sees only the singletons of roots
		// already woken.
		foreach (var go in roots) go.SetActive(true);
	}

	/// <summary>
	/// Each body carries a NavMeshAgent, NavmeshMovement, ALife, NPCMovement and an Animator;
	/// callers add the controller afterwards.
	/// </summary>
	static GameObject Body(string name, Transform parent, Vector3 position = default)
	{
		var go = Node(name, parent, position);
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<NavmeshMovement>();
		go.AddComponent<ALife>();
		go.AddComponent<NPCMovement>();
		go.AddComponent<Animator>();
		return go;
	}

	static RockController Rock(Transform parent, Vector3 position)
	{
		var root = Node("Rock", parent, position);
		var pieces = Node("Pieces", root.transform);
		for (int i = 0; i < 3; i++)
		{
			// Pieces take world positions one apart around the rock on x, so the field rock at
			// (-8,0,8) gets pieces at x -9, -8 and -7; the field rocks sit at x = i*3 - 8 for i
			// from 0 to 5, all at z 8.
			var piece = Node("Piece" + i, pieces.transform, position + new Vector3(i - 1, 0, 0));
			piece.AddComponent<MeshFilter>();
			// Each piece has an empty MeshFilter and a disabled MeshCollider.
			piece.AddComponent<MeshCollider>().enabled = false;
		}
		var rock = root.AddComponent<RockController>();
		Set(rock, "ps", Add<ParticleSystem>("Dust", root));
		// The root's box collider is a trigger.
		root.AddComponent<BoxCollider>().isTrigger = true;
		return rock;
	}

	static T Popup<T>(string name, GameObject ui) where T : Component
	{
		var go = Node(name, ui.transform);
		// Alpha 0 keeps the popup invisible while its object stays active and wakes with the UI
		// root, unlike the remove-ads popup, which starts inactive.
		go.AddComponent<CanvasGroup>().alpha = 0;
		return go.AddComponent<T>();
	}

	static UpgradeAd AdButton(Component popup)
	{
		var button = Add<UpgradeAd>("UpgradeAd", popup);
		button.gameObject.AddComponent<Button>();
		button.descText = Text("Desc", button);
		// The button swaps between two sprites on its own Image, with defaultButtton and adButton
		// as the two choices.
		return Set(button, "switchButton", button.gameObject.AddComponent<Image>(), "defaultButtton", Art(), "adButton", Art());
	}
}

/*
 * Tests for the story-mode battle loop, unit spawners, stage-end chest rewards and level data,
 * each built from bare GameObjects wired up through reflection. Each test builds its own scene,
 * drives time through Engine.Step, Run and RunFor, and asserts on public state, private fields and
 * the captured error log. Static settings that tests change are reset in Dispose so later tests
 * start from the same defaults. NoExceptions relies on the constructor's redirect of
 * Console.Error, so any exception logged during a test fails the test that calls it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WavesStageEndTests : EngineTest
{
	/// <summary>
	/// Receives everything written to Console.Error for this test, so NoExceptions can search it
	/// for logged exceptions.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The real error stream, kept so Dispose can put it back.
	/// </summary>
	readonly TextWriter stderr = System.Console.Error;
	/// <summary>
	/// Parent for the registered unit prefabs; kept inactive so units under it stay inert until
	/// they are instantiated somewhere else.
	/// </summary>
	readonly GameObject prefabs = new GameObject("prefabs");
	AIManager ai;
	FreeUnitPopupUI popup;
	InGameUIManager ui;
	SoldierSpawnInfo[] enemyData;
	SoldierSpawnInfo npcData;
	List<Transform> bases;
	GameObject timer;

	public WavesStageEndTests()
	{
		// Redirected before any component is created, so errors from the very first Awake are
		// captured too.
		System.Console.SetError(log);
		prefabs.SetActive(false);
		var gm = new GameObject("gm").AddComponent<GameManager>();
		gm.NPCLifeMultipliers[""] = new NPCLifeMultiplier();
	}

	public override void Dispose()
	{
		System.Console.SetError(stderr);
		// These are statics that Chest and other tests overwrite, so they are reset here to keep
		// one test from leaking into the next.
		DevelopSection.Instance.CurrentStageIndex = 1;
		PlayerBase.CoinReward = 0;
		StatsManager.BaseCoinMultiplier = 1;
		GameManager.IsNewVenuGame = false;
		base.Dispose();
	}

	void NoExceptions() => Assert.DoesNotContain("Exception:", log.ToString());

	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	/// <summary>
	/// GetField returns null for an unknown name, so a misspelt field fails here with a
	/// NullReferenceException rather than passing silently.
	/// </summary>
	static void Set(object o, string field, object value) => o.GetType().GetField(field, Any).SetValue(o, value);
	static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);
	/// <summary>
	/// Reads the manager's private NPC list on every access, so each assertion sees the current
	/// contents.
	/// </summary>
	List<NPCController> AllNPC => Get<List<NPCController>>(ai, "allNPC");

	static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static GameObject Body(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<NavmeshMovement>();
		go.AddComponent<ALife>();
		go.AddComponent<NPCMovement>();
		return go;
	}

	/// <summary>
	/// Registers the unit under its own name so lookups by name, such as the free Knight and
	/// Spearman, can find it.
	/// </summary>
	GameObject Unit(string name)
	{
		var go = Body(name);
		go.transform.SetParent(prefabs.transform);
		go.AddComponent<NPCController>();
		Resources.Register(name, go);
		return go;
	}

	SoldierSpawnInfo Data(string name)
	{
		var info = Make<SoldierSpawnInfo>(name);
		info.prefab = Unit(name + "Unit");
		info.spawnPoint = info.transform;
		info.defendLine = new GameObject(name + "Defend").transform;
		info.attackLine = new GameObject(name + "Attack").transform;
		info.list = new List<NPCController>();
		return info;
	}

	/// <summary>
	/// Defaults give five enemy spawn lists and five player base markers; some tests shrink these
	/// to keep counts small.
	/// </summary>
	void Scene(int stage, bool freeUnits, int enemyLists = 5, int baseCount = 5)
	{
		var save = Make<GameSaveManager>("save");
		save.GetData().gameState = GameType.StoryMode;
		save.GetData().stage = stage;
		Make<FreeUnitManager>("free").shouldSpawn = freeUnits;
		ui = Make<InGameUIManager>("ui");
		ui.hintGroup = ui.gameObject.AddComponent<CanvasGroup>();
		ui.hintGroup.alpha = 0;
		// Private UI references are injected by reflection because the manager has no public
		// setters for them.
		Set(ui, "tutorialText", Make<TextMeshPro>("hint"));
		Set(ui, "enemyTimer", timer = new GameObject("timer"));
		Set(Make<IndicatorManager>("indicators"), "indicatorPrefab", Make<SpriteRenderer>("indicator"));
		Make<EnemyManager>("enemies");
		Make<PlayerBaseManager>("playerBases");
		Make<ALife>("Hospital");
		foreach (var n in new[] { "Knight", "Spearman", "Archer", "Horseman" }) Unit(n);
		popup = Make<CanvasGroup>("popup").gameObject.AddComponent<FreeUnitPopupUI>();
		popup.GetComponent<CanvasGroup>().alpha = 0;

		// The AI object stays inactive while its fields are assigned, so its Awake and OnEnable
		// only run at the SetActive(true) at the end, once every reference is in place.
		var go = new GameObject("ai");
		go.SetActive(false);
		ai = go.AddComponent<AIManager>();
		ai.attackUI = go.AddComponent<CanvasGroup>();
		ai.attackUI.alpha = 0;
		ai.attackTimer = Make<TextMeshPro>("attackTimer");
		ai.enemyTownHall = Make<NavMeshAgent>("enemyTownHall").transform;
		var playerTownHall = Make<NavMeshAgent>("playerTownHall");
		playerTownHall.gameObject.AddComponent<Soldier>();
		ai.playerTownHall = playerTownHall.transform;
		ai.enemyHero = Body("hero").AddComponent<EnemyHeroController>();
		ai.enemyHeroDefendPoint = new GameObject("heroDefend").transform;
		ai.enemyHeroAttackPoint = new GameObject("heroAttack").transform;
		// The first marker, bases[0], is the defend target that the free-unit tests expect spawned
		// units to take.
		bases = Enumerable.Range(0, baseCount).Select(i => new GameObject("base" + i).transform).ToList();
		Set(ai, "playerBasePos", bases);
		npcData = Data("npc");
		ai.npcSpawnDataList = new[] { npcData };
		enemyData = Enumerable.Range(0, enemyLists).Select(i => Data("enemy" + i)).ToArray();
		ai.enemySpawnDataList = enemyData;
		Set(ai, "freeUnitPopup", popup);
		go.SetActive(true);
	}

	NPCController PlayerUnit()
	{
		// Instantiating under the active spawn point gives an active clone, unlike the inactive
		// prefab; adding it to npcData.list is what lets the AI move it between its lines.
		var unit = Object.Instantiate(npcData.prefab, npcData.spawnPoint).GetComponent<NPCController>();
		unit.path = npcData.defendLine;
		npcData.list.Add(unit);
		return unit;
	}

	[Fact]
	public void StoryStageThreeOffersFreeUnitsThatSpawnAfterFiveSeconds()
	{
		Scene(3, true);
		// A single step is enough for the popup to be shown.
		Engine.Step();
		Assert.Equal(1f, popup.GetComponent<CanvasGroup>().alpha);
		// At 4.8 seconds nothing has spawned yet, and by 5.2 seconds both free units exist, so the
		// spawn falls between the two checks.
		Engine.RunFor(4.8f);
		Assert.Empty(AllNPC);
		Engine.RunFor(0.4f);
		Assert.Equal(new[] { "Knight(Clone)", "Spearman(Clone)" }, AllNPC.Select(u => u.name));
		Assert.All(AllNPC, u => Assert.True(u.state == NPCState.Defend && u.path == bases[0]));
		Assert.False(FreeUnitManager.Instance.shouldSpawn);
		Assert.Equal(1f, ui.hintGroup.alpha);
		NoExceptions();
	}

	[Fact]
	public void FirstWaveSpawnsHalvingCountsAndHoldsEnemiesUntilAttack()
	{
		Scene(1, false);
		var player = PlayerUnit();
		// The expected counts mean 5, 2, 1, 0 and 0 units per list are out of rest, each list
		// getting about half of the one before it under integer division.
		Engine.Run(7);
		Assert.DoesNotContain("SetDestination", log.ToString());
		Assert.Equal(new[] { 5, 5, 5, 5, 5 }, enemyData.Select(d => d.list.Count));
		Assert.Equal(new[] { 0, 3, 4, 5, 5 }, enemyData.Select(d => d.list.Count(u => u.state == NPCState.Rest)));
		Assert.All(enemyData[0].list, u => Assert.True(u.state == NPCState.Defend && u.path == npcData.defendLine));
		var firstWave = enemyData.SelectMany(d => d.list).ToList();
		ai.StartAttack();
		Engine.Run(7);
		// Destroyed Unity objects compare equal to null, so this checks that every first-wave unit
		// reached the attack state and was then destroyed.
		Assert.All(firstWave, u => Assert.True(u.lastState == NPCState.Attacking && u == null));
		Assert.All(enemyData, d => Assert.Empty(d.list));
		Engine.RunFor(17f);
		Assert.Same(npcData.defendLine, player.path);
		Engine.RunFor(1f);
		Assert.Same(npcData.attackLine, player.path);
		NoExceptions();
	}

	[Fact]
	public void StartAttackInCountsDownRoundedUp()
	{
		Scene(1, false);
		// 2.5 seconds shows as "3", and one second later 1.5 shows as "2", so the display rounds
		// up.
		ai.StartAttackIn(2.5f);
		Engine.Step();
		Assert.Equal(1f, ai.attackUI.alpha);
		Assert.Equal("3", ai.attackTimer.text);
		Engine.RunFor(1f);
		Assert.Equal("2", ai.attackTimer.text);
	}

	[Fact]
	public void TowerFallsSpeedUpTheTownHallsOnceAtTheLastTower()
	{
		Scene(1, false, 1, 2);
		// Two null entries give the player base list the length the tower-fall handling expects.
		PlayerBaseManager.Instance.PlayerBase.bases.AddRange(new BaseController[2]);
		var enemyHall = ai.enemyTownHall.GetComponent<NavMeshAgent>();
		var playerHall = ai.playerTownHall.GetComponent<NavMeshAgent>();
		Engine.Step();
		// Speeds go to 3.5 after the first pair of fall events and to 7 on every later pair.
		for (int i = 0; i < 3; i++)
		{
			EventsController.RaiseEnemyTownHallFallEvent();
			EventsController.RaisePlayerTowerFallEvent();
			Assert.Equal(i == 0 ? 3.5f : 7f, enemyHall.speed);
			Assert.Equal(i == 0 ? 3.5f : 7f, playerHall.speed);
		}
		Assert.True(playerHall.hasPath);
		Assert.False(timer.activeSelf);
	}

	[Fact]
	public void DeadSoldiersAreSweptAndReachingHomeSendsTheRestToDefend()
	{
		Scene(6, true);
		Engine.RunFor(5.5f);
		var units = AllNPC.ToList();
		// Puts one unit into an attacking state with no path, so reaching home has a unit to send
		// back to defend.
		units[0].state = NPCState.Attacking;
		units[0].path = null;
		EventsController.RaiseReachHomeEvent();
		// Only units[0] remains in the list after the reach-home event.
		Assert.Equal(new[] { units[0] }, AllNPC);
		Assert.Equal(NPCState.Defend, units[0].state);
		Assert.Same(bases[0], units[0].path);
		// Killing the unit takes it out of the list at once, while destroying the objects waits
		// for the next step.
		units[0].life.Damage(1000, false);
		Assert.Empty(AllNPC);
		Engine.Step();
		Assert.True(units[0] == null && units[1] == null);
		NoExceptions();
	}

	[Fact]
	public void FallenPlayerTownHallStopsTheLoopAndSendsTheHeroToDefend()
	{
		Scene(1, false, 1, 1);
		var hall = Make<ALife>("townHall");
		hall.gameObject.AddComponent<TowerDestroyController>();
		var player = PlayerUnit();
		Engine.Step();
		hall.Damage(1000, false);
		Engine.Step();
		Assert.Equal("60", ai.attackTimer.text);
		ai.StartAttack();
		Engine.Run(3);
		Assert.Equal(NPCState.Defend, ai.enemyHero.state);
		Assert.Same(ai.enemyHeroDefendPoint, ai.enemyHero.path);
		Engine.RunFor(20f);
		Assert.Same(npcData.defendLine, player.path);
		NoExceptions();
	}

	[Fact]
	public void SetEnemyBasePlacesTheMarkersFromTheBackend()
	{
		Scene(1, false, 1, 2);
		// Every marker starts at height 4, so the expected positions show that x and z come from
		// the backend data and y is kept.
		foreach (var b in bases) b.position = Vector3.up * 4;
		var data = Make<JALVEDORBackendApi>("api").PlacedBuildingData.bases;
		data.Add(new PlacedBase { posX = 1, posZ = 2 });
		data.Add(new PlacedBase { posX = 3, posZ = 4 });
		ai.SetEnemyBase();
		// Sorted by x because the test does not fix which marker receives which entry.
		Assert.Equal(new[] { new Vector3(1, 4, 2), new Vector3(3, 4, 4) }, bases.Select(b => b.position).OrderBy(p => p.x));
	}

	SoldierSpawnInfo Spawner(int slots, bool isEnemy, NPCType type = NPCType.Swordsman, BaseType baseType = BaseType.BarrackSwordsman)
	{
		Make<ReferenceManager>("refs");
		// Gives the research table a 0.2 entry under key 467; EnemySpawnTimeShrinksByResearch
		// expects this to take an enemy spawner's time of 10 down to 8.
		Make<RewardHandler>("research").researches[467] = 0.2f;
		var go = new GameObject("spawner");
		// Inactive while fields are set, for the same reason as the AI object in Scene.
		go.SetActive(false);
		var info = go.AddComponent<SoldierSpawnInfo>();
		Set(info, "isEnemy", isEnemy);
		info.npcType = type;
		info.baseType = baseType;
		info.spawnTime = 10;
		info.list = Enumerable.Range(0, slots).Select(i => Slot()).ToList();
		go.SetActive(true);
		return info;
	}

	NPCController Slot()
	{
		var go = Body("slot");
		go.GetComponent<NPCMovement>().groupAttack = new GameObject("attack").transform;
		go.AddComponent<NPCWeaponController>().frontCollider = Make<FrontCollider>("front");
		var bar = new GameObject("bar");
		bar.transform.SetParent(go.transform);
		var health = bar.AddComponent<UIHealth>();
		Set(health, "mask", Make<SpriteRenderer>("mask"));
		Set(health, "fill", Make<SpriteRenderer>("fill"));
		Set(health, "healthText", Make<TextMeshPro>("text"));
		var npc = go.AddComponent<NPCController>();
		// A starting life of 50 is what the boss bar later shows as "50 / 50".
		Set(npc, "initLife", 50);
		// Both the bar and the slot start inactive, so a slot that is active afterwards is one
		// that SpawnNPC handed out.
		bar.SetActive(false);
		go.SetActive(false);
		return npc;
	}

	[Fact]
	public void SlotsComeOffTheStackAndTheLastGetsTheBossBar()
	{
		var info = Spawner(4, true);
		UIHealth boss = null;
		System.Action<UIHealth> listen = h => boss = h;
		EventManager<UIHealth>.Listen(EventName.ActivateBossHealthBarEvent, listen);
		var order = new List<int>();
		// Five calls on four slots, recording each slot index the first time it becomes active, to
		// capture the order slots are handed out.
		for (int i = 0; i < 5; i++)
		{
			info.SpawnNPC(0, 4);
			order.AddRange(Enumerable.Range(0, 4).Where(k => info.list[k].gameObject.activeSelf && !order.Contains(k)));
		}
		EventManager<UIHealth>.Unsubscribe(EventName.ActivateBossHealthBarEvent, listen);
		// Slots are taken in the order 0, 2, 1, 3.
		Assert.Equal(new[] { 0, 2, 1, 3 }, order);
		Assert.All(info.list, n => Assert.Equal(NPCState.Ready, n.state));
		// Only the last slot handed out gets the boss health bar, which is still hidden straight
		// after spawning and shown by the later Run(2).
		Assert.Same(info.list[3].uiHealth, boss);
		Assert.False(boss.gameObject.activeSelf);
		Engine.Run(2);
		Assert.True(boss.gameObject.activeSelf);
		Assert.Equal("50 / 50", Get<TMP_Text>(boss, "healthText").text);
		// A message event must leave slot 2 in the Ready state.
		EventsController.RaiseSendMsgEvent("Need 3500 bark!", 2);
		Assert.Equal(NPCState.Ready, info.list[2].state);
		NoExceptions();
	}

	[Fact]
	public void OneSlotSpawnsAndOneLineIsEnough()
	{
		var info = Spawner(1, false);
		info.SpawnNPC(0, 1);
		Assert.True(info.list[0].gameObject.activeSelf);
		var lined = Spawner(2, false);
		lined.attackLine = new GameObject("line").transform;
		// With two slots, the attack line is moved to slot 1's group attack position.
		lined.list[1].movement.groupAttack.position = Vector3.right;
		lined.SpawnNPC(0, 2);
		Assert.Equal(Vector3.right, lined.attackLine.position);
	}

	[Theory]
	[InlineData(false, NPCType.Archer, BaseType.BarrackArcher, true)]
	[InlineData(true, NPCType.Archer, BaseType.BarrackArcher, false)]
	[InlineData(true, NPCType.Swordsman, BaseType.HERO, false)]
	[InlineData(true, NPCType.Swordsman, BaseType.BarrackSwordsman, true)]
	public void ElitesByRatioButNeverEnemyArchersOrHeroes(bool isEnemy, NPCType type, BaseType baseType, bool elite)
	{
		var info = Spawner(2, isEnemy, type, baseType);
		// The enemy count is static, so it is restored in finally even if spawning throws.
		GameManager.EnemyNPCCount = 1;
		try { info.SpawnNPC(0, 20); }
		finally { GameManager.EnemyNPCCount = 10; }
		Assert.Equal(elite, info.list[0].weaponController.isElite);
		// Elites are level 2 and all others level 0.
		Assert.Equal(elite ? 2 : 0, info.list[0].life.level);
	}

	[Fact]
	public void PriestsRollAgainAndReturnedSlotsFreeAnElite()
	{
		var info = Spawner(4, false, NPCType.Priest);
		info.SpawnNPC(0, 4);
		Assert.True(info.list[0].weaponController.isElite);
		// A priest elite gets a level from 3 to 11 inclusive.
		Assert.InRange(info.list[0].life.level, 3, 11);
		info.SpawnNPC(0, 4);
		Assert.False(info.list[2].weaponController.isElite);
		// Returning slot 2 lets the next spawn make it an elite.
		info.ReturnIndex(2);
		info.SpawnNPC(0, 4);
		Assert.True(info.list[2].weaponController.isElite);
	}

	[Theory]
	[InlineData(true, 8f)]
	[InlineData(false, 10f)]
	public void EnemySpawnTimeShrinksByResearch(bool isEnemy, float expected)
	{
		var info = Spawner(1, isEnemy);
		Engine.Step();
		Assert.Equal(expected, info.spawnTime, 3);
	}

	[Theory]
	[InlineData(4, false)]
	[InlineData(3, true)]
	public void NoFreeUnitOfferEndsTheLoopWhileUnitsArePending(int stage, bool rewardPopup)
	{
		Scene(stage, true);
		popup.enableRewardUnitPopup = rewardPopup;
		// After 6 seconds, past the five-second free-unit spawn, there is still no popup, no NPC
		// and no enemy.
		Engine.RunFor(6f);
		Assert.Equal(0f, popup.GetComponent<CanvasGroup>().alpha);
		Assert.Empty(AllNPC);
		Assert.All(enemyData, d => Assert.Empty(d.list));
	}

	WinChest Chest(int stage, bool newGame)
	{
		// The new-game flag picks which event bus is tested; Dispose resets it along with the
		// other statics set here.
		GameManager.IsNewVenuGame = newGame;
		DevelopSection.Instance.CurrentStageIndex = stage;
		PlayerBase.CoinReward = 100;
		StatsManager.BaseCoinMultiplier = 2;
		Make<TutorialManager>("tutorial").StageEndReward = 300;
		Make<Socket>("socket");
		var go = new GameObject("chest");
		go.SetActive(false);
		var chest = go.AddComponent<WinChest>();
		// Dependencies are set by reflection while the chest is inactive, so its OnEnable sees
		// them all.
		Set(chest, "animator", go.AddComponent<Animator>());
		Set(chest, "chestOpenParticle", Make<ParticleSystem>("open"));
		Set(chest, "chestSparkleParticle", Make<ParticleSystem>("sparkle"));
		var marker = Make<ReturnHomeMarker>("marker");
		marker.enabled = false;
		Set(chest, "chestMarker", marker);
		go.SetActive(true);
		return chest;
	}

	[Fact]
	public void ChestOpensOncePerEnableAndPaysTheStage()
	{
		var chest = Chest(2, true);
		var animator = chest.GetComponent<Animator>();
		animator.SetInteger("Type", 3);
		GameEvents.BaseUpgrade();
		Assert.Equal(0, animator.GetInteger("Type"));
		var open = Get<ParticleSystem>(chest, "chestOpenParticle");
		var sparkle = Get<ParticleSystem>(chest, "chestSparkleParticle");
		Assert.True(open.gameObject.activeSelf && open.isPlaying && sparkle.gameObject.activeSelf);
		// The first upgrade event pays a total of 650 coins and records stage 2 as the highest
		// stage.
		Assert.Equal(650, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(2, Socket.Instance.MaxStageLevel);
		GameEvents.BaseAttack();
		EventsController.RaiseReachHomeEvent();
		// A second event while still enabled pays nothing, so the chest opens once per enable.
		Assert.Equal(650, PlayerPrefs.GetInt("Coin"));
		Assert.True(chest.IsInvoking("OpenShop"));
		// OpenShop is still pending at the reach-home check and done 1.1 seconds later.
		Engine.RunFor(1.1f);
		Assert.False(chest.IsInvoking("OpenShop"));
		EventsController.RaiseEnemyTownHallFallEvent();
		Assert.False(open.gameObject.activeSelf || sparkle.gameObject.activeSelf);
		// Turning the chest off and on again lets it pay once more, taking the total from 650 to
		// 1150.
		chest.enabled = false;
		chest.enabled = true;
		GameEvents.BaseDefence();
		Assert.Equal(1150, PlayerPrefs.GetInt("Coin"));
		NoExceptions();
	}

	[Theory]
	[InlineData(true, 1, 350)]
	[InlineData(false, 3, 650)]
	public void StageRewardSkipsStageOneOnEitherBus(bool newGame, int stage, int coins)
	{
		Chest(stage, newGame);
		// The 300-coin gap between the two rows equals the StageEndReward set in Chest.
		if (newGame) GameEvents.BaseDefence(); else GameEvents4Venus.BaseAttack();
		Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(stage, PlayerPrefs.GetInt("MaxStageLevel"));
	}

	[Fact]
	public void LevelDataTotalsTroopsAndDataManagerIsSet()
	{
		var data = new LevelEnemyData { swordmenCount = 1, archerCount = 2, horsemenCount = 3, spearmenCount = 4, spearHorsemenCount = 5, griffinRiderCount = 6, giantCount = 7, pyromancerCount = 8, ballistaCount = 9, towerHealth = 1000 };
		// The nine troop counts 1 to 9 add up to 45; towerHealth is not part of the total.
		Assert.Equal(45, data.GetTotal());
		var manager = Make<DataManager>("data");
		manager.towerHealthRange = new Vector2Int(3, 4);
		Assert.Same(manager, DataManager.Instance);
		// Fifty draws yield exactly the values 3 and 4, so both ends of the range are reachable.
		var healths = Enumerable.Range(0, 50).Select(i => manager.EnemyTowerHealth()).Distinct().OrderBy(h => h);
		Assert.Equal(new[] { 3, 4 }, healths);
	}
}

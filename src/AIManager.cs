/*
 * Drives the AI side of a match: it spawns the enemy army in waves, steers both armies between
 * defend and attack lines, and reacts to tower, town hall and revive events. Awake shuffles the
 * base transforms, Start creates the unit lists and launches the Tick coroutine, and events
 * arriving in between only flip flags or move units. Each pass of Tick runs every base spawner in
 * turn, clears the previous wave, spawns (first pass only), then waits for the attack to begin or
 * runs a timed push before setting the enemies to attack. Many members index parallel arrays by
 * the same position, so the inspector lists must line up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Random = System.Random;

/// <summary>
/// Runs this component's Unity callbacks after those of scripts with a lower execution order, such
/// as the default of zero.
/// </summary>
[DefaultExecutionOrder(100)]
public class AIManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static AIManager Instance;

    [Header("Attack")] 
    public CanvasGroup attackUI;
    public TMP_Text attackTimer;

    [Space] public Transform enemyTownHall;
    public Transform playerTownHall;

    [Space]
    public Transform enemyBase;

    [Header("Enemy Hero")] 
    public EnemyHeroController enemyHero;
    public Transform enemyHeroDefendPoint;
    public Transform enemyHeroAttackPoint;

    /// <summary>
    /// Ends the wave loop in Tick when true; the story-mode branches set it false.
    /// </summary>
    [Space] private bool exitTick;
    /// <summary>
    /// Progress of the current timed wave, 0 at its start and 1 once WaveTimerDuration has passed;
    /// reset at the top of each pass.
    /// </summary>
    [Range(0f, 1f)] private float _normalizedT;

    [SerializeField] private List<Transform> playerBasePos;

    [Header("Ai Npc Spawn Data")]
    public SoldierSpawnInfo[] npcSpawnDataList;
    
    [Header("Ai Enemy Spawn Data")]
    public SoldierSpawnInfo[] enemySpawnDataList;
    

    [SerializeField] private FreeUnitPopupUI freeUnitPopup;

    /// <summary>
    /// Set by StartAttack or StartAttackIn; the first wave holds its defend steering until this
    /// becomes true.
    /// </summary>
    private bool startAttacking;
    private Tween attackTimerTween;
    /// <summary>
    /// Counted up by each enemy tower fall and compared to the number of enemy bases.
    /// </summary>
    private int fallenEnemyTowers;
    private List<NPCController> allNPC;
    private List<NPCController> allEnemy;
    /// <summary>
    /// True once the player's town hall falls and false again after a revive; Tick stops the wave
    /// loop when it is set.
    /// </summary>
    private bool playerAttackEnemyTownhall;

    /// <summary>
    /// A shuffled copy of playerBasePos: the list order differs but the Transform objects are the
    /// same, so moving one moves the other.
    /// </summary>
    private List<Transform> enemyBasePos;

    private bool waveTimerStarted;
    private Coroutine nextAttackTimer;
    /// <summary>
    /// Spawn time per barrack type, built from the constants below; it has the same nine keys as
    /// BaseToNPC.
    /// </summary>
    public static readonly Dictionary<BaseType, float> SpawnTimes = new() {
        { BaseType.BarrackSwordsman, SpawnTimeSwordsman },
        { BaseType.BarrackSpearman, SpawnTimeSpearman },
        { BaseType.BarrackArcher, SpawnTimeArcher },
        { BaseType.BarrackStables, SpawnTimeHorseman },
        { BaseType.BarrackSpearHorseman, SpawnTimeSpearHorseman },
        { BaseType.BarrackGriffinRider, SpawnTimeGriffinRider },
        { BaseType.BarrackGiant, SpawnTimeGiant },
        { BaseType.BarrackPyromancer, SpawnTimePyromancer },
        { BaseType.BarrackBalista, SpawnTimeBalista },
    };

    /// <summary>
    /// Maps each barrack type to the unit type it produces.
    /// </summary>
    public static readonly Dictionary<BaseType, NPCType> BaseToNPC = new() {
        { BaseType.BarrackSwordsman, NPCType.Swordsman },
        { BaseType.BarrackSpearman, NPCType.Spearman },
        { BaseType.BarrackArcher, NPCType.Archer },
        { BaseType.BarrackStables, NPCType.Horseman },
        { BaseType.BarrackSpearHorseman, NPCType.SpearHorseman },
        { BaseType.BarrackGriffinRider, NPCType.GriffinRider },
        { BaseType.BarrackGiant, NPCType.Giant },
        { BaseType.BarrackPyromancer, NPCType.Pyromancer },
        { BaseType.BarrackBalista, NPCType.Balista },
    };

    public const float SpawnTimeSwordsman = 3f;
    public const float SpawnTimeSpearman = 4f;
    public const float SpawnTimeArcher = 5f;
    public const float SpawnTimeHorseman = 8f;
    public const float SpawnTimeSpearHorseman = 7f;
    public const float SpawnTimeGriffinRider = 8f;
    public const float SpawnTimeGiant = 6.5f;
    public const float SpawnTimePyromancer = 6f;
    public const float SpawnTimeBalista = 9f;
    /// <summary>
    /// Length of a timed wave; Tick runs each later wave for this plus 5, so 40 in total.
    /// </summary>
    private const float WaveTimerDuration = 35f;
    
    private bool isFirstWave;
    private AISpawner aiSpawner;

    /// <summary>
    /// Shuffling here gives enemyBasePos a value before Start and Tick read it.
    /// </summary>
    private void Awake() {
        Instance = this;
        ShuffleAllBase();
    }

    /// <summary>
    /// Moves each enemy base to the saved building position while keeping its current height. It
    /// needs at least as many entries in enemyBasePos as saved bases, because it indexes one by the
    /// other.
    /// </summary>
    public void SetEnemyBase() {
        var bases = JALVEDORBackendApi.Instance.PlacedBuildingData.bases;
        for (var i = 0; i < bases.Count; i++) {
            var baseData = bases[i];
            enemyBasePos[i].position = new(baseData.posX, enemyBasePos[i].position.y, baseData.posZ);
        }
    }

    /// <summary>
    /// OrderBy with a random key per element gives a new random order each call; the list has the
    /// same count and the same transforms.
    /// </summary>
    private void ShuffleAllBase() {
        var rnd = new Random();
        enemyBasePos = playerBasePos.OrderBy(x => rnd.Next()).ToList<Transform>();
    }

    /// <summary>
    /// The unit lists are created before Tick starts, because SpawnNPC and the event handlers add
    /// to and scan them.
    /// </summary>
    private void Start() {
        allNPC = new();
        allEnemy = new();
        StartCoroutine(Tick());
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so a disabled manager stops reacting to
    /// these events.
    /// </summary>
    private void OnEnable() {
        Soldier.OnSoldierDead += RemoveDeadNPC;

        EventsController.OnPlayerTowerFallEvent += OnPlayerTowerFall;
        EventsController.OnPlayerReviveEvent += PlayerRevive;

        EventsController.OnEnemyTowerFallEvent += OnEnemyTowerFall;

        TowerDestroyController.PlayerTownhallDestroyEvent += PlayerTownhallFall;
        EventsController.OnReachHomeEvent += OnHomeReach;
    }


    private void OnDisable() {
        Soldier.OnSoldierDead -= RemoveDeadNPC;

        EventsController.OnPlayerTowerFallEvent -= OnPlayerTowerFall;
        EventsController.OnPlayerReviveEvent -= PlayerRevive;

        EventsController.OnEnemyTowerFallEvent -= OnEnemyTowerFall;

        TowerDestroyController.PlayerTownhallDestroyEvent -= PlayerTownhallFall;
        EventsController.OnReachHomeEvent -= OnHomeReach;
    }

    /// <summary>
    /// Lets the wave loop continue after a revive by clearing the flag set when the town hall fell.
    /// </summary>
    private void PlayerRevive() {
        playerAttackEnemyTownhall = false;
    }

    /// <summary>
    /// Shows a 60 second countdown and sends every player unit that can fight to attack the
    /// player's town hall, overriding any attack in progress.
    /// </summary>
    private void PlayerTownhallFall() {
        playerAttackEnemyTownhall = true;
        AttackTimerEnable(60);
        MoveNPC(playerTownHall, allNPC, NPCState.Attacking, true);
    }

    /// <summary>
    /// Makes the given unit attack the enemy town hall and doubles its navigation speed and turn
    /// rate.
    /// </summary>
    private void PlayerAttackTownhall(Transform player) {
        player.GetComponent<Soldier>().StartAttackTownhall(enemyTownHall.transform);
        player.GetComponent<NavMeshAgent>().speed *= 2;
        player.GetComponent<NavMeshAgent>().angularSpeed *= 2;
    }

    /// <summary>
    /// Doubles the navigation speed and turn rate of the agent on the given transform.
    /// </summary>
    private void EnemyAttackTownhall(Transform enemy) {
        enemy.GetComponent<NavMeshAgent>().speed *= 2;
        enemy.GetComponent<NavMeshAgent>().angularSpeed *= 2;
    }

    /// <summary>
    /// Once the count of fallen enemy towers equals the number of enemy bases, the enemy town hall
    /// agent is sped up and the enemy timer is hidden.
    /// </summary>
    private void OnEnemyTowerFall() {
        fallenEnemyTowers++;

        if (fallenEnemyTowers == enemyBasePos.Count) {
            EnemyAttackTownhall(enemyTownHall);
            InGameUIManager.Instance.EnemyTimerEnable(false);
        }
    }

    /// <summary>
    /// Acts only when the player base kill count exactly equals the number of player bases.
    /// </summary>
    private void OnPlayerTowerFall() {
        int towerCount = PlayerBaseManager.Instance.PlayerBase.bases.Count;

        if (PlayerBaseManager.Instance.KillCount == towerCount) {
            PlayerAttackTownhall(playerTownHall);
        }
    }

    /// <summary>
    /// Units that are resting or defending are destroyed; the remaining ones are sent back to the
    /// first player base in the Defend state.
    /// </summary>
    private void OnHomeReach() {
        RemoveFromList(allNPC);
        MoveNPC(playerBasePos[0], allNPC, NPCState.Defend, true);
    }

    /// <summary>
    /// Spawns totalCount units and keeps the last count of them active: for example totalCount 5
    /// and count 2 gives indexes 3 and 4 in Defend with pathPoint as their path, while 0 to 2 are
    /// put to Rest without a path. The offset uses the integer overload of Random.Range, so each
    /// axis gets a whole number from -5 to 4. Every unit is parented to spawnPoint, tagged with a
    /// blue indicator and added to myList.
    /// </summary>
    private void SpawnNPC(int count, Transform pathPoint, GameObject prefab, Transform spawnPoint, List<NPCController> myList, int totalCount) {
        for (int i = 0; i < totalCount; i++) {
            GameObject soldier = null;
            // A count larger than totalCount still activates every unit; a count of zero or less
            // activates none.
            if (i >= totalCount - count) {
                soldier = Instantiate(prefab, spawnPoint.position + new Vector3(UnityEngine.Random.Range(-5, 5), 0, UnityEngine.Random.Range(-5, 5)),
                    Quaternion.identity, spawnPoint);
                NPCController controller = soldier.GetComponent<NPCController>();
                controller.path = pathPoint;
                ChangeState(controller, NPCState.Defend, true);
                // Toggling the component off and on re-runs its OnDisable/OnEnable after the state
                // is set. The agent is disabled after that, until the unit's Start switches it on.
                controller.enabled = false;
                controller.enabled = true;
                controller.SetNavAgent(false);
            }
            else {
                soldier = Instantiate(prefab, spawnPoint.position + new Vector3(UnityEngine.Random.Range(-5, 5), 0, UnityEngine.Random.Range(-5, 5)),
                    Quaternion.identity, spawnPoint);
                NPCController controller = soldier.GetComponent<NPCController>();
                ChangeState(controller, NPCState.Rest, false);
                controller.SetNavAgent(false);
                controller.enabled = false;
                controller.enabled = true;
            }

            IndicatorManager.Instance.Attach(soldier, Color.blue);
            myList.Add(soldier.GetComponent<NPCController>());
        }
    }

    /// <summary>
    /// Shows the attack UI and counts down from timer to 0 over timer seconds. The label shows the
    /// value rounded up, so 60 shows 60 at the start and 1 in the last second. Any running
    /// countdown is completed first, so two never write the label at once.
    /// </summary>
    private void AttackTimerEnable(float timer) {
        attackUI.alpha = 1;
        attackTimerTween?.Kill(true);
        attackTimerTween = DOTween.To(() => timer, x => timer = x, 0, timer).OnUpdate(() => { attackTimer.text = ((int)Mathf.Ceil(timer)).ToString(); })
            .SetEase(Ease.Linear);
    }

    /// <summary>
    /// Starts the attack and shows a countdown of the given length.
    /// </summary>
    public void StartAttackIn(float timer) {
        startAttacking = true;
        AttackTimerEnable(timer);
    }

    /// <summary>
    /// Starts the attack without showing a countdown.
    /// </summary>
    public void StartAttack() {
        startAttacking = true;
    }

    /// <summary>
    /// Every unit gets the new path, but only units that can fight also change state.
    /// </summary>
    private void MoveNPC(Transform pathPoint, List<NPCController> myList, NPCState state, bool overrideAttack) {
        for (int i = 0; i < myList.Count; i++) {
            myList[i].path = pathPoint;
            if (!myList[i].CanFight())
                continue;
            ChangeState(myList[i], state, overrideAttack);
        }
    }

    /// <summary>
    /// Iterating backwards keeps the indexes of unvisited entries valid after RemoveAt.
    /// </summary>
    private void RemoveFromList(List<NPCController> npcList) {
        for (int i = npcList.Count - 1; i >= 0; i--) {
            NPCController soldier = npcList[i];

            if (soldier.state == NPCState.Defend ||
                soldier.state == NPCState.GoingToDefend ||
                soldier.state == NPCState.Rest) {
                IndicatorManager.Instance.Detach(soldier.gameObject);
                npcList.RemoveAt(i);

                Destroy(soldier.gameObject);
            }
        }
    }

    /// <summary>
    /// Called on any soldier death; it scans both armies and destroys every unit in the Dead state,
    /// iterating backwards for the same reason as RemoveFromList.
    /// </summary>
    private void RemoveDeadNPC() {
        for (int i = allNPC.Count - 1; i >= 0; i--) {
            NPCController soldier = allNPC[i];

            if (soldier.state == NPCState.Dead) {
                IndicatorManager.Instance.Detach(soldier.gameObject);
                allNPC.RemoveAt(i);
                Destroy(soldier.gameObject);
            }
        }

        for (int i = allEnemy.Count - 1; i >= 0; i--) {
            NPCController soldier = allEnemy[i];

            if (soldier.state == NPCState.Dead) {
                IndicatorManager.Instance.Detach(soldier.gameObject);
                allEnemy.RemoveAt(i);
                Destroy(soldier.gameObject);
            }
        }
    }


    private static void ChangeState(NPCController npc, NPCState state, bool overrideAttack) {
        // Without overrideAttack a unit that is already attacking keeps attacking.
        if (!overrideAttack && npc.state == NPCState.Attacking)
            return;
        // Keeps the previous state so the unit can refer back to it.
        npc.lastState = npc.state;
        npc.state = state;
    }

    /// <summary>
    /// With no stateToChange a unit only gets aiInfo.pathPoint as its path. Otherwise its state
    /// changes and its path becomes movePos, or pathPoint when movePos is null or destroyed, since
    /// the Unity object test treats both as false. A destination is set only when movePos is
    /// present.
    /// </summary>
    private void AITickForSoldiers(List<NPCController> soldierList, AINeededInfo aiInfo, Transform movePos = null) {
        if (soldierList != null) {
            foreach (var npc in soldierList) {
                // Units in NoUpdate are left entirely untouched.
                if (npc.state == NPCState.NoUpdate) {
                    continue;
                }

                npc.path = aiInfo.pathPoint;
                if (aiInfo.stateToChange.HasValue==false) continue;
                ChangeState(npc,
                    aiInfo.stateToChange.Value,
                    aiInfo.overrideAttack);
                npc.path = movePos ? movePos : aiInfo.pathPoint;
                if (!movePos) continue;
                npc.SetDestination(movePos.position);
            }
        }
    }
    
    /// <summary>
    /// Configures the enemy hero, runs the story-mode free unit step, then loops over waves until
    /// exitTick or the town hall flag stops it.
    /// </summary>
    IEnumerator Tick() {
        enemyHero.PreConfig(enemyHeroDefendPoint, enemyHeroAttackPoint);

        GameType gameType = GameSaveManager.Instance.GetData().gameState;

        // In story mode stages 3 and 6 with a pending free unit and no reward popup, the popup is
        // shown, about 5 seconds pass, and two free units spawn at the player town hall.
        if (gameType == GameType.StoryMode
            && FreeUnitManager.Instance.shouldSpawn
            && !freeUnitPopup.enableRewardUnitPopup) {
            switch (GameSaveManager.Instance.GetData().stage) {
                case 3: {
                    freeUnitPopup.ShowFreeUnitPopup();

                    // Counts down by frame time once per frame, so the wait follows game time.
                    float timer = 5;
                    while (timer > 0) {
                        timer -= Time.deltaTime;
                        yield return new WaitForEndOfFrame();
                    }

                    FreeUnitManager.Instance.shouldSpawn = false;

                    SpawnNPC(1, playerBasePos[0], Resources.Load<GameObject>("Knight"), playerTownHall, allNPC, 1);
                    SpawnNPC(1, playerBasePos[0], Resources.Load<GameObject>("Spearman"), playerTownHall, allNPC, 1);

                    InGameUIManager.Instance.SetTutorialText("Fight for 30 Sec, Then Enemy Attack! Melee beat Magic.");
                    InGameUIManager.Instance.hintGroup.alpha = 1;

                    exitTick = false;
                }
                    break;
                case 6: {
                    freeUnitPopup.ShowFreeUnitPopup();

                    float timer = 5;
                    while (timer > 0) {
                        timer -= Time.deltaTime;
                        yield return new WaitForEndOfFrame();
                    }

                    FreeUnitManager.Instance.shouldSpawn = false;

                    SpawnNPC(1, playerBasePos[0], Resources.Load<GameObject>("Archer"), playerTownHall, allNPC, 1);
                    SpawnNPC(1, playerBasePos[0], Resources.Load<GameObject>("Horseman"), playerTownHall, allNPC, 1);

                    InGameUIManager.Instance.SetTutorialText("Eliminate All Enemy Bases, Then Destroy Town Hall!");
                    InGameUIManager.Instance.hintGroup.alpha = 1;

                    exitTick = false;
                }
                    break;
            }
        }

        // The first pass of the wave loop spawns the army and waits for the attack; later passes
        // run timed pushes.
        isFirstWave = true;

        // Ends the coroutine if the free unit is still pending, so no waves run.
        while (FreeUnitManager.Instance.shouldSpawn) {
            yield break;
        }

        // The count per spawn data is capped at 5: with seven entries N is 5, with three it is 3.
        int N = enemySpawnDataList.Length;
        
        N = Mathf.Min(N, 5);
        
        // One spawner per enemy base; SetBasePos in the first wave indexes this array by the spawn
        // data index, so it needs at least as many bases as spawn data entries.
        var enemySpawner = enemyBasePos.Select(x => new AISpawner(x, N)).ToArray();
        
        while (exitTick == false) {
            _normalizedT = 0;

            // Each spawner's step finishes before the next one begins.
            foreach (AISpawner aiSpawner in enemySpawner) {
                yield return StartCoroutine(aiSpawner.SpawnNext());
            }

            // Destroys every enemy still listed from the previous pass and empties the lists
            // before the new wave.
            for (int i = 0; i < enemySpawnDataList.Length; i++)
            {
                var data = enemySpawnDataList[i];

                for (int m = data.list.Count - 1; m >= 0; m--)
                {
                    data.list[m].DieHandle();
                    EnemyManager.Instance.ManuallyRemoveFromList(data.list[m]);
                    Destroy(data.list[m].gameObject);

                    data.list.RemoveAt(m);
                }
            }
            
            // After the player's town hall has fallen, the enemy hero goes to defend and the wave
            // loop ends.
            if (playerAttackEnemyTownhall) {
                enemyHero.SetDefend();
                break;
            }

            // Halved after each spawn data entry: with N 5, the entries keep 5, 2, 1, 0 and 0
            // units active out of 5.
            float tempCount = N;

            if (isFirstWave) {
                foreach (var t in enemySpawnDataList) {
                    SpawnNPC((int)tempCount,t.attackLine,t.prefab,t.spawnPoint, t.list , N); 
                    tempCount /= 2;
                }
                
                // Reshuffles the bases so the spawners are reassigned to new positions, then
                // points every new enemy at its attack line.
                ShuffleAllBase();

                for (int i = 0; i < enemySpawnDataList.Length; i++)
                {
                    enemySpawner[i].SetBasePos(enemyBasePos[i]);

                    for (int j = 0; j < enemySpawnDataList[i].list.Count; j++)
                    {
                        enemySpawnDataList[i].list[j].path = enemySpawnDataList[i].attackLine;
                    }
                }
                
                waveTimerStarted = true;
            }
            
            else if (!waveTimerStarted) {
                waveTimerStarted = true;
            }

            if (isFirstWave) {
                isFirstWave = false;

                // Until the attack starts, on each physics step and for each fighting player unit
                // in npcSpawnDataList[i], the enemies in enemySpawnDataList[i] are set to Defend
                // and sent to that player entry's defend line. The shared index needs
                // npcSpawnDataList to be no longer than enemySpawnDataList.
                while (startAttacking == false) {
                    yield return new WaitForFixedUpdate();


                    for (int i = 0; i < npcSpawnDataList.Length; i++) {
                        var data = npcSpawnDataList[i];

                        for (int k = 0; k < data.list.Count; k++) {
                            if (data.list[k].CanFight() == false) {
                                continue;
                            }

                            AINeededInfo info = new AINeededInfo(data.list[k].path, new List<NPCController>(), NPCState.Defend);

                            AITickForSoldiers(enemySpawnDataList[i].list, info, data.defendLine);
                        }
                    }
                }
            }

            else {
                var elapsed = 0f;

                // Runs for WaveTimerDuration plus 5 seconds, 40 in total, with one step per frame.
                while (elapsed < WaveTimerDuration + 5) {
                    elapsed += Time.deltaTime;
                    yield return null;

                    _normalizedT = Mathf.Clamp01(elapsed / WaveTimerDuration);

                    // upper stays 0 for the first half of the wave and then rises to 1: at elapsed
                    // 26.25, _normalizedT is 0.75 and upper is 0.5. Both armies are therefore sent
                    // down their attack lines only after 17.5 seconds.
                    var upper = _normalizedT > 0.5f ? _normalizedT * 2f - 1f : 0f;


                    for (int i = 0; i < npcSpawnDataList.Length; i++) {
                        var data = npcSpawnDataList[i];

                        for (int k = 0; k < data.list.Count; k++) {
                            if (data.list[k].CanFight() == false) {
                                continue;
                            }

                            AINeededInfo info = new AINeededInfo(data.list[k].path, new List<NPCController>(), NPCState.Defend);

                            if (upper > 0) {
                                AITickForSoldiers(enemySpawnDataList[i].list, info, enemySpawnDataList[i].attackLine);
                            }

                            if (upper > 0) {
                                AITickForSoldiers(data.list, info, data.attackLine);
                            }
                        }
                    }
                }
            }

            
            // At the end of each pass every enabled enemy unit switches to Attacking.
            foreach (var enemySpawnData in enemySpawnDataList) {
                foreach (var controller in enemySpawnData.list) {
                    if (controller.enabled) {
                        ChangeState(controller, NPCState.Attacking, false);
                    }
                }
            }
        }
    }

    [Serializable]
    public class AIData {
        public GameObject prefab;
        public Transform spawnPoint;
        public Transform defendLine;
        public Transform attackLine;
        [HideInInspector] public List<NPCController> list;
    }

    private class SpawnInfo {
        public BaseType baseType;
        public float spawnTime;
    }
}

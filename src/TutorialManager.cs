/*
 * Central tutorial component for the scene, holding references to bases, the bridge, the nav mesh
 * surface, the camera follow target, the marker objects and their icons, and the market and
 * blacksmith popups. Awake publishes the component through the static Instance property, and the
 * early execution order lets other scripts read it during their own startup. Progress is kept as
 * an integer state that starts at zero. Indicator arrows are kept in a dictionary keyed by index.
 * Event handlers are declared for coin pickups, rock deposits, auto-miner capacity, waves, tower
 * falls and child trigger colliders.
 */
using System.Collections;
using System.Collections.Generic;
using PathCreation;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An order of -1000 runs this component's Awake ahead of scripts left at the default order of 0,
/// so Instance is already set when those scripts run their own Awake.
/// </summary>
[DefaultExecutionOrder(-1000)]
public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Only this class can assign it, and it does so only in Awake, so the property stays null
    /// until this component has woken.
    /// </summary>
    public static TutorialManager Instance { get; private set; }

    /// <summary>
    /// Reward paid when a stage is completed (from stage 2 on).
    /// </summary>
    public int StageEndReward;

    [SerializeField]
    private BaseController[] baseList;

    [SerializeField]
    private GameObject bridge;

    [SerializeField]
    private NavMeshSurface navMeshSurface;

    [SerializeField]
    private FollowTarget followTarget;

    [SerializeField]
    private GameObject bridgeFence;

    [SerializeField]
    [Header("Base broken marker emptyIcon image")]
    private Sprite emptyBaseIcon;

    [SerializeField]
    private ReturnHomeMarker returnHomeMarker;

    [SerializeField]
    private ReturnHomeMarker enemyBaseMarker;

    [SerializeField]
    private Collider enemyBaseCollider;

    [SerializeField]
    private ReturnHomeMarker tutorialMarker;

    [SerializeField]
    private ReturnHomeMarker chestMarker;

    [SerializeField]
    private Transform chestTarget;

    [SerializeField]
    [Header("Collect minter icon image")]
    private Sprite interstIcon;

    [SerializeField]
    private Sprite rockIcon;

    [SerializeField]
    private Transform collectMinerRock;

    [SerializeField]
    private MarketPopupUI marketUI;

    [SerializeField]
    private BlackSmithPopupUI blacksmithUI;

    /// <summary>
    /// Indicate Arrow, index 0 is main marker, other are sub marker to open main
    /// </summary>
    private Dictionary<int, GameObject> arrowMarker;

    /// <summary>
    /// Bases are looked up by BaseType, and a Dictionary holds at most one controller for each
    /// type.
    /// </summary>
    private Dictionary<BaseType, BaseController> baseInfos;

    /// <summary>
    /// The value starts at zero again every time a new TutorialManager component is created.
    /// </summary>
    private int tutorialState = 0;

    private void Awake()
    {
        // This runs before Start, so code in any Start method can already rely on Instance.
        Instance = this;
    }

    private void Start()
    {
    }

    private IEnumerator SwitchToNearestRock()
    {
        yield break;
    }

    private void OnEnable()
    {
    }

    private void EventsController_OnAutoMinerFullEvent()
    {
    }

    private void PlayerUsedBlacksmith()
    {
    }

    private void EventsController_OnPlayerGetCoinEvent(int arg1, Vector3 arg2)
    {
    }

    private void TutorialStateGoToMarketUpgrade()
    {
    }

    private void TutorialStateGotoBlacksmith()
    {
    }

    private void EventsController_OnBulkDepositRockEvent(int count)
    {
    }

    private void OnDisable()
    {
    }

    private void ReachHome()
    {
    }

    private void OnWaveStart()
    {
    }

    private void ShowEnemyBaseMarker(string msg, int eventType)
    {
    }

    [Button]
    private void BaseCreatedTest()
    {
    }

    private void EnemyTowerFall()
    {
    }

    private void ShowArrow(int index)
    {
    }

    private void ShowArrowAt(int index, Sprite icon, Transform location = null, float zDist = 1000)
    {
    }

    private void BaseCompleted(int index, bool removeMarker = true)
    {
    }

    private void SetAllMarker(bool enable)
    {
    }

    public void RemoveMarker(int index)
    { 
    }

    private void BaseCreated(int index)
    {
    }

    private void SetTutorialState(int state)
    {
    }

    private void SetNextArrow(int index)
    {
    }

    private void OnTriggerEnterFromChild(Collider other)
    {
    }

    private void OnTriggerExitFromChild(Collider other)
    {
    }

    public void GotoNextLevel()
    {
    }

    public void ShowArrowForTeleport(Transform dest)
    {
    }
}

using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Clicking any child of this object in the Scene view selects this root object instead.
/// </summary>
[SelectionBase]
public class BaseController : MonoBehaviour, ITakeDamage, IDoHeal {
    [SerializeField] private bool isEnemy;
    [SerializeField] public BaseType baseType;
    [SerializeField] public int brickToUpgrade;
    [SerializeField] private TMP_Text label;
    [SerializeField] public Transform[] steps;
    [SerializeField] public GameObject[] brickPrefabs;

    /// <summary>
    /// These stay serialized but are hidden from the Inspector, so values here are set at runtime.
    /// </summary>
    [HideInInspector] public int baseIndex;
    [HideInInspector] public bool baseComplete;
    public BaseUpgradePopup baseUpgradePopup;
    [HideInInspector] public int brickUsed;
    private Transform playerTarget;
    private float repeatDelay;

    public static BaseController instance;
    /// <summary>
    /// The base the player builds now; until one is set, the last base to wake up.
    /// </summary>
    public static BaseController CurrentBase;
    public Transform TowerParent;
    public List<EnemyTower> enemyTowers = new List<EnemyTower>();
    public List<EnemyTower> guardians = new List<EnemyTower>();
    public BaseData data = new BaseData();

    /// <summary>
    /// Read-only outside the class, so the side can only be set in the Inspector.
    /// </summary>
    public bool IsEnemy {
        get {
            return this.isEnemy;
        }
    }

    private void Awake() {
        instance = this;
        if (isEnemy) Globals.enemyBaseController = this;
    }

    public BaseController GetCurrentBase() {
        return CurrentBase != null ? CurrentBase : this;
    }

    /// <summary>
    /// Progress is the rock deposited toward this base.
    /// </summary>
    public void UpdateBaseProgress(int progress) {
        this.brickUsed = progress;
        UpdateInfos();
    }

    public void UpdateInfos() {
        if (this.label != null) {
            this.label.text = this.brickUsed + "/" + this.brickToUpgrade;
        }
    }

    /// <summary>
    /// Called when a tower or guardian has left the lists; refreshes the shown info.
    /// </summary>
    public void EndTowerTop() {
        UpdateInfos();
    }

    public BaseData GetData() {
        return this.data;
    }

    public void TakeDamage(int damage) {
        GetComponentInChildren<ALife>().TakeDamage(damage);
    }

    public void Heal(int amount) {
        GetComponentInChildren<ALife>().Heal(amount);
    }

    public void SetLayer() {
    }

    private void Start() {
    }

    /// <summary>
    /// Unity calls this only if one of the two colliders is a trigger and one of the objects has a
    /// Rigidbody.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
    }

    private void SetCurrentStep(bool showParticle) {
    }

    private void StartUpgrade() {
    }

    public void ResetBase() {
    }

    private void SpawnNPCFirstTime() {
    }

    private void AddInitialCount(int toAdd) {
    }

    private void OnEnable() {
        EventsController.OnRebuildAllBaseEvent += this.RebuildAllBaseCallback;
    }

    /// <summary>
    /// A fallen base's tower or town hall stands again at full health.
    /// </summary>
    [Button]
    private void RebuildAllBaseCallback() {
        ALife life = GetComponentInChildren<ALife>();
        if (life != null && life.isDead) {
            life.ResetHealth();
        }
    }

    private void OnDisable() {
        EventsController.OnRebuildAllBaseEvent -= this.RebuildAllBaseCallback;
    }

    private void OnTriggerExit(Collider other) {
    }
}

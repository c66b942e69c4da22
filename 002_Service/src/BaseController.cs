using UnityEngine;
using TMPro;

/// <summary>
/// Clicking any child of this object in the Scene view selects this root object instead.
/// </summary>
[SelectionBase]
public class BaseController : MonoBehaviour {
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

    /// <summary>
    /// Read-only outside the class, so the side can only be set in the Inspector.
    /// </summary>
    public bool IsEnemy {
        get {
            return this.isEnemy;
        }
    }

    private void Awake() {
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
    }

    [Button]
    private void RebuildAllBaseCallback() {
    }

    private void OnDisable() {
    }

    private void OnTriggerExit(Collider other) {
    }
}

/*
 * Popup for offering free units, configured in the inspector with soldier spawn info, spawn
 * portals, separate spawn points for ground, tank and plane units, icons, buttons and a decline
 * label, plus runtime lists of offers and spawned soldiers. ShowFreeUnitPopup routes through the
 * inherited OpenPopup, which closes any other open popup and shows this one before the OnPopupOpen
 * override runs.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FreeUnitPopupUI : IPopup
{
    /// <summary>
    /// Fixed reward amount of 400, kept as a compile-time constant so it cannot be changed per
    /// instance in the inspector.
    /// </summary>
    private const int CoinReward = 400;

    [SerializeField]
    private SoldierSpawnInfo[] soliderSpawnInfos;
    [SerializeField]
    private GameObject[] spawnPortal;
    [SerializeField]
    private Transform spawnPoint;
    [SerializeField]
    private Transform tankSpawnPoint;
    [SerializeField]
    private Transform planeSpawnPoint;
    [SerializeField]
    private Sprite[] icons;
    [SerializeField]
    private GameObject upgradeAd;
    [SerializeField]
    private TMP_Text noThanks;

    [SerializeField]
    private GameObject[] buttons;
    [SerializeField]
    private GameObject freeCoinButton;

    /// <summary>
    /// Inspector-editable MinMaxCurve values, so each of curveXZ and curveY can be a constant, a
    /// random range or a curve.
    /// </summary>
    [SerializeField]
    private ParticleSystem.MinMaxCurve curveXZ;
    [SerializeField]
    private ParticleSystem.MinMaxCurve curveY;

    private int upgradeType;
    private List<NPCType> offers;
    private Dictionary<NPCType, Sprite> iconInfo;

    /// <summary>
    /// Public so other scripts can reach the list, but hidden from the inspector because it is
    /// filled at runtime.
    /// </summary>
    [HideInInspector]
    public List<NPCController> soldiers;

    private Dictionary<int, int> indices;
    private List<int> chosen;
    private bool waveStarted;

    public bool enableRewardUnitPopup;

    public override void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void MsgSendCallback(string str, int val)
    {
    }

    private void RemoveSoldiers()
    {
    }

    private void RemoveSoldier(NPCController nPC, int index)
    {
    }

    private void AssignFreeSoliders()
    {
    }

    [Button]
    public void ShowFreeUnitPopup()
    {
        // Calling the base OpenPopup instead of OnPopupOpen directly makes other popups close and
        // the canvas group turn visible before OnPopupOpen runs.
        OpenPopup();
    }

    public override void OnPopupOpen()
    {
    }

    public void OnTakeRewardPressed()
    {
    }

    public void OnNoThanksPressed()
    {
    }

    public override void OnPopupClose()
    {
    }

    private void GiftSoldiers()
    {
    }

    private void CallReinforcement()
    {
    }

    public override void DoUpgrade(int index)
    {
    }
}

/*
 * Hospital popup with separate canvas groups for level-up and heal, their price labels, a level-up
 * label, an ad upgrade object and a price list. It plugs into IPopup through the open and close
 * hooks and DoUpgrade.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HospitalPopupUI : IPopup
{
    [SerializeField]
    private CanvasGroup levelUpHolder;
    [SerializeField]
    private CanvasGroup healHolder;
    [SerializeField]
    private TMP_Text levelPriceText;
    [SerializeField]
    private TMP_Text healPriceText;
    [SerializeField]
    private TMP_Text levelUpText;
    [SerializeField]
    private GameObject adUpgrade;
    [SerializeField]
    private ListData priceList;

    public override void OnPopupOpen()
    {
    }

    public override void OnPopupClose()
    {
    }

    private void SetInfo()
    {
    }

    public void OnLevelUpPressed()
    {
    }

    public void OnHealPressed()
    {
    }

    /// <summary>
    /// Also reached from IPopup.OnSawVideoAd, which passes the index stored by UpgradeWithVideo.
    /// </summary>
    public override void DoUpgrade(int index)
    {
    }
}

/*
 * Scene UI controller that keeps popup descriptions per base type, references to the respawn
 * screen, shop, joystick and no-ads button, and the popup currently shown. Handlers are declared
 * for store initialization, purchase results, input toggling, tower falls and upgrade panels.
 * Opening the shop is guarded by the public opened flag, so repeated calls open it only once until
 * that flag is cleared.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Serializable lets Unity save the entries in the popupInfos array and edit them in the
    /// Inspector.
    /// </summary>
    [Serializable]
    public class PopupInfo
    {
        public BaseType baseType;
        public IPopup popup;
        public string title;

        [TextArea]
        public string desc;
    }

    /// <summary>
    /// The flag is public but hidden from the Inspector. OpenShop sets it to true, and only an
    /// outside assignment back to false lets the shop open again.
    /// </summary>
    [HideInInspector]
    public bool opened;

    [SerializeField]
    private BaseInfoPopup baseInfoPopup;

    public PopupInfo[] popupInfos;

    [SerializeField]
    private GameObject respawnUI;

    [SerializeField]
    private TMP_Text respawnTitle;

    public GameObject shopButton;

    [SerializeField]
    private ShopUI shopUI;

    public DynamicJoystick joystick;

    public GameObject noadsButton;
    private IPopup currentPopup;
    private int lastIndex;
    private bool inRespawnScene;

    /// <summary>
    /// The argument is stored without any check, so passing null clears the current popup.
    /// </summary>
    public void SetCurrentPopup(IPopup popup)
    {
        currentPopup = popup;
    }

    private void OnEnable()
    {
    }

    private void OnStoreInitialized()
    {
    }

    private void OnPurchase(string id, bool success)
    {
    }

    public void CheckToDisableNoAds()
    {
    }

    private void OnDisable()
    {
    }

    private void OnInputDisable(bool disabled)
    {
    }

    private void HomeReach()
    { 
    }

    private void ShowRewardCoinPopup()
    { 
    }

    public void RemoveAds()
    {
    }

    private void BaseCreateCallback(int index)
    {
    }

    private void PlayerTowerFall()
    {
    }

    public void Respawn()
    {
    }

    public void Revive()
    {
    }

    private void UpgradeUIShow(BaseType baseType)
    {
    }

    private void UpgradeUIDisable()
    {
    }

    public void OpenShop()
    {
        // A second call, or a call made while another UI has set opened to true, leaves shopUI
        // untouched.
        if(opened) {
            return;
        }
        opened = true;
        shopUI.OpenPopup();
    }
}

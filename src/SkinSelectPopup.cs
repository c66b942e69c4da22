/*
 * Lets the player pick a hero skin. On open it shows each button whose matching hero spec is
 * active and remembers the current skin. A pick stores the new skin, saves user data to the server
 * and closes the popup. Closing with a different skin sends an analytics event and unequips every
 * hat in the shop.
 */
using System.Collections;
using Melvavan;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;

public class SkinSelectPopup : IPopup
{
    public static readonly string HeroSkin;
    [SerializeField] private Sprite selected;
    [SerializeField] private Sprite deselected;
    [SerializeField] private Button[] buttons;
    [SerializeField] private ShopUI shop;
    private int lastSkin;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        StartCoroutine(CheckForGDPR());
    }

    private IEnumerator CheckForGDPR()
    {
        if(Advertisement.ConsentStatus == MaxSdkBase.ConsentFlowUserGeography.Unknown)
            yield break;
        // Waits while consent status is neither NotDetermined nor Unknown and GDPR is not waiting;
        // an Unknown status skips the wait entirely.
        while(Advertisement.ConsentStatus != MaxSdkBase.ConsentFlowUserGeography.NotDetermined && Advertisement.ConsentStatus != MaxSdkBase.ConsentFlowUserGeography.Unknown && !GDPR._Current.waiting)
            yield return null;
    }

    public override void OnPopupOpen()
    {
        // Button i is paired with heroSpecs[i], so heroSpecs needs at least as many entries as
        // there are buttons.
        for (var i = 0; i < buttons.Length; i++)
            buttons[i].gameObject.SetActive(AssetManager._Current.heroSpecs[i].isActive);
        // Kept so OnPopupClose can tell whether a different skin was chosen while the popup was
        // open.
        lastSkin = GameData.CurrentSkin;
    }

    public void SelectSkin(int id)
    {
        // The skin is set before the save so the saved data holds the new id.
        GameData.CurrentSkin = id;
        GameManager.User.SaveDataToServer();

        ClosePopup();
    }

    public override void OnPopupClose()
    {
        if(GameData.CurrentSkin != lastSkin)
        {
            Net._Current.SendAFEvent("af_skin_change");
            shop.UnequipAllHats();
        }
    }

    /// <summary>
    /// Upgrade requests from the base popup are routed to SelectSkin, so the index is read as a
    /// skin id.
    /// </summary>
    public override void DoUpgrade(int index)
    {
        SelectSkin(index);
    }
}

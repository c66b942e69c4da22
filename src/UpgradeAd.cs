/*
 * Acts as the video-upgrade button inside an upgrade popup. Clicks go to the parent IPopup's
 * UpgradeWithVideo with the inspector index and the placement given to AddButtonListener. The
 * shown sprite marks whether ads apply, and CheckForAd reads that sprite back.
 */
using GoogleMobileAds;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UpgradeAd : MonoBehaviour
{
    public TMP_Text descText;
    [SerializeField] private int index;
    [SerializeField, Space(10)] private Sprite defaultButtton;
    [SerializeField] private Sprite adButton;
    [SerializeField] private Image switchButton;
    private Button button;
    private string _placement;
    public int AdCount;

    private void Awake()
    {
        button = GetComponentInChildren<Button>();
        // The lambda reads _placement at click time, so a placement set after Awake still reaches
        // the popup.
        button.onClick.AddListener(() => GetComponentInParent<IPopup>().UpgradeWithVideo(index, _placement));
    }
    
    private void OnEnable()
    {
        // An Unknown consent status shows the plain sprite, any other status the ad sprite.
        switchButton.overrideSprite = Advertisement.ConsentStatus == MaxSdkBase.ConsentFlowUserGeography.Unknown ? defaultButtton : adButton;
    }
    
    private void OnDisable()
    {
        // Reset on disable so CheckForAd returns false while the button is hidden.
        switchButton.overrideSprite = defaultButtton;
    }

    public void AddButtonListener(string placement)
    {
        _placement = placement;
    }

    public void Deactivate()
    {
        var parent = GetComponentInParent<IPopup>();
        // Only changes interactable when the parent's base type passes IsLastBaseAvailable;
        // otherwise the button keeps its state.
        if (BaseAssetManager.IsLastBaseAvailable(parent.baseType))
        {
            button.interactable = false;
        }
    }
    
    public void Activate()
    {
        var parent = GetComponentInParent<IPopup>();
        if (BaseAssetManager.IsLastBaseAvailable(parent.baseType))
        {
            button.interactable = true;
        }
    }

    public void CheckButton()
    {
        descText.text = AdCount.ToString();
    }

    public bool CheckForAd()
    {
        // Compares the shown sprite, so the answer depends on the consent status seen at the last
        // OnEnable.
        return switchButton.overrideSprite == adButton;
    }
}

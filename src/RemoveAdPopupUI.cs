/*
 * Shows a remove-ads offer only after ShowPopup has armed a flag, which OpenPopup consumes before
 * re-enabling the object. Each enable clears the flag and listens for purchases, closing on any
 * completed one. One second after each enable, the popup hides itself if
 * PopUpAdAfterDedicatedWaves is 0.
 */
using ConfigDTO;
using TMPro;
using TrailsFX;
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdPopupUI : IPopup
{
    [SerializeField] private GameObject bg;
    [SerializeField] private GameObject popup;

    private int waveCount = 0;
    private bool showPopup = false;

    public override void DoUpgrade(int index)
    {
    }

    public void BuyRemoveAd()
    {
        Store.Buy(Store.DEFAULT_REMOVE_AD);
    }

    [Button]
    public void ShowPopup()
    {
        showPopup = true;
    }

    public override void OpenPopup()
    {
        if (showPopup)
        {
            showPopup = false;

            // Turning the object off first makes OnDisable and OnEnable run again when the popup
            // is already showing.
            if (gameObject.activeSelf)
                gameObject.SetActive(false);

            gameObject.SetActive(true);
        }
    }

    public override void OnPopupOpen()
    {
        waveCount = 0;
    }

    public override void ClosePopup()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        showPopup = false;
        StopAllCoroutines();
        Helper.Wait(this, 1f, ShowPopupNow);
        Store.OnPurchaseComplete += OnPurchaseComplete;
    }
    private void ShowPopupNow()
    {
        if (GameConfigs.configs.PopUpAdAfterDedicatedWaves == 0)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        Store.OnPurchaseComplete -= OnPurchaseComplete;
    }

    private void OnPurchaseComplete(string id, bool isComplete)
    {
        if (isComplete)
        {
            ClosePopup();
        }
    }
}

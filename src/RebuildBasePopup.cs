/*
 * Shows a rebuild offer after the player's base falls, and reveals the decline text only after a
 * delay. While the component is enabled, it counts base-fall events. When the popup opens, it
 * hides the decline text and reads the saved cleared-level count. It then picks the delay from one
 * of two tier tables, depending on whether exactly one fall has been counted. Rebuild plays a
 * video ad and raises the rebuild-all-bases event only when the ad reports success. Declining or
 * calling DoUpgrade closes the popup.
 */
using UnityEngine;
using ConfigDTO;
using Service;
using TMPro;
using UnityEngine.UI;
using TrailsFX;

public class RebuildBasePopup : IPopup
{
    [SerializeField] private UpgradeAd upgradeAd;
    [SerializeField] private TMP_Text noThanks;

    /// <summary>
    /// This is only ever incremented, so once a second fall is counted, the second tier table
    /// applies for the rest of this component's life. Falls that happen while the component is
    /// disabled are not counted.
    /// </summary>
    private int fallenBaseCount = 0;

    public override void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        EventsController.OnPlayerBaseFallEvent += PlayerBaseFallCallback;
    }

    private void PlayerBaseFallCallback()
    {
        fallenBaseCount++;
    }

    private void OnDisable()
    {
        EventsController.OnPlayerBaseFallEvent -= PlayerBaseFallCallback;
    }

    [Button]
    public void ShowRebuildPopup()
    {
        OpenPopup();
    }

    public override void OnPopupOpen()
    {
        upgradeAd.AdCount = 3;
        noThanks.gameObject.SetActive(false);

        int levelCleared = PlayerPrefs.GetInt(Constants.LevelCleared);
        // A missing key reads as 0, which gives 1 here and so the longest first-tier delay. For
        // example, 12 levels cleared gives 13: the delay is 6.5 s after exactly one fall and 9 s
        // otherwise.
        int maxLevelCleared = levelCleared + 1;

        float adNoThanksAfter = 5f;
        if (maxLevelCleared <= 10)
        {
            adNoThanksAfter = adNoThanksAfter + 3f;
        }
        else if (maxLevelCleared >= 11 && maxLevelCleared <= 24)
        {
            adNoThanksAfter = adNoThanksAfter + 1.5f;
        }
        else if (maxLevelCleared >= 25 && maxLevelCleared <= 49)
        {
            adNoThanksAfter = adNoThanksAfter + 1f;
        }
        else if (maxLevelCleared >= 50)
        {
            adNoThanksAfter = adNoThanksAfter + 0f;
        }

        if (fallenBaseCount == 1)
        {
            Helper.Wait(this, adNoThanksAfter, () =>
            {
                noThanks.gameObject.SetActive(true);
            });
        }
        else
        {
            adNoThanksAfter = 5f;
            if (maxLevelCleared <= 24)
            {
                adNoThanksAfter = adNoThanksAfter + 4f;
            }
            else if (maxLevelCleared >= 25 && maxLevelCleared <= 59)
            {
                adNoThanksAfter = adNoThanksAfter + 3f;
            }
            else if (maxLevelCleared >= 60 && maxLevelCleared <= 99)
            {
                adNoThanksAfter = adNoThanksAfter + 1f;
            }
            else if (maxLevelCleared >= 100)
            {
                adNoThanksAfter = adNoThanksAfter + 0f;
            }

            Helper.Wait(this, adNoThanksAfter, () =>
            {
                noThanks.gameObject.SetActive(true);
            });
        }
    }

    public void OnRebuildPressed()
    {
        GameService.Instance.Ads.ShowVideoAd(ok => { if (ok) EventsController.RaiseRebuildAllBaseEvent(); });
        // This runs outside the ad callback, so it does not wait on the ad's result.
        Analytics.ShowCheeringAdRebuildBase(StackManager.Instance.playerBaseCount);
    }

    public void OnNoThanksPressed()
    {
        ClosePopup();
    }

    public override void DoUpgrade(int index)
    {
        ClosePopup();
    }
}

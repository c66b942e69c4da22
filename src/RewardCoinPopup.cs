/*
 * Credits a bonus from the coins earned in the level and offers a reward popup that any of its
 * buttons closes. The static ShowRate and HasShownReward flags are shared by all instances.
 * Reaching home clears both flags, while opening or closing the popup sets ShowRate, which blocks
 * further opens until home is reached again. Opening is deferred to a frame-end callback and is
 * skipped while the shop is active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using ConfigDTO;
using Service;

public class RewardCoinPopup : IPopup
{
    public static bool ShowRate = false;

    [SerializeField] private UpgradeAd upgradeAd;
    [SerializeField] private TMP_Text earned;
    [SerializeField] private TMP_Text toEarn;
    [SerializeField] private TMP_Text noThanks;

    private static int CoinMultiplier = 2;

    private int moneyEarnedInLevel = 0;
    public static bool HasShownReward = false;

    private bool reachedHome = false;
    private int levelCleared = 0;

    public override void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        EventsController.OnReachHomeEvent += HomeReach;
    }

    private void OnDisable()
    {
        EventsController.OnReachHomeEvent -= HomeReach;
    }

    public override void OnCloseForOtherPopup()
    {
    }

    [Button]
    private void ShowRewardCoinPopup()
    {
        this.LateCallFrameEnd(() =>
        {
            if (Singleton<ShopUI>.Instance.gameObject.activeSelf == false)
            {
                HasShownReward = true;
                // HasShownReward is set even when this check stops the popup from opening.
                if (ShowRate) return;
                OpenPopup();
                ShowRate = true;
            }
        });
    }

    private void HomeReach()
    {
        RewardCoinPopup.HasShownReward = false;
        RewardCoinPopup.ShowRate = false;
        reachedHome = true;
    }

    public override void OnPopupOpen()
    {
        moneyEarnedInLevel = PlayerPrefs.GetInt(Constants.MoneyEarned);

        // The ad count comes from the saved level earnings and is read before SaveMultiplier
        // credits the bonus.
        upgradeAd.AdCount = moneyEarnedInLevel * 3;

        SaveMultiplier();
        levelCleared = (PlayerPrefs.GetInt(Constants.LevelCleared) + 1);
        UpdateInfo();
    }

    private void SaveMultiplier()
    {
        // With the multiplier at 2, 4000 earned gives 4000, which is not below the earned amount,
        // so 4000 is credited. An amount of 20000 is capped to 15000.
        long check = (PlayerPrefs.GetInt(Constants.MoneyEarned)) * (CoinMultiplier-1);

        if (check < (PlayerPrefs.GetInt(Constants.MoneyEarned)))
            check = PlayerPrefs.GetInt(Constants.MoneyEarned);

        if (check > 15000)
            check = 15000;

        PPController.AddCoin((int)check);
    }

    public override void OnPopupClose()
    {
        UpdateInfo();

        // After reaching home, closing also runs DoUpgrade, which sets both flags again and hides
        // the earn and decline texts where they are assigned.
        if (reachedHome == true)
        {
            DoUpgrade(0);

            if (toEarn)
                toEarn.gameObject.SetActive(false);
            if (noThanks)
                noThanks.gameObject.SetActive(false);
        }
    }

    private void UpdateInfo()
    {
        upgradeAd.CheckButton();
    }

    public void OnTakeRewardPressed()
    {
        // The pop-up closes only in the ad callback; the coins were credited when it opened.
        GameService.Instance.Ads.ShowVideoAd(ok => { if (ok) DoUpgrade(0); });
    }

    public void OnNoThanksPressed()
    {
        DoUpgrade(0);
    }

    public override void DoUpgrade(int index)
    {
        ShowRate = true;
        HasShownReward = true;

        ClosePopup();
    }
}

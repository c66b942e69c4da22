/*
 * Market popup that trades bark (the rock count in PPController) for coins in two ways: a full buy
 * costing 7000, and a buy costing 3500 that goes through the video ad path and pays out in
 * OnSawVideoAd. OnPopupOpen loads the stored ad multiplier and calls UpdateInfo, which recomputes
 * both coin amounts and writes prices and rewards in the current language's number format. The buy
 * handlers pay the coin amounts cached by UpdateInfo, so it must run before a purchase, and each
 * successful purchase calls it again. The first ad purchase made before the tutorial ends also
 * finishes the tutorial.
 */
using Coffee.UIEffects;
using I2.Loc;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Random = UnityEngine.Random;


public class MarketPopupUI : IPopup
{
    /// <summary>
    /// Static, so every instance shares it; it is reloaded from the "adMult" key each time a popup
    /// opens and saved there after each ad reward.
    /// </summary>
    private static int adMultplier;

    [Header("Ignore this if not using Ads")]
    public Button adBuyButton;
    public TMP_Text rockAdText;
    public TMP_Text coinAdText;
    public TMP_Text multiplierText;

    [Space]
    public Button fullBuyButton;
    public TMP_Text rockFullText;
    public TMP_Text coinFullText;
    [SerializeField] private Image bg;
    [SerializeField, Header("Tutorial")] private GameObject tutorialHand;
    [SerializeField] private Transform playerTransform;
    private bool isRunning;

    private int adCoinVal;
    private int fullCoinVal;

    public void ReadyTutorial(bool enable)
    {
        tutorialHand.SetActive(enable);
    }
    public override void OnPopupOpen()
    {
        base.OnPopupOpen();
        // Defaults to 1 when nothing is saved, so the first ad buy shows x1.
        adMultplier = PlayerPrefs.GetInt("adMult", 1);
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        adCoinVal = GameManager.Instance.CalculateCoinWithMultiplier(GameManager.BaseCoinsAdMarket);
        fullCoinVal = GameManager.Instance.CalculateCoinWithMultiplier(GameManager.BaseCoinsFullMarket);

        // Full price in rock; the ad price shown is half, 7000 / 2 = 3500, matching the amount
        // GiveAdReward checks.
        int rock = 7000;

        // Index 1 uses the Vietnam formatters, and any index other than 0 or 1 uses the Chinese
        // ones.
        if (GlobalLocalization.CurrentLanguageIndex == 0)
        {
            rockFullText.text = rock.ToString();
            rockAdText.text = (rock / 2).ToString();
            multiplierText.text = $"x{adMultplier}";
            coinFullText.text = $"-{Helper.FormatNumber(fullCoinVal)}";
            coinAdText.text = $"-{Helper.FormatNumber(adCoinVal)}";
        }
        else if (GlobalLocalization.CurrentLanguageIndex == 1)
        {
            rockFullText.text = FormatHelper.GetVietnamNumberFormat(rock);
            rockAdText.text = FormatHelper.GetVietnamNumberFormat(rock / 2);
            multiplierText.text = $"x{adMultplier}";
            coinFullText.text = $"-{FormatHelper.FormatTo999VN(fullCoinVal)}";
            coinAdText.text = $"-{FormatHelper.FormatTo999VN(adCoinVal)}";
        }
        else
        {
            rockFullText.text = FormatHelper.GetChineseNumberFormat(rock);
            rockAdText.text = FormatHelper.GetChineseNumberFormat(rock / 2);
            multiplierText.text = $"x{adMultplier}";
            coinFullText.text = $"-{FormatHelper.FormatTo999CH(fullCoinVal)}";
            coinAdText.text = $"-{FormatHelper.FormatTo999CH(adCoinVal)}";
        }
    }

    public void OnAdBuyPressed()
    {
        UpgradeWithVideo(0, "Market");
    }

    private void GiveAdReward()
    {
        if (PPController.GetRockCount() >= 3500)
        {
            PPController.BulkDepositRock(-3500);
            PPController.AddCoin(adCoinVal);
            MessageManager.Instance.AddMessage($"<color=#75DFFF>x{adMultplier} Coins Bought!", 1);
            // The message above shows the value before this increment; the new value is then saved
            // and redrawn by UpdateInfo.
            adMultplier += 1;
            PlayerPrefs.SetInt("adMult", adMultplier);
            UpdateInfo();
            AnalyticsManager.Instance.LogEvent("InAppPurchases & Achievements : Core Mechanics - Market Coins", "AdBuy");

            if (GameManager.TutorialFinished == false)
            {
                ClosePopup();
                GameManager.TutorialFinished = true;
                MyanimalAi[] trappedAnimalsLeft = AnimalManager.Instance.GetTrappedAnimalsLeft();
                // Activates at most the first two trapped animals: with 5 left, two are activated;
                // with 1 left, only that one.
                for (int i = 0; i < Mathf.Min(2, trappedAnimalsLeft.Length); i++)
                    trappedAnimalsLeft[i].Activate();

                playerTransform.GetComponentInChildren<Shovel>().Weapon.IsUnlocked = true;
            }  
        }
        else
        {
            MessageManager.Instance.AddMessage("Need 3500 bark!<sprite=26>", 0);
        }
    }

    public void OnFullBuyPressed()
    {
        if (PPController.GetRockCount() >= 7000)
        {
            PPController.BulkDepositRock(-7000);
            PPController.AddCoin(fullCoinVal);
            UpdateInfo();
        }
        else
        {
            MessageManager.Instance.AddMessage("Need 7000 bark!<sprite=26>", 0);
        }
    }

    public override void OnSawVideoAd()
    {
        GiveAdReward();
    }

    public override void DoUpgrade(int index)
    {
    }
}

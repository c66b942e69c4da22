/*
 * Shows the town hall's level and the price of its next upgrade, and upgrades it either for coins
 * or after a rewarded video. SetInfo reads the level from the user's progress and the price from
 * the asset table. While a further upgrade exists it shows the upgrade panel and ad button; at the
 * last level it hides them. DoUpgrade raises the level, fires the level-up event, plays a sound,
 * refreshes the display and then asks the ad service whether to show an interstitial.
 */
using System;
using Melvavan;
using Service;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class TownHallPopupUI : IPopup
{
    [SerializeField] private TMP_Text levelText;
    [SerializeField] private TMP_Text priceText;
    [SerializeField] private CanvasGroup levelUpHolder;
    [SerializeField] private UpgradeAd adUpgrade;
    
    public override void OnPopupOpen()
    {
        SetInfo();
    }
    
    private void SetInfo()
    {
        int level = GameManager.User.GetUserProgress.GetBaseLevel(BaseType.PlayerTownHall);
        levelText.text = level.ToString();
        // The price stored at index level is the one shown for the next upgrade.
        int upgradeCost = AssetManager._Current.townHall.upgrades[level].Price;
        // With five upgrade entries, levels 0 to 3 show the panel and level 4 hides it.
        if (level < AssetManager._Current.townHall.upgrades.Count - 1)
        {
            levelUpHolder.alpha = 1;
            levelUpHolder.blocksRaycasts = true;
            priceText.text = upgradeCost.ToString();
            // coinCost[0] colors an affordable price and coinCost[1] one the player cannot pay.
            priceText.color = AssetManager._Current.coinCost[PPController.GetItem(PPKeys.Coin) >= upgradeCost ? 0 : 1];
            adUpgrade.AddButtonListener("TownHall");
            adUpgrade.descText.text = upgradeCost.ToString();
        }
        else
        {
            levelUpHolder.alpha = 0;
            levelUpHolder.blocksRaycasts = false;
            adUpgrade.Deactivate();
        }
    }

    public void OnButtonPressed()
    {
        if (PPController.GetItem(PPKeys.Coin) >= AssetManager._Current.townHall.GetNextUpgradeCost())
        {
            // The cost is taken as a negative coin amount before the level is raised.
            PPController.AddCoin(-AssetManager._Current.townHall.GetNextUpgradeCost());
            DoUpgrade(0);
        }
        else
        {
            SoundPlayer.Play(SoundPlayer.sfx.Failure);
        }
    }

    /// <summary>
    /// A watched video upgrades without any coin charge.
    /// </summary>
    public override void OnSawVideoAd()
    {
        DoUpgrade(0);
    }

    public override void DoUpgrade(int index)
    {
        GameManager.User.GetUserProgress.UpgradeBase(BaseType.PlayerTownHall);
        EventsController.RaiseTownHallLevelUpEvent();
        SoundPlayer.Play(SoundPlayer.sfx.LevelUp);
        SetInfo();
        // Whatever TapRewardAB holds, the upgrade ends with the same interstitial check.
        if (string.Equals(Advertisement._Current.TapRewardAB, "test"))
        {
            var rndTest = Random.Range(0, 2);
            if (rndTest == 1)
            {
                // Interestial
                GameService.Instance.Ads.CheckToShowInterstitialAd();
            }
            else
            {
                GameService.Instance.Ads.CheckToShowInterstitialAd();   
            }
        }
        else
        {
            GameService.Instance.Ads.CheckToShowInterstitialAd();   
        }
    }
}

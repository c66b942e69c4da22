/*
 * Shows a watch tower's level and next upgrade price and upgrades it for coins or after a rewarded
 * video. The level, price lookup and level-up event all use the popup's inherited baseType. The ad
 * button is held as a GameObject whose UpgradeAd is fetched on each refresh. After every upgrade
 * the display is rebuilt and an interstitial check follows.
 */
using System;
using Melvavan;
using Service;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class WatchTowerPopupUI : IPopup
{
    [SerializeField] private TMP_Text levelText;
    [SerializeField] private TMP_Text priceText;
    [SerializeField] private CanvasGroup levelUpHolder;
    [SerializeField] private GameObject adUpgrade;
    
    private PPKeys levelKey;

    public override void Awake()
    {
        base.Awake();
    }
    
    public override void OnPopupOpen()
    {
        SetInfo();
    }

    public void OnButtonPressed()
    {
        // Both the test and the charge call GetNextUpgradeCost(baseType), so the amount taken
        // matches the amount tested.
        if (PPController.GetItem(PPKeys.Coin) >= AssetManager._Current.watchTower.GetNextUpgradeCost(baseType))
        {
            PPController.AddCoin(-AssetManager._Current.watchTower.GetNextUpgradeCost(baseType));
            DoUpgrade(0);
        }
        else
        {
            SoundPlayer.Play(SoundPlayer.sfx.Failure);
        }
    }

    private void SetInfo()
    {
        int level = GameManager.User.GetUserProgress.GetBaseLevel(baseType);
        levelText.text = level.ToString();
        int upgradeCost = AssetManager._Current.watchTower.upgrades[level].Price;
        // With four upgrade entries, levels 0 to 2 show the panel and level 3 hides it.
        if (level < AssetManager._Current.watchTower.upgrades.Count - 1)
        {
            levelUpHolder.alpha = 1;
            levelUpHolder.blocksRaycasts = true;
            priceText.text = upgradeCost.ToString();
            // coinCost[0] colors an affordable price and coinCost[1] one the player cannot pay.
            priceText.color = AssetManager._Current.coinCost[PPController.GetItem(PPKeys.Coin) >= upgradeCost ? 0 : 1];

            // The adUpgrade object must carry an UpgradeAd component for this lookup to work.
            UpgradeAd ad = adUpgrade.GetComponent<UpgradeAd>();
            ad.descText.text = $"{upgradeCost}";
            ad.AddButtonListener("WatchTower");
        }
        else
        {
            levelUpHolder.alpha = 0;
            levelUpHolder.blocksRaycasts = false;

            adUpgrade.GetComponent<UpgradeAd>().Deactivate();
        }
    }

    public override void DoUpgrade(int index)
    {
        GameManager.User.GetUserProgress.UpgradeBase(baseType);
        // The event carries baseType so listeners can tell which tower rose.
        EventsController.RaiseWatchTowerLevelUpEvent(baseType);
        SoundPlayer.Play(SoundPlayer.sfx.LevelUp);
        SetInfo();
        // Whatever BaseRewardAB holds, the upgrade ends with the same interstitial check.
        if (string.Equals(Advertisement._Current.BaseRewardAB, "test"))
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

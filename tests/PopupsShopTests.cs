using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ConfigDTO;
using Service;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public abstract class PopupTest : EngineTest
{
    protected readonly List<string> msgs = new List<string>();
    protected Ads ads;
    protected AudioSource upgradeSound, failSound;
    protected readonly Color cheap = Color.green, dear = Color.red;
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    protected PopupTest()
    {
        GameManager.User = new UserAccount();
        Advertisement.ConsentStatus = MaxSdkBase.ConsentFlowUserGeography.Unknown;
        EventsController.OnSendMsgEvent += OnMsg;
        var go = new GameObject("Services");
        go.SetActive(false);
        ads = go.AddComponent<Ads>();
        ads.enable = true;
        ads.noAdsPopup = new GameObject("NoAds");
        go.AddComponent<GameService>();
        go.SetActive(true);
        var audio = new GameObject("Audio").AddComponent<AudioManager>();
        Set(audio, "upgrade", upgradeSound = Make<AudioSource>());
        audio.buttonAS = failSound = Make<AudioSource>();
    }

    void OnMsg(string m, int t) => msgs.Add(m);

    public override void Dispose()
    {
        EventsController.OnSendMsgEvent -= OnMsg;
        base.Dispose();
    }

    protected static void Set(object o, string field, object value)
    {
        for (var t = o.GetType(); ; t = t.BaseType)
        {
            var f = t.GetField(field, BF | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(o, value); return; }
        }
    }

    protected static object Call(object o, string method) => o.GetType().GetMethod(method, BF).Invoke(o, null);

    protected static T Make<T>(Transform parent = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    protected static Sprite Sprite() => UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

    protected static T Popup<T>(Action<T> set) where T : IPopup
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.AddComponent<CanvasGroup>().alpha = 0;
        var p = go.AddComponent<T>();
        set(p);
        go.SetActive(true);
        return p;
    }

    protected static UpgradeAd AdButton(Component popup, Sprite plain = null, Sprite ad = null)
    {
        var go = new GameObject("Ad");
        go.SetActive(false);
        go.transform.SetParent(popup.transform);
        go.AddComponent<Button>();
        var u = go.AddComponent<UpgradeAd>();
        u.descText = Make<TextMeshPro>(go.transform);
        Set(u, "switchButton", go.AddComponent<Image>());
        Set(u, "defaultButtton", plain ?? Sprite());
        Set(u, "adButton", ad ?? Sprite());
        go.SetActive(true);
        return u;
    }

    protected static CanvasGroup Group(Component c) => c.GetComponent<CanvasGroup>();

    protected static int Coins => PPController.GetItem(PPKeys.Coin);

    protected void Assets(params int[] prices)
    {
        var go = new GameObject("Assets");
        go.SetActive(false);
        var a = go.AddComponent<AssetManager>();
        a.townHall = new BuildingUpgradeAsset { baseType = BaseType.PlayerTownHall, upgrades = prices.Select(p => new UpgradeEntry { Price = p }).ToList() };
        a.watchTower = new BuildingUpgradeAsset { baseType = BaseType.WatchTower, upgrades = prices.Select(p => new UpgradeEntry { Price = p }).ToList() };
        a.coinCost = new[] { cheap, dear };
        a.heroSpecs = new[] { new HeroSpec { isActive = true }, new HeroSpec(), new HeroSpec { isActive = true } };
        go.AddComponent<Advertisement>();
        go.SetActive(true);
    }

    protected TMP_Text level, price;
    protected CanvasGroup holder;
    protected UpgradeAd adUpgrade;

    protected TownHallPopupUI TownHall(Sprite plain = null, Sprite ad = null) => Popup<TownHallPopupUI>(p =>
    {
        Set(p, "levelText", level = Make<TextMeshPro>(p.transform));
        Set(p, "priceText", price = Make<TextMeshPro>(p.transform));
        Set(p, "levelUpHolder", holder = Make<CanvasGroup>(p.transform));
        Set(p, "adUpgrade", adUpgrade = AdButton(p, plain, ad));
    });

    protected WatchTowerPopupUI WatchTower() => Popup<WatchTowerPopupUI>(p =>
    {
        p.baseType = BaseType.WatchTower;
        Set(p, "levelText", Make<TextMeshPro>(p.transform));
        Set(p, "priceText", Make<TextMeshPro>(p.transform));
        Set(p, "levelUpHolder", Make<CanvasGroup>(p.transform));
        Set(p, "adUpgrade", AdButton(p).gameObject);
    });

    protected Button[] skinButtons;
    protected GameObject[] bought;

    protected static void Shelf(params string[] products)
    {
        var store = new GameObject("Store");
        store.SetActive(false);
        Set(store.AddComponent<Store>(), "InappProducts", products.ToList());
        store.SetActive(true);
        Engine.Step();
    }

    protected ShopUI Shop() => Popup<ShopUI>(s =>
        {
            skinButtons = Enumerable.Range(0, 10).Select(i => { var b = Make<Button>(s.transform); Make<TextMeshPro>(b.transform); return b; }).ToArray();
            bought = Enumerable.Range(0, 10).Select(i => new GameObject("Bought" + i)).ToArray();
            Set(s, "buttons", skinButtons);
            Set(s, "buySkins", bought);
            Set(s, "icons", Enumerable.Range(0, 10).Select(i => Sprite()).ToArray());
            Set(s, "shopButton", Make<Image>().gameObject);
            Set(s, "removeAdButton", Make<CanvasGroup>());
        });

    protected static string Label(Button b) => b.GetComponentInChildren<TMP_Text>(true).text;
}

public class PopupBaseTests : PopupTest
{
    [Fact]
    public void OpeningShowsThePopupClosesTheOtherAndTheVideoUpgradeRunsAfterTheAd()
    {
        Assets(100, 200, 300);
        PPController.SetItem(PPKeys.Coin, 1000);
        var hall = TownHall();
        var tower = WatchTower();
        hall.OpenPopup();
        Assert.Equal((1f, true, true), (Group(hall).alpha, Group(hall).interactable, Group(hall).blocksRaycasts));
        Assert.Equal("0", level.text);
        tower.OpenPopup();
        Assert.Equal((0f, false), (Group(hall).alpha, Group(hall).blocksRaycasts));
        Assert.Equal(1f, Group(tower).alpha);

        tower.UpgradeWithVideo(0, "WatchTower");
        Assert.Equal(0, GameManager.User.GetUserProgress.GetBaseLevel(BaseType.WatchTower));
        Engine.Step();
        Assert.Equal(1, GameManager.User.GetUserProgress.GetBaseLevel(BaseType.WatchTower));
        Assert.Equal(1000, Coins);

        ads.enable = false;
        tower.UpgradeWithVideo(0, "WatchTower");
        Engine.Step();
        Assert.Equal(1, GameManager.User.GetUserProgress.GetBaseLevel(BaseType.WatchTower));
    }

    [Fact]
    public void OpenShopOpensTheShopUnlessOneIsOpen()
    {
        var ui = new GameObject("UI").AddComponent<UIManager>();
        var shop = Shop();
        Set(ui, "shopUI", shop);
        ui.OpenShop();
        Assert.True(ui.opened);
        Assert.Equal(1f, Group(shop).alpha);
        shop.Close();
        Assert.False(ui.opened);
        Assert.Equal(0f, Group(shop).alpha);
        ui.opened = true;
        ui.OpenShop();
        Assert.Equal(0f, Group(shop).alpha);
    }
}

public class MarketTests : PopupTest
{
    TMP_Text rockAd, coinAd, mult, rockFull, coinFull;
    MyanimalAi[] animals;
    Weapon shovel = new Weapon();

    MarketPopupUI Market()
    {
        new GameObject("GM").AddComponent<GameManager>();
        new GameObject("Base").AddComponent<BaseController>();
        new GameObject("Msg").AddComponent<MessageManager>();
        new GameObject("Analytics").AddComponent<AnalyticsManager>();
        var zoo = new GameObject("Animals");
        zoo.SetActive(false);
        animals = new[] { Make<MyanimalAi>(), Make<MyanimalAi>(), Make<MyanimalAi>() };
        Set(zoo.AddComponent<AnimalManager>(), "animals", animals);
        zoo.SetActive(true);
        var player = new GameObject("Player");
        Make<Shovel>(player.transform).Weapon = shovel;
        return Popup<MarketPopupUI>(p =>
        {
            p.rockAdText = rockAd = Make<TextMeshPro>();
            p.coinAdText = coinAd = Make<TextMeshPro>();
            p.multiplierText = mult = Make<TextMeshPro>();
            p.rockFullText = rockFull = Make<TextMeshPro>();
            p.coinFullText = coinFull = Make<TextMeshPro>();
            Set(p, "tutorialHand", new GameObject("Hand"));
            Set(p, "playerTransform", player.transform);
        });
    }

    [Theory]
    [InlineData(0, "7000", "3500", "-30k", "-15k")]
    [InlineData(1, "7.000", "3.500", "-30K", "-15K")]
    [InlineData(2, "7,000", "3,500", "-3万", "-1.5万")]
    public void PricesShowInTheLanguagesNumberFormat(int language, string full, string half, string coinsFull, string coinsAd)
    {
        PlayerPrefs.SetInt("adMult", 30);
        GlobalLocalization.CurrentLanguageIndex = language;
        try
        {
            Market().OpenPopup();
            Assert.Equal((full, half, coinsFull, coinsAd, "x30"), (rockFull.text, rockAd.text, coinFull.text, coinAd.text, mult.text));
        }
        finally { GlobalLocalization.CurrentLanguageIndex = 0; }
    }

    [Fact]
    public void AdBuyTradesBarkAfterTheAdAndTheFirstPurchaseEndsTheTutorial()
    {
        PPController.SetItem(PPKeys.Coin, 0);
        var market = Market();
        PPController.BulkDepositRock(4000);
        market.OpenPopup();
        market.OnAdBuyPressed();
        Assert.Equal(4000, PPController.GetRockCount());
        Engine.Step();
        Assert.Equal((500, 500), (PPController.GetRockCount(), Coins));
        Assert.Equal("<color=#75DFFF>x1 Coins Bought!", msgs.Single());
        Assert.Equal((2, "x2"), (PlayerPrefs.GetInt("adMult"), mult.text));
        Assert.True(GameManager.TutorialFinished);
        Assert.Equal(0f, Group(market).alpha);
        Assert.Equal(new[] { true, true, false }, animals.Select(a => a.isActive));
        Assert.True(shovel.IsUnlocked);

        market.OpenPopup();
        market.OnAdBuyPressed();
        Engine.Step();
        Assert.Equal("Need 3500 bark!<sprite=26>", msgs.Last());
        Assert.Equal((500, 500), (PPController.GetRockCount(), Coins));
    }

    [Fact]
    public void FullBuyTradesSevenThousandBark()
    {
        PPController.SetItem(PPKeys.Coin, 0);
        var market = Market();
        PPController.BulkDepositRock(8000);
        market.OpenPopup();
        market.OnFullBuyPressed();
        Assert.Equal((1000, 1000), (PPController.GetRockCount(), Coins));
        market.OnFullBuyPressed();
        Assert.Equal("Need 7000 bark!<sprite=26>", msgs.Last());
        Assert.False(GameManager.TutorialFinished);
    }
}

public class UpgradeTests : PopupTest
{
    [Fact]
    public void TownHallUpgradeChargesGoldButTheAdUpgradeIsFree()
    {
        Assets(100, 200, 300);
        PPController.SetItem(PPKeys.Coin, 150);
        var hall = TownHall();
        hall.OpenPopup();
        Assert.Equal(("0", "100", cheap, "100"), (level.text, price.text, price.color, adUpgrade.descText.text));
        hall.OnButtonPressed();
        Assert.Equal((50, "1", "200", dear), (Coins, level.text, price.text, price.color));
        Assert.True(upgradeSound.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("showAdCount"));

        adUpgrade.GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Equal((50, "2"), (Coins, level.text));
        Assert.Equal((0f, false), (holder.alpha, holder.blocksRaycasts));
        Assert.False(adUpgrade.GetComponent<Button>().interactable);
        upgradeSound.Stop();
        PPController.SetItem(PPKeys.Coin, 0);
        hall.OnButtonPressed();
        Assert.True(failSound.isPlaying);
        Assert.Equal((0, "2", false), (Coins, level.text, upgradeSound.isPlaying));
    }

    [Theory]
    [InlineData(MaxSdkBase.ConsentFlowUserGeography.Unknown, false)]
    [InlineData(MaxSdkBase.ConsentFlowUserGeography.NotDetermined, true)]
    public void AdButtonShowsTheAdSpriteByConsent(MaxSdkBase.ConsentFlowUserGeography consent, bool ad)
    {
        Assets(100, 200);
        Advertisement.ConsentStatus = consent;
        Sprite plain = Sprite(), adSprite = Sprite();
        TownHall(plain, adSprite);
        Assert.Equal(ad, adUpgrade.CheckForAd());
    }
}

public class RewardAndRebuildTests : PopupTest
{
    UpgradeAd ad;

    RewardCoinPopup Reward()
    {
        RewardCoinPopup.HasShownReward = RewardCoinPopup.ShowRate = false;
        return Popup<RewardCoinPopup>(p => Set(p, "upgradeAd", ad = AdButton(p)));
    }

    [Fact]
    public void RewardShowsAtFrameEndOnceUntilHomeNeverOverTheShop()
    {
        PlayerPrefs.SetInt(Constants.MoneyEarned, 400);
        PPController.SetItem(PPKeys.Coin, 0);
        var shop = Shop();
        Assert.Same(shop, Singleton<ShopUI>.Instance);
        var reward = Reward();
        Call(reward, "ShowRewardCoinPopup");
        Engine.Step();
        Assert.Equal(0f, Group(reward).alpha);
        shop.gameObject.SetActive(false);
        Call(reward, "ShowRewardCoinPopup");
        Assert.Equal(0f, Group(reward).alpha);
        Engine.Step();
        Assert.Equal((1f, 400, "1200"), (Group(reward).alpha, Coins, ad.descText.text));
        reward.OnNoThanksPressed();
        Call(reward, "ShowRewardCoinPopup");
        Engine.Step();
        Assert.Equal(0f, Group(reward).alpha);
        EventsController.RaiseReachHomeEvent();
        Call(reward, "ShowRewardCoinPopup");
        Engine.Step();
        Assert.Equal((1f, 800), (Group(reward).alpha, Coins));
        reward.OnTakeRewardPressed();
        Assert.Equal((1f, 800), (Group(reward).alpha, Coins));
        Engine.Step();
        Assert.Equal((0f, 800), (Group(reward).alpha, Coins));
    }

    [Theory]
    [InlineData(400, 400)]
    [InlineData(20000, 15000)]
    public void OpeningCreditsTheEarnedCoinsUpTo15000(int earned, int credit)
    {
        PlayerPrefs.SetInt(Constants.MoneyEarned, earned);
        PPController.SetItem(PPKeys.Coin, 0);
        Reward().OpenPopup();
        Assert.Equal(credit, Coins);
    }

    [Theory]
    [InlineData(1, 0, 8f)]
    [InlineData(1, 30, 6f)]
    [InlineData(2, 19, 9f)]
    [InlineData(0, 99, 5f)]
    public void RebuildNoThanksShowsAfterTheDelayForFallsAndLevel(int falls, int cleared, float delay)
    {
        PlayerPrefs.SetInt(Constants.LevelCleared, cleared);
        var noThanks = Make<TextMeshPro>();
        noThanks.gameObject.SetActive(false);
        var popup = Popup<RebuildBasePopup>(p => { Set(p, "upgradeAd", ad = AdButton(p)); Set(p, "noThanks", noThanks); });
        for (var i = 0; i < falls; i++)
            EventsController.RaisePlayerBaseFallEvent();
        popup.ShowRebuildPopup();
        Assert.Equal((1f, 3), (Group(popup).alpha, ad.AdCount));
        Engine.RunFor(delay - 0.1f);
        Assert.False(noThanks.gameObject.activeSelf);
        Engine.RunFor(0.2f);
        Assert.True(noThanks.gameObject.activeSelf);
    }

    [Fact]
    public void RebuildRunsAfterTheAdAndNoThanksCloses()
    {
        new GameObject("Stack").AddComponent<StackManager>();
        var popup = Popup<RebuildBasePopup>(p => Set(p, "upgradeAd", ad = AdButton(p)));
        var rebuilt = 0;
        Action onRebuild = () => rebuilt++;
        EventsController.OnRebuildAllBaseEvent += onRebuild;
        try
        {
            popup.ShowRebuildPopup();
            popup.OnRebuildPressed();
            Assert.Equal(0, rebuilt);
            Engine.Step();
            Assert.Equal(1, rebuilt);
            popup.OnNoThanksPressed();
            Assert.Equal(0f, Group(popup).alpha);
        }
        finally { EventsController.OnRebuildAllBaseEvent -= onRebuild; }
    }
}

public class ShopTests : PopupTest
{
    readonly List<(string, bool)> purchases = new List<(string, bool)>();
    void OnPurchase(string id, bool ok) => purchases.Add((id, ok));
    public ShopTests() { Store.OnPurchaseComplete += OnPurchase; GameConfigs.configs.PopUpAdAfterDedicatedWaves = 2; }
    public override void Dispose() { Store.OnPurchaseComplete -= OnPurchase; GameConfigs.configs.PopUpAdAfterDedicatedWaves = 0; base.Dispose(); }

    [Fact]
    public void RemoveAdPopupShowsOnRequestBuysAndClosesOnPurchase()
    {
        Shelf(Store.DEFAULT_REMOVE_AD);
        var popup = Popup<RemoveAdPopupUI>(p => { });
        popup.ClosePopup();
        popup.OpenPopup();
        Assert.False(popup.gameObject.activeSelf);
        popup.ShowPopup();
        popup.OpenPopup();
        Engine.RunFor(1.5f);
        Assert.True(popup.gameObject.activeSelf);
        popup.BuyRemoveAd();
        Assert.Equal((Store.DEFAULT_REMOVE_AD, false), purchases.Last());
        Assert.True(popup.gameObject.activeSelf);
        UnityPurchasing.MarkBought(Store.DEFAULT_REMOVE_AD);
        popup.BuyRemoveAd();
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void RemoveAdPopupClosesItselfWhenTheConfigIsZero()
    {
        GameConfigs.configs.PopUpAdAfterDedicatedWaves = 0;
        var popup = Popup<RemoveAdPopupUI>(p => { });
        Engine.RunFor(0.9f);
        Assert.True(popup.gameObject.activeSelf);
        Engine.RunFor(0.2f);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void SkinButtonsFollowTheSavedSkinsAndBoughtProducts()
    {
        GameData.CurrentSkin = 2;
        GameData.PlayerSkin = 1;
        Shelf(Store.DEFAULT_REMOVE_AD, Store.REMOVE_ADS_1);
        UnityPurchasing.MarkBought(Store.REMOVE_ADS_1);
        var shop = Shop();
        Engine.Step();
        Assert.Equal((Constants.Select, Constants.Used), (Label(skinButtons[1]), Label(skinButtons[2])));
        Assert.Equal((true, false, false, true), (skinButtons[5].gameObject.activeSelf, bought[5].activeSelf, skinButtons[6].gameObject.activeSelf, bought[6].activeSelf));

        shop.SelectSkin(4);
        Assert.Equal((Constants.Select, Constants.Used, 4, 4), (Label(skinButtons[2]), Label(skinButtons[4]), GameData.CurrentSkin, PlayerPrefs.GetInt(ShopUI.LastSelectSkin)));

        PlayerPrefs.SetInt("TryUseSkin", 3);
        shop.UnlockAd(3);
        Assert.Equal(4, GameData.CurrentSkin);
        Engine.Step();
        Assert.Equal((3, false), (GameData.CurrentSkin, PlayerPrefs.HasKey("TryUseSkin")));

        UnityPurchasing.MarkBought(Store.DEFAULT_REMOVE_AD);
        Store.Buy(Store.DEFAULT_REMOVE_AD);
        Store.Buy(Store.REMOVE_ADS_1);
        Assert.Equal((false, true, 1, 1), (skinButtons[5].gameObject.activeSelf, bought[5].activeSelf, PlayerPrefs.GetInt(Constants.RemoveAds), PlayerPrefs.GetInt(Constants.NoShopAdsRemove)));
    }

    [Fact]
    public void ChoosingASkinSavesItClosesAndReportsAChange()
    {
        Assets(100);
        var log = new List<string>();
        Action<string, string, LogType> onLog = (m, st, t) => log.Add(m);
        Application.logMessageReceived += onLog;
        try
        {
            new GameObject("Net").AddComponent<Net>();
            var shop = Shop();
            Button[] buttons = null;
            var popup = Popup<SkinSelectPopup>(p =>
            {
                Set(p, "buttons", buttons = new[] { Make<Button>(p.transform), Make<Button>(p.transform), Make<Button>(p.transform) });
                Set(p, "shop", shop);
            });
            popup.OpenPopup();
            Assert.Equal(new[] { true, false, true }, buttons.Select(b => b.gameObject.activeSelf));
            popup.SelectSkin(2);
            Assert.Equal((2, 0f), (GameManager.User.GetUserProgress.skinId, Group(popup).alpha));
            Assert.Single(log, m => m.Contains("af_skin_change"));
            popup.OpenPopup();
            popup.SelectSkin(2);
            Assert.Single(log, m => m.Contains("af_skin_change"));
        }
        finally { Application.logMessageReceived -= onLog; }
    }

    [Fact]
    public void MountUpgradeRefillsTheTimerThatRunsOut()
    {
        var timer = Make<Image>();
        var mount = Popup<MountDinoUI>(p => Set(p, "dinoTimer", timer));
        mount.DoUpgrade(0);
        Engine.RunFor(60f, 0.5f);
        Assert.InRange(timer.fillAmount, 0.45f, 0.55f);
        mount.DoUpgrade(0);
        Assert.Equal(1f, timer.fillAmount);
        Engine.RunFor(121f, 0.5f);
        Assert.False(timer.gameObject.activeSelf);
        mount.DoUpgrade(0);
        mount.DisableTimer();
        Assert.False(timer.gameObject.activeSelf);
    }
}

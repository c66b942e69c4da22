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
        go.AddComponent<CanvasGroup>();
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

    protected ShopUI Shop(params string[] products)
    {
        var store = new GameObject("Store");
        store.SetActive(false);
        Set(store.AddComponent<Store>(), "InappProducts", products.ToList());
        store.SetActive(true);
        Engine.Step();
        return Popup<ShopUI>(s =>
        {
            skinButtons = Enumerable.Range(0, 10).Select(i => { var b = Make<Button>(s.transform); Make<TextMeshPro>(b.transform); return b; }).ToArray();
            bought = Enumerable.Range(0, 10).Select(i => new GameObject("Bought" + i)).ToArray();
            Set(s, "buttons", skinButtons);
            Set(s, "buySkins", bought);
            Set(s, "icons", Enumerable.Range(0, 10).Select(i => Sprite()).ToArray());
            Set(s, "shopButton", Make<Image>().gameObject);
            Set(s, "removeAdButton", Make<CanvasGroup>());
        });
    }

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
    }

    [Fact]
    public void WithoutEnoughGoldTheFailureSoundPlays()
    {
        Assets(100, 200);
        PPController.SetItem(PPKeys.Coin, 99);
        var hall = TownHall();
        hall.OpenPopup();
        hall.OnButtonPressed();
        Assert.True(failSound.isPlaying);
        Assert.False(upgradeSound.isPlaying);
        Assert.Equal((99, "0"), (Coins, level.text));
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

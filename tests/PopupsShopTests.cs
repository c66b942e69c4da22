/*
 * Drives the game's popups (building upgrades, market, reward, rebuild, remove-ads, shop and skin
 * pickers) through a stepped engine and checks their visible state, saved values and raised
 * events. PopupsTest builds each popup with Popup<T>, which fills private fields by reflection
 * while the object is inactive and then activates it, so the component's activation callbacks run
 * with the setup already complete. The constructor subscribes to message, purchase and log events
 * and records them into shared lists. Dispose removes those handlers and resets the static config
 * and language values so the next test does not inherit them.
 */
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

public abstract class PopupsTest : EngineTest
{
	/// <summary>
	/// Filled only by the handlers subscribed in the constructor. Tests read the last or single
	/// entry to see what a popup reported.
	/// </summary>
	protected readonly List<string> msgs = new List<string>(), log = new List<string>();
	/// <summary>
	/// One entry per purchase-complete callback, holding the product id and the success flag.
	/// </summary>
	protected readonly List<(string, bool)> buys = new List<(string, bool)>();
	protected Ads ads;
	protected AudioSource lvlUp, fail;
	/// <summary>
	/// Assets stores these as coinCost, with ok at index 0 and no at index 1, so price colours can
	/// be compared against them.
	/// </summary>
	protected Color ok = Color.green, no = Color.red;
	/// <summary>
	/// Assigned by TownHall() so tests can inspect the town hall popup's private parts after
	/// opening it.
	/// </summary>
	protected TMP_Text level, price;
	protected CanvasGroup holder;
	protected UpgradeAd ad;
	/// <summary>
	/// Set by Shop(): ten skin buttons, each with a child text, and one matching marker object per
	/// button.
	/// </summary>
	protected Button[] skins;
	protected GameObject[] bought;

	/// <summary>
	/// xUnit creates a new instance for each test, so this setup runs before every test.
	/// </summary>
	protected PopupsTest()
	{
		GameManager.User = new UserAccount();
		Advertisement.ConsentStatus = 0;
		GameConfigs.configs.PopUpAdAfterDedicatedWaves = 2;
		EventsController.OnSendMsgEvent += OnMsg;
		Store.OnPurchaseComplete += OnBuy;
		Application.logMessageReceived += OnLog;
		var go = new GameObject();
		// The ads object stays inactive until enable and noAdsPopup are set, so its startup sees
		// them.
		go.SetActive(false);
		ads = go.AddComponent<Ads>();
		ads.enable = true;
		ads.noAdsPopup = new GameObject();
		go.AddComponent<GameService>();
		go.SetActive(true);
		var audio = new GameObject().AddComponent<AudioManager>();
		// The level-up source is kept in lvlUp and the button source in fail, so tests can tell
		// whether an upgrade played success or refusal audio.
		Set(audio, "upgrade", lvlUp = Make<AudioSource>());
		audio.buttonAS = fail = Make<AudioSource>();
	}

	/// <summary>
	/// These are named methods rather than lambdas so that Dispose can unsubscribe the same
	/// delegates.
	/// </summary>
	void OnMsg(string m, int t) => msgs.Add(m);
	void OnBuy(string id, bool done) => buys.Add((id, done));
	void OnLog(string m, string s, LogType t) => log.Add(m);

	public override void Dispose()
	{
		EventsController.OnSendMsgEvent -= OnMsg;
		Store.OnPurchaseComplete -= OnBuy;
		Application.logMessageReceived -= OnLog;
		GameConfigs.configs.PopUpAdAfterDedicatedWaves = 0;
		// The market theory changes the language index, so it is reset here for later tests.
		GlobalLocalization.CurrentLanguageIndex = 0;
		base.Dispose();
	}

	/// <summary>
	/// Walks from the runtime type up through its base types and sets the field at every level that
	/// declares it. If no level declares it, nothing happens and no error is raised.
	/// </summary>
	protected static void Set(object o, string field, object value)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
			t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(o, value);
	}

	/// <summary>
	/// SetParent with a null transform leaves the new object at the scene root.
	/// </summary>
	protected static T Make<T>(Component parent = null) where T : Component
	{
		var go = new GameObject();
		go.transform.SetParent(parent?.transform);
		return go.AddComponent<T>();
	}

	protected static Sprite Spr() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

	/// <summary>
	/// Alpha starts at 0, so Alpha() can show whether opening the popup raised it to 1.
	/// </summary>
	protected static T Popup<T>(Action<T> set) where T : Component
	{
		var go = new GameObject();
		go.SetActive(false);
		go.AddComponent<CanvasGroup>().alpha = 0;
		var p = go.AddComponent<T>();
		set(p);
		go.SetActive(true);
		return p;
	}

	/// <summary>
	/// Builds an UpgradeAd child of the popup, with a Button, a description text, an Image for the
	/// switch and two sprites.
	/// </summary>
	protected static UpgradeAd AdButton(Component popup) => Popup<UpgradeAd>(u =>
	{
		u.transform.SetParent(popup.transform);
		u.gameObject.AddComponent<Button>();
		u.descText = Make<TextMeshPro>(u);
		Set(u, "switchButton", u.gameObject.AddComponent<Image>());
		Set(u, "defaultButtton", Spr());
		Set(u, "adButton", Spr());
	});

	protected static float Alpha(Component c) => c.GetComponent<CanvasGroup>().alpha;
	protected static int Coins => PPController.GetItem(PPKeys.Coin);
	protected static int Tower => GameManager.User.GetUserProgress.GetBaseLevel(BaseType.WatchTower);
	/// <summary>
	/// Passing true includes inactive children, so the label is found even when its object is
	/// hidden.
	/// </summary>
	protected static string Label(Button b) => b.GetComponentInChildren<TMP_Text>(true).text;
	protected static void Step() => Engine.Step();

	/// <summary>
	/// Upgrade prices come in order. For example, Assets(100, 200, 300) makes the first upgrade
	/// cost 100. The watch tower shares the same list object as the town hall.
	/// </summary>
	protected void Assets(params int[] prices)
	{
		var a = Popup<AssetManager>(m => m.gameObject.AddComponent<Advertisement>());
		a.townHall = new BuildingUpgradeAsset { upgrades = prices.Select(p => new UpgradeEntry { Price = p }).ToList() };
		a.watchTower = new BuildingUpgradeAsset { baseType = BaseType.WatchTower, upgrades = a.townHall.upgrades };
		a.coinCost = new[] { ok, no };
		// The active flags are true, false, true. The skin-select test expects its three buttons
		// to be shown in that same pattern.
		a.heroSpecs = new[] { new HeroSpec { isActive = true }, new HeroSpec(), new HeroSpec { isActive = true } };
	}

	protected TownHallPopupUI TownHall() => Popup<TownHallPopupUI>(p =>
	{
		Set(p, "levelText", level = Make<TextMeshPro>(p));
		Set(p, "priceText", price = Make<TextMeshPro>(p));
		Set(p, "levelUpHolder", holder = Make<CanvasGroup>(p));
		Set(p, "adUpgrade", ad = AdButton(p));
	});

	protected WatchTowerPopupUI WatchTower() => Popup<WatchTowerPopupUI>(p =>
	{
		p.baseType = BaseType.WatchTower;
		Set(p, "levelText", Make<TextMeshPro>(p));
		Set(p, "priceText", Make<TextMeshPro>(p));
		Set(p, "levelUpHolder", Make<CanvasGroup>(p));
		// adUpgrade receives the button's GameObject here, while TownHall passes the UpgradeAd
		// component itself.
		Set(p, "adUpgrade", AdButton(p).gameObject);
	});

	/// <summary>
	/// After the Store popup is built with the given product ids, one engine step runs, so tests
	/// begin once the store has had a frame.
	/// </summary>
	protected static void Shelf(params string[] products)
	{
		Popup<Store>(s => Set(s, "InappProducts", products.ToList()));
		Step();
	}

	protected ShopUI Shop() => Popup<ShopUI>(s =>
	{
		skins = Enumerable.Range(0, 10).Select(i => { var b = Make<Button>(s); Make<TextMeshPro>(b); return b; }).ToArray();
		bought = skins.Select(b => new GameObject()).ToArray();
		Set(s, "buttons", skins);
		Set(s, "buySkins", bought);
		Set(s, "icons", skins.Select(b => Spr()).ToArray());
		Set(s, "shopButton", Make<Image>().gameObject);
		Set(s, "removeAdButton", Make<CanvasGroup>());
	});
}

public class PopupsBaseTests : PopupsTest
{
	[Fact]
	public void OpenClosesTheOtherPopupAndTheVideoUpgradeRunsAfterTheAd()
	{
		Assets(100, 200, 300);
		PPController.SetItem(PPKeys.Coin, 1000);
		var hall = TownHall();
		var tower = WatchTower();
		hall.OpenPopup();
		var g = hall.GetComponent<CanvasGroup>();
		// After opening, the hall is fully shown and interactive, and its level reads "0".
		Assert.Equal((1f, true, true, "0"), (g.alpha, g.interactable, g.blocksRaycasts, level.text));
		tower.OpenPopup();
		// Opening the tower hides the hall (alpha 0, no raycasts) but leaves the hall's object
		// active.
		Assert.Equal((0f, false, 1f, true), (g.alpha, g.blocksRaycasts, Alpha(tower), hall.gameObject.activeSelf));
		// The video upgrade takes effect only after a step. It raises the tower to 1 without
		// touching the 1000 coins.
		tower.UpgradeWithVideo(0, "WatchTower");
		Assert.Equal(0, Tower);
		Step();
		Assert.Equal((1, 1000), (Tower, Coins));
		// With ads disabled, a second video upgrade leaves the level at 1.
		ads.enable = false;
		tower.UpgradeWithVideo(0, "WatchTower");
		Step();
		Assert.Equal(1, Tower);
		var sent = BaseType.WatchTower;
		EventsController.OnWatchTowerLevelUpEvent += b => sent = b;
		tower.baseType = BaseType.WatchTower2;
		PPController.SetItem(PPKeys.Coin, 150);
		// A paid upgrade with 150 coins costs the first price of 100 and leaves 50. It raises
		// WatchTower2 and reports WatchTower2 in the event.
		tower.OnButtonPressed();
		Assert.Equal((50, 1, BaseType.WatchTower2), (Coins, GameManager.User.GetUserProgress.GetBaseLevel(BaseType.WatchTower2), sent));
	}

	[Fact]
	public void OpenShopOpensTheShopUnlessOneIsOpen()
	{
		var ui = new GameObject().AddComponent<UIManager>();
		var shop = Shop();
		Set(ui, "shopUI", shop);
		ui.OpenShop();
		Assert.Equal((true, 1f), (ui.opened, Alpha(shop)));
		// Closing clears opened, hides the shop and deactivates it.
		shop.Close();
		Assert.Equal((false, 0f, false), (ui.opened, Alpha(shop), shop.gameObject.activeSelf));
		ui.OpenShop();
		Assets(100);
		// Opening another popup closes the shop again.
		WatchTower().OpenPopup();
		Assert.Equal((false, 0f, false), (ui.opened, Alpha(shop), shop.gameObject.activeSelf));
		// When opened is already true, OpenShop leaves the shop hidden.
		ui.opened = true;
		ui.OpenShop();
		Assert.Equal(0f, Alpha(shop));
	}
}

public class PopupsMarketTests : PopupsTest
{
	TMP_Text rockAd, coinAd, mult, rockFull, coinFull;
	MyanimalAi[] animals;
	/// <summary>
	/// The first ad purchase is expected to unlock this weapon, which is held by the Shovel on the
	/// player.
	/// </summary>
	Weapon shovel = new Weapon();

	/// <summary>
	/// Creates the managers that a market purchase touches, three animals and a player carrying the
	/// shovel, then the popup with its five text fields.
	/// </summary>
	MarketPopupUI Market()
	{
		Make<GameManager>();
		Make<BaseController>();
		Make<MessageManager>();
		Make<AnalyticsManager>();
		Popup<AnimalManager>(m => Set(m, "animals", animals = new[] { Make<MyanimalAi>(), Make<MyanimalAi>(), Make<MyanimalAi>() }));
		var player = new GameObject().transform;
		Make<Shovel>(player).Weapon = shovel;
		return Popup<MarketPopupUI>(p =>
		{
			p.rockAdText = rockAd = Make<TextMeshPro>();
			p.coinAdText = coinAd = Make<TextMeshPro>();
			p.multiplierText = mult = Make<TextMeshPro>();
			p.rockFullText = rockFull = Make<TextMeshPro>();
			p.coinFullText = coinFull = Make<TextMeshPro>();
			Set(p, "playerTransform", player);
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
		Market().OpenPopup();
		Assert.Equal((full, half, coinsFull, coinsAd, "x30"), (rockFull.text, rockAd.text, coinFull.text, coinAd.text, mult.text));
	}

	[Fact]
	public void AdBuyTradesBarkAfterTheAdAndTheFirstPurchaseEndsTheTutorial()
	{
		PPController.SetItem(PPKeys.Coin, 0);
		var market = Market();
		PPController.BulkDepositRock(4000);
		market.OpenPopup();
		// The ad buy waits for the ad, so bark is unchanged until the next step.
		market.OnAdBuyPressed();
		Assert.Equal(4000, PPController.GetRockCount());
		Step();
		// 4000 bark minus the 3500 ad price leaves 500, and 500 coins are added.
		Assert.Equal((500, 500, "<color=#75DFFF>x1 Coins Bought!"), (PPController.GetRockCount(), Coins, msgs.Single()));
		// The first purchase sets adMult to 2, finishes the tutorial and closes the popup.
		Assert.Equal((2, "x2", true, 0f), (PlayerPrefs.GetInt("adMult"), mult.text, GameManager.TutorialFinished, Alpha(market)));
		Assert.Equal(new[] { true, true, false }, animals.Select(a => a.isActive));
		Assert.True(shovel.IsUnlocked);
		market.OpenPopup();
		market.OnAdBuyPressed();
		Step();
		// With only 500 bark left, the second ad buy is refused with a need-3500 message.
		Assert.Equal((500, 500, "Need 3500 bark!<sprite=26>"), (PPController.GetRockCount(), Coins, msgs.Last()));
	}

	[Fact]
	public void FullBuyTradesSevenThousandBark()
	{
		PPController.SetItem(PPKeys.Coin, 0);
		var market = Market();
		PPController.BulkDepositRock(8000);
		market.OpenPopup();
		market.OnFullBuyPressed();
		// 8000 bark minus 7000 leaves 1000, and 1000 coins are added at once, with no ad step.
		Assert.Equal((1000, 1000), (PPController.GetRockCount(), Coins));
		market.OnFullBuyPressed();
		// The second press with 1000 bark is refused. Full buys are expected to leave the tutorial
		// unfinished.
		Assert.Equal(("Need 7000 bark!<sprite=26>", false), (msgs.Last(), GameManager.TutorialFinished));
	}
}

public class PopupsUpgradeTests : PopupsTest
{
	[Fact]
	public void TownHallUpgradeChargesGoldButTheAdUpgradeIsFree()
	{
		Assets(100, 200, 300);
		var ups = 0;
		EventsController.OnTownHallLevelUpEvent += () => ups++;
		var hall = TownHall();
		hall.OpenPopup();
		// The next price of 100 is shown in the ok colour, and the ad button's text shows the same
		// amount.
		Assert.Equal(("0", "100", ok, "100"), (level.text, price.text, price.color, ad.descText.text));
		hall.OnButtonPressed();
		// Coins fall from 150 to 50. The next price of 200 turns red because 50 cannot cover it,
		// and the level-up sound plays.
		Assert.Equal((50, "1", "200", no, true), (Coins, level.text, price.text, price.color, lvlUp.isPlaying));
		Assert.Equal(1, PlayerPrefs.GetInt("showAdCount"));
		lvlUp.Stop();
		hall.OnButtonPressed();
		// The refused upgrade plays the fail sound and changes neither coins nor level.
		Assert.Equal((50, "1", true, false), (Coins, level.text, fail.isPlaying, lvlUp.isPlaying));
		ad.GetComponent<Button>().onClick.Invoke();
		Step();
		// The ad upgrade is free. It hides the level-up holder, and each of the two upgrades
		// raised the town hall event.
		Assert.Equal((50, "2", 0f, false, 2), (Coins, level.text, holder.alpha, holder.blocksRaycasts, ups));
		// After use, the ad button is disabled and reports no ad until consent changes and it is
		// re-enabled.
		Assert.False(ad.GetComponent<Button>().interactable || ad.CheckForAd());
		Advertisement.ConsentStatus = MaxSdkBase.ConsentFlowUserGeography.NotDetermined;
		ad.gameObject.SetActive(false);
		ad.gameObject.SetActive(true);
		Assert.True(ad.CheckForAd());
	}
}

public class PopupsRewardTests : PopupsTest
{
	RewardCoinPopup Reward()
	{
		// These flags are static and would otherwise carry over from an earlier test.
		RewardCoinPopup.HasShownReward = RewardCoinPopup.ShowRate = false;
		return Popup<RewardCoinPopup>(p => Set(p, "upgradeAd", ad = AdButton(p)));
	}

	/// <summary>
	/// ShowRewardCoinPopup is non-public, so it is reached by reflection.
	/// </summary>
	void Show(RewardCoinPopup p) => p.GetType().GetMethod("ShowRewardCoinPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p, null);

	[Fact]
	public void RewardShowsAtFrameEndOnceUntilHomeNeverOverTheShop()
	{
		PlayerPrefs.SetInt(Constants.MoneyEarned, 400);
		PPController.SetItem(PPKeys.Coin, 0);
		Make<UIManager>();
		var shop = Shop();
		Assert.Same(shop, Singleton<ShopUI>.Instance);
		var reward = Reward();
		Show(reward);
		Step();
		// This first request before the shop has been opened and closed is expected not to show
		// the reward.
		Assert.Equal(0f, Alpha(reward));
		shop.OpenPopup();
		shop.Close();
		Show(reward);
		Assert.Equal(0f, Alpha(reward));
		Step();
		// The 400 earned is credited. The ad option shows 1200, three times that amount.
		Assert.Equal((1f, 400, "1200"), (Alpha(reward), Coins, ad.descText.text));
		reward.OnNoThanksPressed();
		Assert.Equal((0f, true), (Alpha(reward), reward.gameObject.activeSelf));
		Show(reward);
		Step();
		// Once declined, the reward does not show again until the home event.
		Assert.Equal(0f, Alpha(reward));
		EventsController.RaiseReachHomeEvent();
		PlayerPrefs.SetInt(Constants.MoneyEarned, 20000);
		Show(reward);
		Step();
		// Coins rise from 400 to 15400, an increase of 15000 rather than the 20000 earned.
		Assert.Equal((1f, 15400), (Alpha(reward), Coins));
		reward.OnTakeRewardPressed();
		// Taking the reward closes the popup only after a step, and the coins stay unchanged.
		Assert.Equal((1f, 15400), (Alpha(reward), Coins));
		Step();
		Assert.Equal((0f, 15400), (Alpha(reward), Coins));
	}

	[Theory]
	[InlineData(1, 0, 8f)]
	[InlineData(1, 30, 6f)]
	[InlineData(2, 19, 9f)]
	[InlineData(0, 99, 5f)]
	public void RebuildNoThanksDelayFollowsFallsAndLevelRebuildFollowsTheAd(int falls, int cleared, float delay)
	{
		Make<StackManager>();
		var rebuilt = 0;
		Action onRebuild = () => rebuilt++;
		PlayerPrefs.SetInt(Constants.LevelCleared, cleared);
		var text = Make<TextMeshPro>();
		var noThanks = text.gameObject;
		noThanks.SetActive(false);
		var popup = Popup<RebuildBasePopup>(p => { Set(p, "upgradeAd", ad = AdButton(p)); Set(p, "noThanks", text); });
		for (var i = 0; i < falls; i++)
		{
			EventsController.RaisePlayerBaseFallEvent();
			// Every fall except the last opens and declines the popup, so earlier falls count as
			// seen.
			if (i + 1 < falls)
			{
				popup.ShowRebuildPopup();
				Engine.RunFor(10f);
				popup.OnNoThanksPressed();
			}
		}
		popup.ShowRebuildPopup();
		Assert.Equal((1f, 3), (Alpha(popup), ad.AdCount));
		// No Thanks must still be hidden 0.1 s before the delay and visible 0.1 s after it.
		Engine.RunFor(delay - 0.1f);
		Assert.False(noThanks.activeSelf);
		Engine.RunFor(0.2f);
		Assert.True(noThanks.activeSelf);
		EventsController.OnRebuildAllBaseEvent += onRebuild;
		popup.OnRebuildPressed();
		// The rebuild waits for the ad and fires the event only after a step.
		Assert.Equal(0, rebuilt);
		Step();
		EventsController.OnRebuildAllBaseEvent -= onRebuild;
		Assert.Equal(1, rebuilt);
		popup.OnNoThanksPressed();
		Assert.Equal(0f, Alpha(popup));
		popup.ShowRebuildPopup();
		// Reopening hides No Thanks again so that its delay restarts.
		Assert.False(noThanks.activeSelf);
	}
}

public class PopupsShopTests : PopupsTest
{
	[Fact]
	public void RemoveAdPopupShowsOnRequestBuysAndClosesOnPurchase()
	{
		Shelf(Store.DEFAULT_REMOVE_AD);
		var popup = Popup<RemoveAdPopupUI>(p => { });
		popup.ClosePopup();
		popup.OpenPopup();
		// Opening without a prior ShowPopup keeps the popup inactive.
		Assert.False(popup.gameObject.activeSelf);
		popup.ShowPopup();
		popup.OpenPopup();
		Engine.RunFor(1.5f);
		popup.BuyRemoveAd();
		// The first purchase reports failure and the popup stays open. Once the product is marked
		// bought, buying closes it.
		Assert.Equal(((Store.DEFAULT_REMOVE_AD, false), true), (buys.Last(), popup.gameObject.activeSelf));
		UnityPurchasing.MarkBought(Store.DEFAULT_REMOVE_AD);
		popup.BuyRemoveAd();
		Assert.False(popup.gameObject.activeSelf);
		GameConfigs.configs.PopUpAdAfterDedicatedWaves = 0;
		popup.ShowPopup();
		popup.OpenPopup();
		// With the wave setting at 0, the open popup closes itself between 0.9 s and 1.1 s.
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
		Step();
		// The saved current skin 2 is labelled Used, and player skin 1 is labelled Select.
		Assert.Equal((Constants.Select, Constants.Used), (Label(skins[1]), Label(skins[2])));
		// REMOVE_ADS_1 is already bought, so skin 6 is hidden and its marker shown. Skin 5 remains
		// for sale.
		Assert.Equal((true, false, false, true), (skins[5].gameObject.activeSelf, bought[5].activeSelf, skins[6].gameObject.activeSelf, bought[6].activeSelf));
		shop.SelectSkin(4);
		// Selecting 4 frees the old skin 2, marks 4 as Used and saves it.
		Assert.Equal((Constants.Select, Constants.Used, 4, 4), (Label(skins[2]), Label(skins[4]), GameData.CurrentSkin, PlayerPrefs.GetInt(ShopUI.LastSelectSkin)));
		PlayerPrefs.SetInt("TryUseSkin", 3);
		shop.UnlockAd(3);
		Step();
		// UnlockAd applies the tried skin 3 after a step and deletes the TryUseSkin key.
		Assert.Equal((3, false), (GameData.CurrentSkin, PlayerPrefs.HasKey("TryUseSkin")));
		UnityPurchasing.MarkBought(Store.DEFAULT_REMOVE_AD);
		Store.Buy(Store.DEFAULT_REMOVE_AD);
		Store.Buy(Store.REMOVE_ADS_1);
		// Buying both products swaps skin 5 for its marker and sets both remove-ads prefs to 1.
		Assert.Equal((false, true, 1, 1), (skins[5].gameObject.activeSelf, bought[5].activeSelf, PlayerPrefs.GetInt(Constants.RemoveAds), PlayerPrefs.GetInt(Constants.NoShopAdsRemove)));
	}

	[Fact]
	public void ChoosingASkinSavesItClosesAndReportsAChange()
	{
		Assets(100);
		Make<Net>();
		var shop = Shop();
		Button[] buttons = null;
		var popup = Popup<SkinSelectPopup>(p =>
		{
			Set(p, "buttons", buttons = new[] { Make<Button>(p), Make<Button>(p), Make<Button>(p) });
			Set(p, "shop", shop);
		});
		popup.OpenPopup();
		Assert.Equal(new[] { true, false, true }, buttons.Select(b => b.gameObject.activeSelf));
		popup.SelectSkin(2);
		Assert.Equal((2, 0f), (GameData.CurrentSkin, Alpha(popup)));
		popup.OpenPopup();
		popup.SelectSkin(2);
		// Picking the skin that is already current again does not log a second af_skin_change.
		Assert.Single(log, m => m.Contains("af_skin_change"));
	}

	[Fact]
	public void MountUpgradeRefillsTheTimerThatRunsOut()
	{
		var timer = Make<Image>();
		var mount = Popup<MountDinoUI>(p => Set(p, "dinoTimer", timer));
		mount.DoUpgrade(0);
		Engine.RunFor(60f, 0.5f);
		// The fill drops by about half over 60 seconds.
		Assert.InRange(timer.fillAmount, 0.45f, 0.55f);
		mount.DoUpgrade(0);
		Assert.Equal(1f, timer.fillAmount);
		Engine.RunFor(121f, 0.5f);
		// The refill gives a full bar. After 121 s more without a refill, the timer object is
		// turned off.
		Assert.False(timer.gameObject.activeSelf);
	}
}

/*
 * Tests the service bootstrap, ads, store, rating popup, gaming-services start-up, soft-keyboard
 * callback and privacy consent components on the EngineTest harness. Each test builds its scene
 * objects by hand and wires private fields by reflection through Set. It then moves frames forward
 * with Engine.Step or Engine.RunFor so that start-up and timed work can run. Unity log messages
 * are gathered into log from construction until Dispose, so tests can assert on what the
 * components printed. Services builds the UI first, then builds one inactive services object, adds
 * its components and activates them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Facebook.Unity;
using Service;
using TMPro;
using Unity.Services.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : EngineTest
{
    /// <summary>
    /// Every Unity log message text received while the test runs, in arrival order; OnLog drops
    /// stack traces and log types.
    /// </summary>
    readonly List<string> log = new List<string>();

    public ServicesTests()
    {
        // Subscribing in the constructor means each test's log starts empty and also catches
        // messages raised inside setup helpers such as Services.
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string text, string stack, LogType type) => log.Add(text);

    public override void Dispose()
    {
        // Unsubscribing before base disposal stops this instance's list growing and releases it
        // from Unity's static log event once the test ends.
        Application.logMessageReceived -= OnLog;
        base.Dispose();
    }

    /// <summary>
    /// Looks up the field by name, public or not, on the object's runtime type only, so private
    /// fields of base classes are not found. A wrong name makes GetField return null, and SetValue
    /// then throws NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

    /// <summary>
    /// Creates a GameObject named after T and returns its T. When GetComponent already finds one,
    /// as it does for Transform on every GameObject, that one is reused instead of adding a
    /// duplicate.
    /// </summary>
    static T Make<T>(GameObject parent = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Set by Services so tests can inspect the popup handed to Ads and the notification object
    /// wired into UI.
    /// </summary>
    GameObject noAdsPopup, notification;

    /// <summary>
    /// Builds and activates the UI with its notification and label before the services object
    /// exists. The services are then added while their GameObject is inactive and activated
    /// together, and one Engine.Step lets first-frame work run. products becomes the Store's
    /// InappProducts list.
    /// </summary>
    GameService Services(params string[] products)
    {
        var ui = new GameObject("UI");
        // Kept inactive while its private fields are assigned, so UI wakes with notification and
        // notificationLabel already set.
        ui.SetActive(false);
        notification = new GameObject("Notification");
        Set(ui.AddComponent<UI>(), "notification", notification);
        Set(ui.GetComponent<UI>(), "notificationLabel", notification.AddComponent<TextMeshPro>());
        ui.SetActive(true);

        var go = new GameObject("Services");
        go.SetActive(false);
        var ads = go.AddComponent<Ads>();
        ads.enable = true;
        // The popup is created inactive so later tests can check whether Ads turned it on or left
        // it off.
        ads.noAdsPopup = noAdsPopup = new GameObject("NoAds");
        noAdsPopup.SetActive(false);
        go.AddComponent<Analytics>();
        go.AddComponent<Rate>();
        Set(go.AddComponent<Store>(), "InappProducts", products.ToList());
        go.AddComponent<PurchaseManager>();
        var gs = go.AddComponent<GameService>();
        go.SetActive(true);
        Engine.Step();
        return gs;
    }

    /// <summary>
    /// On Android the UniWebViewManager is expected to be destroyed during bootstrap, and on iPhone
    /// it is expected to survive. In both rows a scene load destroys the popup but keeps
    /// GameService, and a second GameService is destroyed so Instance stays the first one.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    public void ServiceBootstrapPersistsAndFindsItsParts(RuntimePlatform platform, bool webViewRemoved)
    {
        var old = Application.platform;
        // Application.platform is assignable in this harness; the finally block restores it so
        // other tests see the original platform.
        Application.platform = platform;
        try
        {
            var webView = Make<UniWebViewManager>();
            var gs = Services();
            Assert.Same(gs, GameService.Instance);
            Assert.Same(gs.GetComponent<Ads>(), gs.Ads);
            Assert.Same(gs.GetComponent<Analytics>(), gs.Analytics);
            Assert.Same(gs.GetComponent<Rate>(), gs.Rate);
            Assert.Same(gs.GetComponent<Store>(), gs.Store);
            // webView == null uses Unity's overloaded equality, which is true for a destroyed
            // component.
            Assert.Equal(webViewRemoved, webView == null);

            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            Engine.Step();
            Assert.True(noAdsPopup == null);
            Assert.True(gs != null);
            var copy = Make<GameService>();
            Engine.Step();
            Assert.True(copy == null);
            Assert.Same(gs, GameService.Instance);
        }
        finally { Application.platform = old; }
    }

    /// <summary>
    /// ShowVideoAd must not answer at once. interstitialShown stays raised until the next frame,
    /// when the callback receives true. With enable off, the callback receives false immediately.
    /// </summary>
    [Fact]
    public void VideoAdAnswersThroughTheRewardedCallback()
    {
        var ads = Services().Ads;
        var answers = new List<bool>();
        ads.ShowVideoAd(answers.Add);
        Assert.Empty(answers);
        Assert.True(ads.interstitialShown);
        Engine.Step();
        Assert.Equal(new[] { true }, answers);
        Assert.False(ads.interstitialShown);

        ads.enable = false;
        ads.ShowVideoAd(answers.Add);
        Assert.Equal(new[] { true, false }, answers);
    }

    /// <summary>
    /// Four checks are made across two runs. The first and third show nothing, and the second and
    /// fourth each show one. This holds only if the check count survives Engine.Reset.
    /// </summary>
    [Fact]
    public void InterstitialShowsOnEverySecondCheckAcrossRestarts()
    {
        var shown = MaxSdk.InterstitialsShown;
        Services().Ads.CheckToShowInterstitialAd();
        Assert.Equal(shown, MaxSdk.InterstitialsShown);
        Engine.Reset();
        var ads = Services().Ads;
        ads.CheckToShowInterstitialAd();
        Assert.Equal(shown + 1, MaxSdk.InterstitialsShown);
        ads.CheckToShowInterstitialAd();
        ads.CheckToShowInterstitialAd();
        Assert.Equal(shown + 2, MaxSdk.InterstitialsShown);
    }

    /// <summary>
    /// Low memory (10) at level 3 skips the ad, but level 0 still shows it even with low memory.
    /// With enough memory the ad shows unless a video ad is on or the no-ads flag is set. In every
    /// row showAdCount must end at 0, whether or not an ad appeared.
    /// </summary>
    [Theory]
    [InlineData(10, 3, false, false, false)]
    [InlineData(10, 0, false, false, true)]
    [InlineData(1000, 3, false, false, true)]
    [InlineData(1000, 3, true, false, false)]
    [InlineData(1000, 3, false, true, false)]
    public void InterstitialIsSkippedOnLowMemoryVideoAdOrNoAds(long memory, int level, bool videoOn, bool noAds, bool expected)
    {
        var old = MaxSdkUtils.AvailableMemory;
        MaxSdkUtils.AvailableMemory = memory;
        try
        {
            var ads = Services().Ads;
            PlayerPrefs.SetInt("LevelNo", level);
            // Starting the counter at 1 makes this call a showing call under the
            // every-second-check rule, so each row tests only the skip conditions.
            PlayerPrefs.SetInt("showAdCount", 1);
            if (noAds) PlayerPrefs.SetInt("hasNoAdPackPurchased", 1);
            ads.interstitialShown = videoOn;
            var shown = MaxSdk.InterstitialsShown;
            ads.CheckToShowInterstitialAd();
            Assert.Equal(expected, MaxSdk.InterstitialsShown == shown + 1);
            Assert.Equal(0, PlayerPrefs.GetInt("showAdCount"));
        }
        finally { MaxSdkUtils.AvailableMemory = old; }
    }

    /// <summary>
    /// ShowBanner must make the notification visible with its banner text. Closing the no-ads popup
    /// hides both the popup and the notification.
    /// </summary>
    [Fact]
    public void BannerNotificationShowsAndNoAdsPopupCloses()
    {
        var ads = Services().Ads;
        notification.SetActive(false);
        ads.ShowBanner();
        Assert.True(notification.activeSelf);
        Assert.Equal("Showing banner ad...", notification.GetComponent<TextMeshPro>().text);
        ads.ShowNoAdsPopup();
        ads.CloseNoAdsPopup();
        Assert.False(notification.activeSelf);
        Assert.False(noAdsPopup.activeSelf);
    }

    /// <summary>
    /// Store logs its start-up and one line per recognised product id. Buying ad removal unpaid
    /// reports false, leaves lastPurchasedId and the no-ads pref unset, and keeps the popup hidden.
    /// After MarkBought, the same call reports true, records the id, stores hasNoAdPackPurchased as
    /// 1 and shows the popup.
    /// </summary>
    [Fact]
    public void RemoveAdPurchaseFailsUnpaidAndSucceedsOnceBought()
    {
        var gs = Services(Store.DEFAULT_VIRTUAL_CURENCY, Store.DEFAULT_REMOVE_AD);
        Assert.Contains("Store Init", log);
        Assert.Contains("gold good, key is " + Store.DEFAULT_VIRTUAL_CURENCY, log);
        Assert.Contains("ads good, key is " + Store.DEFAULT_REMOVE_AD, log);
        var results = new List<(string, bool)>();
        Store.OnPurchaseComplete += (id, ok) => results.Add((id, ok));
        // lastPurchasedId is static and can carry over from another test, so it is cleared before
        // the first assertion.
        PurchaseManager.lastPurchasedId = null;

        PurchaseManager.Instance.RemoveAd();
        Assert.Equal((Store.DEFAULT_REMOVE_AD, false), results.Last());
        Assert.Null(PurchaseManager.lastPurchasedId);
        Assert.False(gs.Store.IsRemoveAd);
        Assert.Equal(0, PlayerPrefs.GetInt("hasNoAdPackPurchased", 0));
        Assert.False(noAdsPopup.activeSelf);

        UnityPurchasing.MarkBought(Store.DEFAULT_REMOVE_AD);
        Assert.True(gs.Store.IsRemoveAd);
        // Marking one product bought leaves the currency product unowned.
        Assert.False(Store.IsPurchased(Store.DEFAULT_VIRTUAL_CURENCY));
        PurchaseManager.Instance.RemoveAd();
        Assert.Equal((Store.DEFAULT_REMOVE_AD, true), results.Last());
        Assert.Equal(Store.DEFAULT_REMOVE_AD, PurchaseManager.lastPurchasedId);
        Assert.Equal(1, PlayerPrefs.GetInt("hasNoAdPackPurchased", 0));
        Assert.True(noAdsPopup.activeSelf);
        Store.OnPurchaseComplete = null;
    }

    /// <summary>
    /// Only REMOVE_ADS_1 is marked bought, so the button restore and the direct RestorePurchase
    /// each report just that product, once. Buy with an id outside the catalog reports false.
    /// </summary>
    [Fact]
    public void RestoreReportsOwnedProductsOnlyAndUnknownIdsFail()
    {
        Services(Store.DEFAULT_VIRTUAL_CURENCY, Store.DEFAULT_REMOVE_AD, Store.REMOVE_ADS_1);
        var results = new List<(string, bool)>();
        Store.OnPurchaseComplete += (id, ok) => results.Add((id, ok));
        UnityPurchasing.MarkBought(Store.REMOVE_ADS_1);
        var button = Make<Button>();
        button.gameObject.AddComponent<RestorePurchase>();
        // Invoking onClick runs whatever RestorePurchase attached to the Button, which gives the
        // first of the two expected results.
        button.onClick.Invoke();
        PurchaseManager.Instance.RestorePurchase();
        Assert.Equal(new[] { (Store.REMOVE_ADS_1, true), (Store.REMOVE_ADS_1, true) }, results);
        Store.Buy("unknown");
        Assert.Equal(("unknown", false), results.Last());
        Store.OnPurchaseComplete = null;
    }

    /// <summary>
    /// Before Services runs, the store is not started: Buy answers false, Restore adds no result,
    /// and nothing counts as purchased. Starting it with an empty catalog then logs both failure
    /// messages.
    /// </summary>
    [Fact]
    public void StoreBeforeInitAndWithoutCatalogProductsAnswersUnpaid()
    {
        var results = new List<(string, bool)>();
        Store.OnPurchaseComplete += (id, ok) => results.Add((id, ok));
        Store.Buy(Store.DEFAULT_REMOVE_AD);
        Store.Restore();
        Assert.Equal(new[] { (Store.DEFAULT_REMOVE_AD, false) }, results);
        Assert.False(Store.IsPurchased(Store.DEFAULT_REMOVE_AD));
        Services();
        Assert.Contains("name virtual currency fail!", log);
        Assert.Contains("focus speed virtual currency fail!", log);
        Store.OnPurchaseComplete = null;
    }

    /// <summary>
    /// Set by RatePopup so tests can check the canvas visibility and the popup box scale.
    /// </summary>
    Canvas rateCanvas;
    RectTransform rateBox;

    /// <summary>
    /// Builds a Rate popup inactive, assigns its canvas, panel, box and three buttons by field
    /// name, then activates it. The canvas starts hidden so tests can tell whether CheckForRating
    /// opened it.
    /// </summary>
    Rate RatePopup(bool debug, out Button rateButton)
    {
        var go = new GameObject("RatePopup");
        go.SetActive(false);
        var rate = go.AddComponent<Rate>();
        rate.debug = debug;
        Set(rate, "m_Canvas", rateCanvas = Make<Canvas>(go));
        rateCanvas.gameObject.SetActive(false);
        Set(rate, "m_Panel", Make<Image>(go));
        Set(rate, "m_PopUpBox", rateBox = Make<RectTransform>(go));
        Set(rate, "m_RateButton", rateButton = Make<Button>(go));
        Set(rate, "m_CancleButton", Make<Button>(go));
        Set(rate, "m_CloseButton", Make<Button>(go));
        go.SetActive(true);
        return rate;
    }

    /// <summary>
    /// Stores the last-rate time in the form the tests expect Rate to read back: the DateTime's
    /// current-culture string, UTF-8 encoded and then Base64.
    /// </summary>
    static void SaveRateTime(DateTime time) =>
        PlayerPrefs.SetString("DAILY_RATE_TIME", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(time.ToString())));

    /// <summary>
    /// Four days since the saved time and level 5 qualify, so the popup opens, and after 0.6 s the
    /// box is at full scale. Pressing rate fires the close event once, logs an analytics line
    /// naming the level, and blocks later prompts.
    /// </summary>
    [Fact]
    public void RatingOpensRatesAndClosesThePopup()
    {
        var rate = RatePopup(false, out var rateButton);
        SaveRateTime(DateTime.Now.AddDays(-4));
        PlayerPrefs.SetInt("LevelNo", 5);
        var closed = 0;
        Action onClose = () => closed++;
        Rate.OnRatePopupCloseEvent += onClose;
        try
        {
            Assert.True(rate.CheckForRating());
            Engine.RunFor(0.6f);
            Assert.True(rateCanvas.gameObject.activeSelf);
            Assert.Equal(Vector3.one, rateBox.localScale);
            rateButton.onClick.Invoke();
            Assert.Equal(1, closed);
            Assert.Contains(log, l => l.Contains("rate_us_popup_closed") && l.Contains("5th_level_finished"));
            Assert.False(rate.CheckForRating());
            Engine.RunFor(0.6f);
            // If rate is destroyed, the null check passes at once; otherwise the canvas must be
            // hidden.
            Assert.False(rate == null || rateCanvas.gameObject.activeSelf);
        }
        finally { Rate.OnRatePopupCloseEvent -= onClose; }
    }

    /// <summary>
    /// Four days at level 5 shows the popup. Already rated, two days, or level 4 keeps it hidden.
    /// In debug mode 100 seconds shows it and 60 seconds does not, so the debug wait lies above 60
    /// and at most 100 seconds.
    /// </summary>
    [Theory]
    [InlineData(false, 4 * 86400, 5, false, true)]
    [InlineData(true, 4 * 86400, 5, false, false)]
    [InlineData(false, 2 * 86400, 5, false, false)]
    [InlineData(false, 4 * 86400, 4, false, false)]
    [InlineData(false, 100, 5, true, true)]
    [InlineData(false, 60, 5, true, false)]
    public void RatePopupNeedsUnratedWaitPassedAndEnoughLevels(bool rated, int secondsAgo, int levels, bool debug, bool shown)
    {
        var rate = RatePopup(debug, out _);
        if (rated) Rate.SetFlagToRate();
        SaveRateTime(DateTime.Now.AddSeconds(-secondsAgo));
        PlayerPrefs.SetInt("LevelNo", levels);
        Assert.Equal(shown, rate.CheckForRating());
        Assert.Equal(shown, rateCanvas.gameObject.activeSelf);
    }

    /// <summary>
    /// Initialize raises IsLoading at once and clears it from asynchronous work, hence the
    /// spin-wait. Once UnityServices is initialized, a second call clears IsLoading synchronously.
    /// </summary>
    [Fact]
    public void GamingServicesInitializeForProductionAndStopLoading()
    {
        var gs = Make<GamingServices>();
        gs.Initialize();
        Assert.True(gs.IsLoading);
        Engine.Step();
        // SpinUntil returns false after 2000 ms, which fails the assertion instead of hanging the
        // test.
        Assert.True(SpinWait.SpinUntil(() => !gs.IsLoading, 2000));
        Assert.Equal(ServicesInitializationState.Initialized, UnityServices.State);
        Assert.Equal("production", UnityServices.EnvironmentName);
        gs.IsLoading = true;
        gs.Initialize();
        Assert.False(gs.IsLoading);
    }

    /// <summary>
    /// Minimal callback result. Only Error varies between rows, and CallbackID is what the success
    /// path logs last.
    /// </summary>
    class KeyboardResult : ISoftKeyboardOpenResult
    {
        public string Error { get; set; }
        public string RawResult => "{}";
        public bool State => true;
        public float HeightRatio => 0.5f;
        public string CallbackID => "CALLBACK_VALUE";
    }

    /// <summary>
    /// A null response logs one error line. A response carrying an Error logs one line with that
    /// text. A clean response logs five lines ending in the callback id.
    /// </summary>
    [Theory]
    [InlineData(false, null, 1, "Error: Null Response")]
    [InlineData(true, "denied", 1, "Error: denied")]
    [InlineData(true, null, 5, "CALLBACK_VALUE")]
    public void SoftKeyboardButtonAsksTheSdkAndTheCallbackLogsTheResult(bool answered, string error, int lines, string last)
    {
        var manager = Make<FBWindowsSoftKeyboardManager>();
        manager.Logger = Make<FBWindowsLogsManager>();
        manager.SetSoftKeyboardOpenButton();
        Assert.Equal("FB.SetSoftKeyboardOpen True CALLBACK_VALUE", log.Last());
        var count = log.Count;
        // The callback is private, so it is invoked by reflection with the row's result or with
        // null.
        typeof(FBWindowsSoftKeyboardManager).GetMethod("CallbackSetSoftKeyboardOpen", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(manager, new object[] { answered ? new KeyboardResult { Error = error } : null });
        Assert.Equal((lines, last), (log.Count - count, log.Last()));
    }

    /// <summary>
    /// One frame after activation, GDPRService must show the privacy popup: the canvas, plus the
    /// release or test popup depending on isRelease. Each link method records its address in
    /// Application.openedURLs, in call order.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ConsentShowsThePrivacyPopupWhoseLinksOpenTheAddresses(bool release)
    {
        var go = new GameObject("Privacy");
        // Inactive while the private references are assigned, so both components wake with them
        // already set.
        go.SetActive(false);
        var gdpr = go.AddComponent<GDPRService>();
        var ui = go.AddComponent<PrivacyPolicyUI>();
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        GameObject test = new GameObject("Test"), rel = new GameObject("Release");
        Set(gdpr, "privacyPolicyUI", ui);
        Set(ui, "canvas", canvas);
        Set(ui, "isRelease", release);
        Set(ui, "testPopup", test);
        Set(ui, "releasePopup", rel);
        go.SetActive(true);
        // No frame has run yet, so nothing is shown.
        Assert.False(gdpr.IsShown());

        Engine.Step();
        Assert.True(gdpr.IsShown());
        Assert.True(canvas.activeSelf);
        Assert.Equal(release, rel.activeSelf);
        Assert.Equal(!release, test.activeSelf);
        ui.GOTOPrivacyPolicyLink();
        ui.GoToTermsOfService();
        Assert.Equal(new[] { PrivacyPolicyUI.PRIVACY_POLICY, PrivacyPolicyUI.TERMS_OF_SERVICE }, Application.openedURLs);
        ui.ClosePrivacyPolicyPopUP();
        Assert.False(canvas.activeSelf);
    }
}

/*
 * Wraps AppLovin MAX ad display with persistent PlayerPrefs state and AppsFlyer events. While
 * enabled, the component subscribes to the static Store purchase event and the MAX rewarded-reward
 * event, and removes both when disabled. A successful purchase stores a no-ads flag that later
 * blocks interstitials. ShowVideoAd keeps the caller's callback until the reward event runs it,
 * and it raises interstitialShown so interstitials wait until that reward arrives.
 */
namespace Service {
    using System.Collections.Generic;
    using AppsFlyerSDK;
    using Data;
    using UnityEngine;
    using UnityEngine.UI;

    public class Ads : MonoBehaviour
    {
        [Header("Settings")]
        public bool enable;
        /// <summary>
        /// Set true by ShowVideoAd and false by OnRewardedAdWatched; while true,
        /// CheckToShowInterstitialAd shows nothing.
        /// </summary>
        public bool interstitialShown;
        public bool videoAdStarted;

        [Header("No Ads")]
        public GameObject noAdsPopup;

        [Header("Debug")]
        public GameObject debugCanvas;
        public Text debugText;
        public bool showApplovinDebugger;

        private string interstitialAdUnitId;
        private string rewardedAdUnitId;
        private bool firstTimeBannerLoaded;
        /// <summary>
        /// Holds only the latest ShowVideoAd callback, so a newer call replaces an earlier one that
        /// has not been rewarded yet.
        /// </summary>
        private System.Action<bool> rewardedCallback;

        private void Start()
        {
        }

        private void AdAvailable(MAXHelper.AdInfo info)
        {
        }

        private void OnPurchase(string prod, bool success)
        {
            if (success)
            {
                Debug.LogFormat("start showing no ads popup");
                // This flag persists across sessions; a value of 1 makes CheckToShowInterstitialAd
                // return without showing anything.
                PlayerPrefs.SetInt("hasNoAdPackPurchased", 1);
                ShowNoAdsPopup();
            }
            else
            {
                Debug.LogFormat("<color=orange>no ad pack BUY FAILED! </color>");
            }
        }
        private void OnRewardedAdWatched(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo info)
        {
            // Clearing the flag lets interstitials show again once the reward is granted.
            interstitialShown = false;
            rewardedCallback?.Invoke(true);
            // Clearing the callback after its call keeps a repeated reward event from invoking it
            // twice.
            rewardedCallback = null;
        }

        private void OnEnable()
        {
            // These are static events, so OnDisable removes the same handlers to keep a disabled
            // or destroyed component from being called.
            Store.OnPurchaseComplete += OnPurchase;
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdWatched;
        }
        
        private void OnDisable()
        {
            Store.OnPurchaseComplete -= OnPurchase;
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent -= OnRewardedAdWatched;
        }

        public void ShowBanner()
        {
            UI.Instance.ShowNotificationWithLabel("Showing banner ad...");
        }

        public void HideBanner()
        {
        }

        public void CheckToShowInterstitialAd()
        {
            // The event is sent before the enable check, so it fires even when ads are off.
            AppsFlyerHelper.SendEvent(AFInAppEvents.OPENED_FROM_PUSH_NOTIFICATION, new Dictionary<string, string> { { AFInAppEvents.OPENED_FROM_PUSH_NOTIFICATION, "card-earned" } });

            if (!enable)
                return;

            // The stored counter lets only every second call try to show an ad. A stored 0 becomes
            // 1 and the call returns; a stored 1 resets to 0 and the call goes on to the checks
            // below.
            int showAdCount = PlayerPrefs.GetInt("showAdCount", 0);
            if (showAdCount < 1)
            {
                showAdCount++;
                PlayerPrefs.SetInt("showAdCount", showAdCount);
            }
            else
            {
                showAdCount = 0;
                PlayerPrefs.SetInt("showAdCount", 0);
                // The memory check is skipped while levelNum is 0.
                if (MaxSdkUtils.GetAvailableMemory() < 15 && global::Data.Data.Instance.levelNum != 0)
                {
                    Debug.LogFormat("<color=red>BYPASSInterstitial because no memory left</color>");
                    return;
                }


                // The counter has already been reset here, so a blocked attempt still uses up this
                // turn.
                if (interstitialShown || PlayerPrefs.GetInt("hasNoAdPackPurchased", 0) == 1)
                {
                    return;
                }
                MaxSdk.ShowInterstitial(interstitialAdUnitId);
            }
        }

        public void ShowNoAdsPopup()
        {
            noAdsPopup.SetActive(true);
        }
        public void CloseNoAdsPopup()
        {
            UI.Instance.HideNotification();
            noAdsPopup.SetActive(false);
        }

        /// <summary>
        /// When ads are disabled, the callback gets false at once. Otherwise it gets true once the
        /// rewarded ad has been watched.
        /// </summary>
        public void ShowVideoAd(System.Action<bool> isRewarded)
        {
            AppsFlyerHelper.SendEvent(AFInAppEvents.OPENED_FROM_PUSH_NOTIFICATION, new Dictionary<string, string> { { AFInAppEvents.OPENED_FROM_PUSH_NOTIFICATION, "Shop-Rewarded" } });

            if (!enable)
            {
                isRewarded(false);
                return;
            }

            rewardedCallback = isRewarded;
            MaxSdk.ShowRewardedAd(rewardedAdUnitId);
            // This is set after the show call and stays true until a reward event arrives.
            interstitialShown = true;
        }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Service
{
    public class Rate : MonoBehaviour
    {
        public static event Action OnRatePopupCloseEvent;

        [SerializeField]
        private Canvas m_Canvas;
        [SerializeField]
        private Image m_Panel;
        [SerializeField]
        private RectTransform m_PopUpBox;

        [SerializeField]
        private Button m_RateButton;
        [SerializeField]
        private Button m_CancleButton;
        [SerializeField]
        private Button m_CloseButton;

        private static int RATE_SHOW_COUNT = 0;

        [Range(3, 8)]
        [SerializeField]
        private int m_AfterNumOfLevelShowRateUs = 5;

        private const int MAX_SECONDS_TO_SHOW_DAILY_RATE = 3 * 24 * 60 * 60;
        private const int MAX_SECONDS_TO_SHOW_DAILY_RATE_DEBUG = 72;

        private const string DAILY_RATE_TIME = "DAILY_RATE_TIME";

        private const string ALREADY_RATED = "ALREADY_RATED";

        private const string ANALYTICS_RATE_REASON_LEVEL = "5th_level_finished";
        private const string ANALYTICS_RATE_REASON_DAILY = "daily_rate";
        public bool isOpen = false;
        public bool isLevelRateShowing = false;
        [Header("For Dev Use Only")]
        public bool debug;

        void Awake()
        {
        }

        public bool CheckForRating()
        {
            if (!IsAlreadyRated() && IsToShowDailyRating() && LevelProgressBar.GetTotalLevelCount() >= m_AfterNumOfLevelShowRateUs)
            {
                ShowRatePopUp();
                return true;
            }
            return false;
        }

        private bool IsToShowDailyRating()
        {
            var lastRateTime = GetTime(DAILY_RATE_TIME);
            var now = DateTime.Now;

            var diffInSeconds = now.Subtract(lastRateTime).TotalSeconds;
            return debug ? diffInSeconds > MAX_SECONDS_TO_SHOW_DAILY_RATE_DEBUG : diffInSeconds > MAX_SECONDS_TO_SHOW_DAILY_RATE;
        }

        public void ShowRatePopUp()
        {
            m_Canvas.gameObject.SetActive(true);
            StartCoroutine(IE_Open());
        }

        IEnumerator IE_Open()
        {
            m_PopUpBox.transform.localScale = Vector3.zero;
            m_Panel.color = new Color(m_Panel.color.r, m_Panel.color.g, m_Panel.color.b, 0);
            m_Panel.transform.SetAsLastSibling();

            m_PopUpBox.DOScale(1f, 0.5f).SetEase(Ease.OutBack);
            FadePanel(0.5f);

            SoundManager.Instance?.PlayRateOpenSFX();

            IActionCommand setActionFinished = new CustomActionCommand(() =>
            {
                m_RateButton.onClick.AddListener(() => DoRate());
                m_CancleButton.onClick.AddListener(() => DoClose());
                m_CloseButton.onClick.AddListener(() => DoClose());
            });

            yield return setActionFinished.ToActionFinished();
        }

        IEnumerator IE_Close()
        {
            IActionCommand closeAnimation = new CustomActionCommand(
            () =>
            {
                m_PopUpBox.DOScale(0f, 0.5f).SetEase(Ease.InBack);
                FadePanel(0);
            }
            );
            yield return closeAnimation.ToActionFinished().CarryMe(this);

            m_Canvas.gameObject.SetActive(false);
        }

        private void FadePanel(float alpha)
        {
            DOTween.To(() => m_Panel.color, (x) => m_Panel.color = x, 
                new Color(m_Panel.color.r, m_Panel.color.g, m_Panel.color.b, alpha), 0.5f);
        }

        private void DoRate()
        {
#if UNITY_IOS
            isOpen = true;
            RequestReviewForiOS();
#endif
            SaveCurrentTime(DAILY_RATE_TIME);
            this.DoClose(1);
        }

        private void DoClose(int value = 0)
        {
            ValueAnalytics.AnalyticsManager.LogEvent("rate_us_popup_closed", new ValueAnalytics.AnalyticsEvent.EventParametersBuilder()
                .AddParameter("reason", LevelProgressBar.GetTotalLevelCount() >= m_AfterNumOfLevelShowRateUs ? ANALYTICS_RATE_REASON_LEVEL : ANALYTICS_RATE_REASON_DAILY).GetParameters());
           
            if (OnRatePopupCloseEvent != null)
            {
                OnRatePopupCloseEvent();
            }

            SoundManager.Instance?.PlayRateCloseSFX();
            StartCoroutine(IE_Close());
        }

        public bool IsAlreadyRated()
        {
            return PlayerPrefs.GetInt(ALREADY_RATED, 0) == 1;
        }

        public static void SetFlagToRate()
        {
            PlayerPrefs.SetInt(ALREADY_RATED, 1);
        }

        private DateTime GetTime(string timeString)
        {
            if (!PlayerPrefs.HasKey(timeString))
            {
                SaveCurrentTime(timeString);
            }
            return DateTime.Parse(System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(timeString))));

        }
        private static void SaveCurrentTime(string key = "DAILY_OFFER_TIME")
        {
            PlayerPrefs.SetString(key, System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(DateTime.Now.ToString())));
        }

        public static void RequestReviewForiOS()
        {
#if UNITY_IOS
            Application.OpenURL(GetURL());
#endif
        }

        private static void RateAction()
        {
#if UNITY_IOS
            RequestReviewForiOS();
#endif
            SaveCurrentTime(DAILY_RATE_TIME);
            FindObjectOfType<Rate>().DoClose();
        }

        private static string GetURL()
        {
            return "https://apps.apple.com/app/idYOUR_APP_ID?action=write-review";
        }
    }
}

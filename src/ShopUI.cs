using ConfigDTO;
using DanielLochner.Assets.SimpleScrollSnap;
using TMPro;
using Service;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : IPopup
{
    [SerializeField] private Sprite selected;
    [SerializeField] private Sprite deselected;
    [SerializeField] private Button[] buttons;
    [SerializeField] private GameObject[] buySkins;

    [SerializeField] private Sprite[] icons;

    [SerializeField] private GameObject shopButton;
    [SerializeField] private CanvasGroup removeAdButton;

    public const string LastSelectSkin = "last_select_skin";

    public override void Awake()
    {
        base.Awake();

        for (var i = 0; i < 9; i++)
        {
            buttons[i].gameObject.SetActive(true);
            buySkins[i].SetActive(false);
            var currentSkin = GameData.CurrentSkin;
            var playerSkin = GameData.PlayerSkin;

            buttons[playerSkin].gameObject.name = Constants.Select;
            buttons[playerSkin].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Select;

#if SPECIAL_VERSION_ZOMBIE
            if (0 <= i && i <= 6)
            {
                buttons[currentSkin].gameObject.name = Constants.Used;
                buttons[currentSkin].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Used;
            }
#else
            if (0 <= i && i <= 4)
            {
                buttons[currentSkin].gameObject.name = Constants.Used;
                buttons[currentSkin].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Used;
            }
#endif

            buttons[5].gameObject.name = "Purchase 5";
            buttons[6].gameObject.name = "Purchase 6";

#if SPECIAL_VERSION_DAY
            // Once, on the last pass, so the offset and the delayed open are not repeated.
            if (i == 8 && PlayerPrefs.GetInt(Constants.MoneyEarned, 0) == 0)
            {
                buttons[7].gameObject.SetActive(true);
                buttons[8].gameObject.SetActive(false);
                buySkins[7].SetActive(true);
                buySkins[7].transform.localPosition += new Vector3(0f, 800f, 0f);

                Helper.Wait(this, 2f, () =>
                {
                    buySkins[7].SetActive(false);
                    buySkins[7].transform.localPosition -= new Vector3(0f, 800f, 0f);
                    Open();
                });
            }
#endif
            if (!PlayerPrefs.HasKey(Constants.NewIndicatorHidden))
                PlayerPrefs.SetInt(Constants.NewIndicatorHidden, 0);

            // 사용자가 광고 볼 지 선택한 스킨
            if (PlayerPrefs.HasKey("TryUseSkin"))
            {
                buttons[currentSkin].gameObject.SetActive(false);
                buttons[PlayerPrefs.GetInt("TryUseSkin")].gameObject.SetActive(true);
                buttons[PlayerPrefs.GetInt("TryUseSkin")].gameObject.name = "Unlock";

                if (PlayerPrefs.GetInt(Constants.NewIndicatorHidden, 0) == 0)
                    buttons[PlayerPrefs.GetInt("TryUseSkin")].GetComponentInChildren<TMP_Text>(true).text = "NEW!";
                else
                    buttons[PlayerPrefs.GetInt("TryUseSkin")].GetComponentInChildren<TMP_Text>(true).text = "UNLOCK";
            }

            if (Store.IsPurchased(Store.DEFAULT_REMOVE_AD))
            {
                buttons[5].gameObject.SetActive(false);
                buySkins[5].SetActive(true);
            }

            if (Store.IsPurchased(Store.REMOVE_ADS_1))
            {
                buttons[6].gameObject.SetActive(false);
                buySkins[6].SetActive(true);
            }
        }

#if SPECIAL_VERSION_ZOMBIE
        buttons[9].gameObject.SetActive(false);
#endif
    }

    public override void Start()
    {
        base.Start();

        SelectSkin(GameData.CurrentSkin);
    }

    public void SelectSkin(int id)
    {
        var currentSkin = GameData.CurrentSkin;

        if (buttons[currentSkin].gameObject.name == Constants.Used)
        {
            buttons[currentSkin].gameObject.name = Constants.Select;
            buttons[currentSkin].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Select;
        }

        if (buttons[3].gameObject.name == "SelectAvatar")
        {
            buttons[3].gameObject.name = Constants.Select;
            buttons[3].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Select;
        }

        GameData.CurrentSkin = id;
        GameData.PlayerSkin = id;

        if (buttons[id].gameObject.name == "3i8lf3l")
        {
            buttons[id].gameObject.name = "SelectAvatar";
            buttons[id].gameObject.GetComponentInChildren<TMP_Text>(true).text = "SelectAvatar";
        }
        else
        {
            buttons[id].gameObject.name = Constants.Used;
            buttons[id].gameObject.GetComponentInChildren<TMP_Text>(true).text = Constants.Used;
        }

        PlayerPrefs.SetInt(LastSelectSkin, id);
    }

    public void UnlockAd(int id)
    {
        GameService.Instance.Ads.ShowVideoAd(ok =>
        {
            if (!ok) return;
            PlayerPrefs.DeleteKey("TryUseSkin");
            PlayerPrefs.SetInt(Constants.NewIndicatorHidden, 0);
            buttons[GameData.CurrentSkin].gameObject.SetActive(true);
            buttons[id].gameObject.SetActive(false);
            SelectSkin(id);
        });
    }

    public void Open()
    {
        OpenPopup();
    }

    public override void OnPopupOpen()
    {
        var remove = PlayerPrefs.GetInt(Constants.NoShopAdsRemove, 0);
        removeAdButton.alpha = remove == 1 ? 0f : 1f;
        removeAdButton.blocksRaycasts = remove != 1;
    }

    public void Close()
    {
        ClosePopup();
    }

    public override void OnPopupClose()
    {
        uIManager.opened = false;
        gameObject.SetActive(false);
    }

    public void RemoveAds()
    {
        // 패키지 구매
    }

    private void OnEnable()
    {
        RefreshIcon();

        Store.OnPurchaseComplete += OnPurchaseComplete;
    }

    private void OnDisable()
    {
        Store.OnPurchaseComplete -= OnPurchaseComplete;
    }

    private void OnPurchaseComplete(string id, bool isComplete)
    {
        if (isComplete)
        {
            if ((id == Store.DEFAULT_REMOVE_AD))
            {
                buttons[5].gameObject.SetActive(false);
                buySkins[5].SetActive(true);
                PlayerPrefs.SetInt(Constants.RemoveAds, 1);

                var remove = PlayerPrefs.GetInt(Constants.NoShopAdsRemove);

                if (remove == 1)
                {
                    removeAdButton.alpha = 0f;
                    removeAdButton.blocksRaycasts = false;
                }
                else
                {
                    removeAdButton.alpha = 1f;
                    removeAdButton.blocksRaycasts = true;
                }
            }

            if (id == Store.REMOVE_ADS_1)
            {
                buttons[6].gameObject.SetActive(false);
                buySkins[6].SetActive(true);
                PlayerPrefs.SetInt(Constants.RemoveAds1, 1);
                PlayerPrefs.SetInt(Constants.NoShopAdsRemove, 1);

                var remove = PlayerPrefs.GetInt(Constants.NoShopAdsRemove);

                if (remove == 1)
                {
                    removeAdButton.alpha = 0f;
                    removeAdButton.blocksRaycasts = false;
                }
                else
                {
                    removeAdButton.alpha = 1f;
                    removeAdButton.blocksRaycasts = true;
                }
            }

            if ((id == Store.SPECIAL_VERSION_ZOMBIE))
            {
                Helper.Wait(this, 2f, () =>
                {
#if SPECIAL_VERSION_ZOMBIE
                    Singleton<SkinUI>.Instance.SelectSkin(2 + 0);
#endif
                    buySkins[9].SetActive(false);
                    buySkins[9].transform.localPosition -= new Vector3(0f, 800f, 0f);

                    OpenPopup();
                    SelectSkin(9);
                });
            }
        }
    }

    public override void DoUpgrade(int index)
    {
    }

    public void RefreshIcon()
    {
        shopButton.GetComponent<Image>().sprite = icons[GameData.CurrentSkin];
    }

    public void UnequipAllHats()
    {
        // Nothing in the game holds hats, so there is none to take off.
    }
}

/*
 * Base class for popups shown and hidden through a CanvasGroup's alpha, interactable and raycast
 * flags while the GameObject stays active. A static close event lets opening one popup close every
 * other open one. Awake caches the CanvasGroup and subscribes to that event, and OnDestroy
 * unsubscribes. Subclasses supply the open and close hooks and DoUpgrade, which the rewarded-video
 * path also calls.
 */
using Service;
using UnityEngine;

public abstract class IPopup : MonoBehaviour
{
    /// <summary>
    /// Shared by all subclasses; ClosePopup clears it only if it still points to the closing popup,
    /// so closing an older popup keeps a newer one recorded.
    /// </summary>
    protected static IPopup LastPopup;

    protected CanvasGroup canvasGroup;

    protected bool isOpened;

    protected UIManager uIManager;

    public BaseType baseType;

    /// <summary>
    /// Holds the index between UpgradeWithVideo and the ad callback.
    /// </summary>
    private int videoUpgradeIndex;

    public virtual void OnPopupOpen()
    {
    }

    public virtual void OnPopupClose()
    {
    }

    public virtual void OnCloseForOtherPopup()
    {
    }

    public virtual void OnDestroy()
    {
        EventsController.OnCloseOtherPopupEvent -= CloseMyPopup;
    }

    public abstract void DoUpgrade(int index);

    public virtual void Awake()
    {
        // OpenPopup and ClosePopup use this without a null check, so the GameObject needs a
        // CanvasGroup.
        canvasGroup = GetComponent<CanvasGroup>();
        uIManager = FindObjectOfType<UIManager>();
        EventsController.OnCloseOtherPopupEvent += CloseMyPopup;
    }

    private void CloseMyPopup(IPopup popup)
    {
        // Skipping the sender stops an opening popup from closing itself, and isOpened keeps close
        // hooks off popups that are already hidden.
        if (popup != this && isOpened)
        {
            OnCloseForOtherPopup();
            ClosePopup();
        }
    }

    private void PlayerTowerFall()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OpenPopup()
    {
        gameObject.SetActive(true);
        // With A open, B opening raises this, A runs OnCloseForOtherPopup and ClosePopup, which
        // clears LastPopup, and then the next line sets it to B.
        EventsController.RaiseCloseOtherPopupEvent(this);
        LastPopup = this;
        isOpened = true;
        canvasGroup.alpha = 1f;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        OnPopupOpen();
    }

    public virtual void CloseNotClicking()
    {
    }

    public virtual void ClosePopup()
    {
        // Repeated closes do nothing, so OnPopupClose runs once per open.
        if (!isOpened)
            return;
        if (LastPopup == this)
            LastPopup = null;
        isOpened = false;
        canvasGroup.alpha = 0f;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
        OnPopupClose();
    }

    public virtual void OnSawVideoAd()
    {
        DoUpgrade(videoUpgradeIndex);
    }

    public virtual void UpgradeWithVideo(int index, string adPlacement)
    {
        videoUpgradeIndex = index;
        // Only a successful ad applies the stored upgrade; a failure leaves the index to be
        // overwritten by the next call.
        GameService.Instance.Ads.ShowVideoAd(ok => { if (ok) OnSawVideoAd(); });
    }
}

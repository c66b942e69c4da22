using UnityEngine;

/// <summary>
/// Abstract MonoBehaviour base class, not an interface, despite the leading I. Every concrete popup
/// must implement DoUpgrade.
/// </summary>
public abstract class IPopup : MonoBehaviour
{
    /// <summary>
    /// Static, so a single value is shared by every popup instance and subclass. It persists across
    /// scene loads unless it is reassigned.
    /// </summary>
    protected static IPopup LastPopup;

    protected CanvasGroup canvasGroup;

    protected bool isOpened;

    protected UIManager uIManager;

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
    }

    public abstract void DoUpgrade(int index);

    public virtual void Awake()
    {
    }

    private void CloseMyPopup(IPopup popup)
    {
    }

    private void PlayerTowerFall()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OpenPopup()
    {
    }

    public virtual void CloseNotClicking()
    {
    }

    public virtual void ClosePopup()
    {
    }

    public virtual void OnSawVideoAd()
    {
    }

    /// <summary>
    /// The index is passed through to the subclass's DoUpgrade. The adPlacement string is passed
    /// alongside it.
    /// </summary>
    public virtual void UpgradeWithVideo(int index, string adPlacement)
    {
    }
}

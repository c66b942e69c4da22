/*
 * Shows a radial timer for a mount: DoUpgrade calls AddTime, which fills the timer image and
 * drains it linearly to empty over Duration seconds, then hides it through DisableTimer.
 * SetMountAI stores the mount for later use.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MountDinoUI : IPopup
{
    public const float Duration = 120f;
    [SerializeField] private UpgradeAd upgradeAd;
    [SerializeField] private Image dinoTimer;
    [SerializeField] private Image dinoIcon;
    [SerializeField] private Sprite[] dinoSprite;

    [SerializeField] GameObject[] prefabs;
    [SerializeField] Transform[] spawnPoint;

    MountAI mountAI;
    CanvasGroup dinoCanvasGroup;
    Tween timerTween;

    public override void OnPopupOpen()
    {
        base.OnPopupOpen();
    }

    public void SetMountAI(MountAI ai)
    {
        mountAI = ai;
    }

    private void OnEnable()
    {
    }

    private void EventsController_OnEnemyTowerFallEvent()
    {
    }

    private void SpawnDino(MountAI obj)
    {
    }

    private void OnDisable()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Fills the timer again and counts it down over Duration; it hides when it runs out.
    /// </summary>
    public void AddTime()
    {
        // Killing the running tween first makes a second call restart from full instead of leaving
        // two tweens driving fillAmount; the killed tween's OnComplete does not run, so the image
        // is not hidden.
        timerTween?.Kill();
        dinoTimer.gameObject.SetActive(true);
        dinoTimer.fillAmount = 1f;
        timerTween = DOTween.To(() => dinoTimer.fillAmount, x => dinoTimer.fillAmount = x, 0f, Duration).SetEase(Ease.Linear).OnComplete(DisableTimer);
    }

    public override void DoUpgrade(int index)
    {
        AddTime();
    }

    public void DisableTimer()
    {
        dinoTimer.gameObject.SetActive(false);
    }

    public void OnNoThanksPressed()
    {
    }
}

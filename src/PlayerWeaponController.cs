/*
 * Handles the player's weapon side: shield and weapon visibility, the axe swing tween, and hits
 * reported by a front collider. On enable, hooks to the front collider's triggers and to the
 * armor, damage and end-of-mount events are set only after a 0.1 s delay. OnDisable stops the axe
 * tweens, returns the axe to its idle pose and clears those hooks. A swing starts in
 * SwordAttackStartCallback, which tweens the axe to its hit pose, and the tween's completion runs
 * SwordAttackCallback to play the sound and particle and return the axe. Each target the front
 * collider touches takes the configured player damage.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public partial class PlayerWeaponController : MonoBehaviour
{
    [SerializeField] private Transform axePoint;
    [SerializeField] private Transform swordPoint;
    [SerializeField] private Transform shieldPoint;
    [SerializeField] private TrailRenderer weaponTrail;
    [HideInInspector] public Animator animator;

    public event Action<bool> OnShowWeapon;

    [SerializeField] public FrontCollider frontCollider;
    [SerializeField] private PlayerRockDepositor rockDepositor;
    [SerializeField] private Transform axeModel;

    [SerializeField] private Vector3 axeIdlePos;
    [SerializeField] private Vector3 axeIdleRotation;
    
    [SerializeField] private Vector3 axeHitPos;
    [SerializeField] private Vector3 axeHitRotation;
    
    [SerializeField] private ParticleSystem swordUpdateParticle;
    [SerializeField] private ParticleSystem shieldUpgradeParticle;

    /// <summary>
    /// Running totals of damage dealt and targets hit by the front collider; they are only
    /// increased here, never reset.
    /// </summary>
    private int damageDeal;
    private int colFound;
    private Tween shieldEffectTween;

    private void Start()
    {
        axeModel.localPosition = axeIdlePos;
        axeModel.localRotation = Quaternion.Euler(axeIdleRotation);
    }

    private void OnEnable()
    {
        StartCoroutine(DelayedInput(0.1f));
    }

    private IEnumerator DelayedInput(float delay)
    {
        yield return new WaitForSeconds(delay);
        frontCollider.OnTriggerEnterCallBack = OnTriggerEnterFromChild;
        frontCollider.OnTriggerExitCallBack = OnTriggerExitFromChild;
        EventsController.OnArmorLevelUpEvent += ArmorLevelUp;
        EventsController.OnDamageLevelUpEvent += DamageLevelUp;
        EventsController.OnEndMountEvent += OnEndMountEvent;
    }

    private void OnDisable()
    {
        axeModel.transform.DOKill();
        axeModel.localPosition = axeIdlePos;
        axeModel.localRotation = Quaternion.Euler(axeIdleRotation);

        frontCollider.OnTriggerEnterCallBackFirstParent = null;
        frontCollider.OnTriggerExitCallBackFirstParent = null;

        frontCollider.OnTriggerEnterCallBack = null;
        frontCollider.OnTriggerExitCallBack = null;

        EventsController.OnArmorLevelUpEvent -= ArmorLevelUp;
        EventsController.OnDamageLevelUpEvent -= DamageLevelUp;
        EventsController.OnEndMountEvent -= OnEndMountEvent;
    }

    void OnEndMountEvent(MountAI value)
    {
        ShowWeapon(true);
    }

    public void HideShield()
    {
        shieldPoint.localScale = new Vector3(0, 0, 0);
    }

    public void ShowShield()
    {
        shieldPoint.localScale = Vector3.one;
    }

    /// <summary>
    /// Ignores its argument and always shows the weapon, raising OnShowWeapon twice in a row, first
    /// here and then inside ShowWeapon.
    /// </summary>
    void OnInputDisable(bool obj)
    {
        OnShowWeapon?.Invoke(true);
        ShowWeapon(true);
    }

    private void UseRockCallback()
    {
    }

    /// <summary>
    /// Stops any running tweens on this object, the shield and the axe, then sets the shield and
    /// axe to three times their normal scale.
    /// </summary>
    private void ArmorLevelUp()
    {
        gameObject.transform.DOKill();

        shieldPoint.DOKill();
        shieldPoint.localScale = Vector3.one * 3;

        axeModel.DOKill();
        axeModel.localScale = Vector3.one * 3;

        if (shieldEffectTween != null)
            shieldEffectTween.Kill();
    }

    private void DamageLevelUp()
    {
        // The saved damage level selects the attack animation; it is 0 when never saved.
        int index = PlayerPrefs.GetInt(PPKeys.DamageLevel.ToString(), 0);
        animator.SetInteger("AttackIndex", index);
    }

    private void AxeAttackCallback()
    {
    }

    private void SwordAttackCallback()
    {
        frontCollider.RemoveQueue();
        gameObject.GetComponent<AudioSource>().Play();
        // The clip is started both as the source's main playback and as a one-shot, so two
        // instances can sound together.
        gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);

        shieldUpgradeParticle.Stop();
        shieldUpgradeParticle.Play();

        axeModel.transform.DOKill();
        axeModel.transform.DOLocalMove(axeIdlePos, 0.2f).SetEase(Ease.OutExpo);
        axeModel.transform.DOLocalRotate(axeIdleRotation, 0.2f).SetEase(Ease.OutExpo);
    }

    private void SwordAttackStartCallback()
    {
        axeModel.transform.DOKill();
        // The 0.2 s move decides when the hit lands, because its completion calls
        // SwordAttackCallback; the rotation tween runs alongside it.
        axeModel.transform.DOLocalMove(axeHitPos, 0.2f).OnComplete(SwordAttackCallback);
        axeModel.transform.DOLocalRotate(axeHitRotation, 0.2f);
    }

    void OnTriggerEnterFromChild(Collider other)
    {
        var life = other.GetComponentInParent<ALife>();

        if (life != null)
        {
            // Each target with an ALife in its parents takes the configured player damage once per
            // trigger entry.
            life.TakeDamage(GlobalGameConfig.instance.playerData.damage);
            damageDeal += GlobalGameConfig.instance.playerData.damage;
            colFound++;
        }

        // The hit sound plays on every trigger entry, with or without an ALife.
        gameObject.GetComponent<AudioSource>().Play();
        gameObject.GetComponent<AudioSource>().PlayOneShot(gameObject.GetComponent<AudioSource>().clip);

        // The burst plays only when the collider's object has a ParticleSystem: the system is
        // restarted and then 5 extra particles are emitted.
        if (frontCollider.GetColliderGameObject().GetComponent<ParticleSystem>())
        {
            frontCollider.GetColliderGameObject().GetComponent<ParticleSystem>().Stop();
            frontCollider.GetColliderGameObject().GetComponent<ParticleSystem>().Play();
            frontCollider.GetColliderGameObject().GetComponent<ParticleSystem>().Emit(5);
        }

        // Invoke finds the method by name, so renaming TurnOffEmitting silently stops this delayed
        // call.
        Invoke("TurnOffEmitting", 0.1f);
    }

    private void TurnOffEmitting()
    {

    }

    void OnTriggerExitFromChild(Collider other)
    {
    }

    public void ReadyForAttack()
    {
        // Turns the player's animator back on through PlayerController.
        PlayerController.instance.DisableAnimation(false);
    }

    private void ReadyForMine()
    {
    }

    /// <summary>
    /// Triggers on this object's own collider go to the rock depositor, apart from the front
    /// collider's hits.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        rockDepositor.OnRockHit(other);
    }

    public void ShowWeapon(bool value)
    {
        Debug.LogError("SHOW WEAPON");

        int weaponIndex = PlayerPrefs.GetInt(PPKeys.PlayerWeaponLevel.ToString(), 0);
        // At weapon level 0 both the sword and the axe are flattened to zero height; above 0 the
        // sword shows at full scale and the axe stays flattened.
        if (weaponIndex == 0)
        {
            swordPoint.localScale = axePoint.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            swordPoint.localScale = Vector3.one;
            axePoint.localScale = new Vector3(1, 0, 1);
        }

        // The argument does not change the scaling above; it is only passed on to OnShowWeapon
        // listeners.
        OnShowWeapon?.Invoke(value);
    }
}

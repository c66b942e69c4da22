/*
 * Drives the player character: the static instance, movement from joystick input, animation and
 * walk effects, and the death and revive cycle. Awake publishes the instance and caches sibling
 * components, and Update, once the game has started, moves the player through whichever of
 * NavMeshAgent or CharacterController is active. Handlers subscribed on enable react to health
 * changes, heals, level-ups, tower falls and revives. A death locks the health UI, records the
 * death, scatters rock and opens the revive window, and a revive teleports the player back and
 * unlocks health. The disabled flag shared by these paths makes the death steps run once per life
 * and blocks heals meanwhile.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public partial class PlayerController : MonoBehaviour
{
    [SerializeField] private Joystick joystick;
    [SerializeField] public Animator animator;
    [SerializeField] private UIHealth uIHealth;
    [SerializeField] public Transform weaponHolder;
    [SerializeField] private Transform rockDepositePoint;
    [SerializeField] private ParticleSystem playerHealthParticle;
    [SerializeField] private ParticleSystem playerWalkParticle;
    [SerializeField] private GameObject revivePortal;

    [HideInInspector] public JoystickMovement joystickMovement;
    [HideInInspector] public PlayerWeaponController playerWeapon;

    private NavMeshAgent agent;
    private CharacterController charController;
    private ALife life;
    /// <summary>
    /// Set while the player is dead and waiting to revive; it stops heals and a repeated death
    /// sequence.
    /// </summary>
    private bool disabled;
    private bool isOldSkin;
    [HideInInspector] public bool onMount;

    public static PlayerController instance;

    public void DisableAnimation(bool value)
    {
        animator.enabled = !value;
    }

    public ALife GetLife()
    {
        return life;
    }

    public float GetVelocity()
    {
        return charController.velocity.magnitude;
    }

    internal void UpdateAnimator(Animator newAnimator)
    {
        animator = newAnimator;
    }

    private void Awake()
    {
        // Both the local singleton and Globals point at this object, so other code reaches it
        // either way.
        instance = Globals.playerController = this;
        agent = GetComponent<NavMeshAgent>();
        charController = GetComponent<CharacterController>();
        life = GetComponent<ALife>();
        playerWeapon = gameObject.GetComponent<PlayerWeaponController>();
        joystickMovement = GetComponent<JoystickMovement>();
    }

    /// <summary>
    /// Layer 8 objects never collide with each other.
    /// </summary>
    public void Start()
    {
        Physics.IgnoreLayerCollision(8, 8);

        // The armor level is reset to 0 every time the player starts.
        PPController.SetItem(PPKeys.ArmorLevel, 0);

        uIHealth.Initialize(GlobalGameConfig.instance.playerData.health);
        uIHealth.SetHealth(life);
        life.SetMaxHealth(GlobalGameConfig.instance.playerData.health);
    }

    private void Update()
    {
        if (GlobalGameConfig.instance.IsGameStarted() == false)
            return;

        // The agent is enabled only while the CharacterController is off, so exactly one of them
        // moves the player each frame.
        agent.enabled = !charController.enabled;

        float moveSpeed;
        var input = joystickMovement.GetMovement();

        if (GameManager.Instance.IsTutorial())
        {
            // In the tutorial, near-zero input becomes forward, so the player keeps walking
            // without touching the joystick.
            if (input.magnitude < 0.1f)
                input = Vector3.forward;
        }


        if (agent.enabled)
        {
            // Agent velocity is in units per second, so no frame time is applied here, unlike the
            // Move call below.
            agent.velocity = input * GlobalGameConfig.instance.playerMoveSpeed;
            moveSpeed = agent.velocity.magnitude;
        }
        else
        {
            charController.Move(input * GlobalGameConfig.instance.playerMoveSpeed * Time.deltaTime);
            moveSpeed = charController.velocity.magnitude;
            // Speeds above 1 are halved for the animator only: 4 becomes 2, while 0.8 stays 0.8.
            if (moveSpeed > 1)
                moveSpeed *= 0.5f;
        }

        if (moveSpeed > 0.2f)
            playerWalkParticle.Play();
        else
            playerWalkParticle.Stop();

        animator.SetFloat("Speed", moveSpeed);

        // Zero input keeps the last facing instead of assigning a zero forward vector.
        if (input.magnitude > 0)
            transform.forward = input;
    }

    /// <summary>
    /// The handlers are subscribed each time the object is enabled and removed in OnDisable.
    /// These flags are cleared each time the object is enabled. The shield is shown and then
    /// immediately scaled to zero, so it ends up hidden.
    /// </summary>
    private void OnEnable()
    {
        GameEvents.OnPlayerHealthChange += OnHealthChange;

        EventsController.OnPlayerLevelUpEvent += PlayerLevelUpEvent;
        EventsController.OnPlayerHealEvent += PlayerHealEvent;
        EventsController.OnPlayerTowerFallEvent += PlayerTowerFall;
        EventsController.OnPlayerReviveEvent += PlayerReviveEvent;

        PlayerPrefs.SetInt(PPKeys.isFirstLevelKey.ToString(), 0);
        PlayerPrefs.SetInt(PPKeys.wasKilledKey.ToString(), 0);

        ArmorLevelUp();
        playerWeapon.HideShield();
    }

    public void ToggleSkin()
    {
        isOldSkin = !isOldSkin;
    }

    private void UnlockPlayerHealth()
    {
        disabled = false;
        uIHealth.gameObject.SetActive(true);
        GameEvents.UpdatePlayerHealthEvent(life.Health);
    }

    private void LockPlayerHealth()
    {
        disabled = true;
        uIHealth.gameObject.SetActive(false);
        GameEvents.UpdatePlayerHealthEvent(life.Health);
    }

    private void OnDisable()
    {
        GameEvents.OnPlayerHealthChange -= OnHealthChange;

        EventsController.OnPlayerLevelUpEvent -= PlayerLevelUpEvent;
        EventsController.OnPlayerHealEvent -= PlayerHealEvent;
        EventsController.OnPlayerTowerFallEvent -= PlayerTowerFall;
        EventsController.OnPlayerReviveEvent -= PlayerReviveEvent;
    }

    public void ShowWeapon(bool enable)
    {
        playerWeapon.ShowWeapon(enable);
    }

    private void ArmorLevelUp()
    {
        //To open shield without press shield button
        playerWeapon.ShowShield();
    }

    private void PlayerReviveEvent()
    {
        DoTeleport(GlobalGameConfig.instance.respawnPosition);
    }

    private void PlayerTowerFall()
    {
        ClaimableZone.instance.ClaimTower();
    }

    private void PlayerHealEvent()
    {
        if (disabled)
            return;

        int baseCount = PPController.GetCompleteBaseCount();
        // With a level capacity of 2, completed base counts 0 to 2 heal the current base and 3 or
        // more heal the player.
        if (baseCount < GlobalGameConfig.instance.GetPlayerLevelCapacity() + 1)
        {
            // Adds the heal cost to the collected rock total, which also refreshes the base's
            // progress before it heals.
            PPController.BulkDepositRock(GlobalGameConfig.instance.GetPlayerHealCost());
            BaseController.instance.GetCurrentBase().Heal(GlobalGameConfig.instance.GetPlayerHealAmount());
        }
        else
        {
            life.Heal(GlobalGameConfig.instance.GetPlayerHealAmount());
        }
    }

    private void PlayerLevelUpEvent()
    {
        life.SetMaxHealth(GlobalGameConfig.instance.playerData.health);
    }

    private void OnHealthChange()
    {
        playerHealthParticle.Play();
        if (life.Health > 0)
        {
            animator.SetTrigger("OnHit");
        }
        else if (!disabled)
        {
            LockPlayerHealth();
            PPController.RemovePlayer();

            // The bound is drawn again on every check, so either 6 or 7 rocks drop, spread within
            // a radius of 4 on the ground plane.
            for (int i = 0; i < Random.Range(6, 8); i++)
            {
                Vector2 rnd = UnityEngine.Random.insideUnitCircle * 4;
                RockController rock = Instantiate(PoolController.instance.rockPref);
                rock.transform.position = transform.position;
                rock.Initialize(new Vector3(rnd.x, 0, rnd.y), 4, null, null);
            }

            // This spends the whole collected rock count, from Rock and from the collected total.
            PPController.UseRock(PPController.GetRockCount());
            PlayerReviveWindow.window.open();
            PlayerReviveWindow.window.reset();
        }
    }


    /// <summary>
    /// Runs as a coroutine on this component, so the player object must be active when this is
    /// called.
    /// </summary>
    public void DoTeleport(Vector3 position)
    {
        StartCoroutine(DoDelayedTeleport(position));
    }

    /// <summary>
    /// The revive portal shows for a second, then the player stands at the position alive again.
    /// </summary>
    private IEnumerator DoDelayedTeleport(Vector3 position)
    {
        revivePortal.SetActive(true);
        yield return new WaitForSeconds(1f);
        transform.position = position;
        revivePortal.SetActive(false);
        life.ResetHealth();
        UnlockPlayerHealth();
    }

    public void GotHit(int damage)
    {
        life.TakeDamage(damage);
    }

    /// <summary>
    /// The player keeps no list of lives of its own, so a rebuilt base needs nothing here.
    /// </summary>
    public void UpdateAlifesList()
    {
    }
}

/*
 * Runs one pooled soldier or elite. InstantiateNPC activates it with its rank, slot and full
 * health. OnEnable refreshes the life multiplier, plays a scale-in tween and subscribes to player
 * attacks and level-ups, which then change its ALife health. SetPositionOnPath chooses between
 * moving toward the path's heart and attacking there. DieHandle sets the Dead state, after which
 * OnHealthChange broadcasts the kill.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class NPCController : MonoBehaviour
{
	[SerializeField] public Animator animator;
	public NPCType npcType;
	[SerializeField] private int initLife;
	[SerializeField] private int lifeMultiplier;
	[HideInInspector] public ALife life;
	[HideInInspector] public NavmeshMovement navmeshMovement;
	[HideInInspector] public NPCWeaponController weaponController;
	[HideInInspector] public int posIndex;
	public NPCState state;
	public bool isAttackedByPlayer;
	[SerializeField] private float attackStopDistance;
	[HideInInspector] public SoldierSpawnInfo spawnInfo;
	/// <summary>
	/// Set by InstantiateNPC, reset to 0 by OnEnable and AttackedByPlayer, and rolled as 0 to 99 by
	/// HitByNPC.
	/// </summary>
	[HideInInspector] public int chosen;

	[SerializeField] private Transform playerT;
	[HideInInspector] public NPCState lastState;
	[SerializeField] public NPCController currentTarget;
	[HideInInspector] public Transform path;
	[HideInInspector] public NPCMovement movement;
	[HideInInspector] public UIHealth uiHealth;
	public bool poolable;
	public Weapon EquippedWeapon;
	public int UpgradeLevel;
	protected Vector3 lastPosition;
	private static readonly float[] points = new[] { 1f, .75f, .5f, .25f, 0f };
	protected float playerAttackDuration;

	private float initStopDistance;
	private bool isElite;

	public virtual void Awake()
	{
		weaponController = GetComponent<NPCWeaponController>();
		navmeshMovement = GetComponent<NavmeshMovement>();
		animator = GetComponent<Animator>();
		life = GetComponent<ALife>();
		movement = GetComponent<NPCMovement>();
		uiHealth = GetComponentInChildren<UIHealth>();

		// Jitters the stop distance per instance by up to one unit either way, so 6 becomes 5 to
		// 7, and initStopDistance keeps that value.
		attackStopDistance += Random.Range(-1f, 1f);

		initStopDistance = attackStopDistance;
	}

	public virtual void Start()
	{
		SetNavAgent(true);
	}

	public void SetCurrentTarget(NPCController target)
	{
		this.currentTarget = target;
	}

	public virtual void OnEnable()
	{
		// Overwrites the serialized multiplier on every enable; when InstantiateNPC activates an
		// inactive object, this runs before SetMaxHealth reads it.
		lifeMultiplier = GameManager.Instance.NPCLifeMultipliers[
			GameManager.Instance.CurrentLCDReference.ReferenceName].Value;

		isAttackedByPlayer = false;
		playerAttackDuration = 0;
		chosen = 0;
		var randomScale = UnityEngine.Random.Range(1f, 1.5f);
		var targetScale = Vector3.one * 1f;

		this.transform.localScale = Vector3.one * .5f;
		this.transform.DOScale(targetScale, .25f)
			.SetDelay(UnityEngine.Random.Range(0f, .5f));
		EventManager.UpdateListener(GameEvent.OnPlayerAttack, PlayerAttacked);
		EventsController.OnPlayerLevelUpEvent += PlayerLevelUpEvent;
	}

	public virtual void OnDisable()
	{
		EventManager.RemoveListener(GameEvent.OnPlayerAttack, PlayerAttacked);
		EventsController.OnPlayerLevelUpEvent -= PlayerLevelUpEvent;
	}


	private void PlayerLevelUpEvent()
	{
		// The elite bonus halves the total rather than the gain. A soldier at 100 with multiplier
		// 2 gains 60 to reach 160, an elite adds 80 to reach 240, and anything above 400 is
		// capped.
		var healthGain = (this.npcType == NPCType.Soldier) ? 30 : 120;
		this.life.Health += healthGain * GameManager.Instance.CurrentLCD.lifeMultiplier;
		if (isElite)
		{
			this.life.Health += Mathf.CeilToInt(this.life.Health / 2);
		}

		if (this.life.Health > 400)
			this.life.Health = 400;
	}

	public void DisableAttack(bool disableMelee)
	{
		this.weaponController.DisableAttack(disableMelee);
	}

	public void DoAttack(Vector3 pos)
	{
		this.transform.DOKill();
		animator.SetFloat("AttackIndex", UnityEngine.Random.Range(0, 4));

		if (this.spawnInfo.coloniesType == ColoniesType.Spear)
		{
			this.weaponController.BowAttack(pos);
		}

		if (this.spawnInfo.coloniesType == ColoniesType.Bow)
		{
			this.weaponController.BowAttack(pos);
		}

		if (this.spawnInfo.coloniesType == ColoniesType.Sword)
		{
			// SwordAttackCallback checks its distance against this position before counting a
			// melee hit.
			this.weaponController.targetPos = pos;
			animator.SetTrigger("Attack");
		}
	}

	/// <summary>
	/// Turns the NPC toward fighting the player: it clears attack timing, re-ensures the
	/// OnPlayerAttack listener and drops its NPC target.
	/// </summary>
	public void AttackedByPlayer(Transform player)
	{
		this.transform.DOKill();
		this.ClearPlayerAttack();

		this.isAttackedByPlayer = true;
		EventManager.UpdateListener(GameEvent.OnPlayerAttack, PlayerAttacked);

		playerT = player;
		this.chosen = 0;

		this.currentTarget = null;
	}

	public void HitByNPC()
	{
		// Once an NPC has hit this one, player attacks stop damaging it until it is re-enabled or
		// attacked by the player again.
		this.transform.DOKill();
		this.ClearPlayerAttack();

		this.isAttackedByPlayer = false;
		EventManager.RemoveListener(GameEvent.OnPlayerAttack, PlayerAttacked);
		chosen = UnityEngine.Random.Range(0, 100);
	}

	public void DisableAllAttack()
	{
		this.DisableAttack(true);
		var balista = this.weaponController.GetComponent<BalistaController>();
		if (balista != null)
		{
			balista.DisableAttack();
		}
	}

	protected void ClearPlayerAttack()
	{
		this.playerAttackDuration = 0;
	}

	protected void PlayerAttacked()
	{
		// Below .25 a hit deals 1 or 2 and disables attacks only if health would reach 0 or less.
		// Otherwise attacks are disabled first and 2 is taken, because the integer Range excludes
		// 3.
		HapticManager.Light();
		if (this.playerAttackDuration < .25f)
		{
			var damage = UnityEngine.Random.Range(1, 3);
			if (this.life.Health - damage <= 0)
			{
				DisableAllAttack();
				this.life.Health = 0;
			}
			else
				this.life.Health -= damage;
		}
		else
		{
			DisableAllAttack();
			// Assigns the reduced health and tests it in one step, clamping a negative result to
			// 0.
			if ((this.life.Health = this.life.Health - UnityEngine.Random.Range(2, 3)) <= 0)
				this.life.Health = 0;
		}

		this.playerAttackDuration = 0;
	}

	protected internal virtual void OnHealthChange()
	{
		// Acts only after DieHandle has set the Dead state, and any type other than Soldier counts
		// as an elite kill.
		if (this.state == NPCState.Dead)
		{
			this.navmeshMovement.DisableMovement();

			if (this.npcType == NPCType.Soldier)
				EventManager.Broadcast(GameEvent.OnSoldierKilled);
			else
				EventManager.Broadcast(GameEvent.OnEliteSoldierKilled);
		}
	}

	public void SetDestination(Vector3 position)
	{
		this.navmeshMovement.SetDestination(position);
	}

	public void SetNavAgent(bool value)
	{
		this.navmeshMovement.SetAgent(value);
	}

	public Animator GetAnimator()
	{
		return this.animator;
	}

	public void SetPositionOnPath(PathCreation.PathCreator bezierPath)
	{
		var colActive = GameManager.Instance.currentColonies[ColoniesTag.Colonies_1].activeSelf ||
		                GameManager.Instance.currentColonies[ColoniesTag.Colonies_2].activeSelf;
		// The voice threshold is 0 when neither colony is active. Otherwise it is 0.2 plus 0.1 per
		// elite flag and per coloniesType value above 1, so a non-elite of value 2 gives 0.3.
		var soundBase = (colActive) ? 0.2f + (0.1f * (((!isElite) ? 0 : 1) + (int)this.spawnInfo.coloniesType - 1)) : 0f;

		var toHeart = bezierPath.heart - this.transform.position;
		toHeart.y = 0;
		// Horizontal distance from the heart to the player maps to 1 at 5 units or less, 0.5 at
		// 15, and 0 at 25 or more.
		var closeness = 1f - Mathf.InverseLerp(5f, 25f,
			new Vector3(bezierPath.heart.x, 0, bezierPath.heart.z)
				.DistanceTo(new Vector3(playerT.transform.position.x, 0, playerT.transform.position.z)));
		if (this.lastState != NPCState.Dead)
		{
			if (closeness > soundBase)
				EventManager.Broadcast(GameEvent.OnNPCVoiceHit, this.gameObject);
		}

		// If the .4 test passes, the state simply becomes Attacking. If both tests fail, movement
		// stops and a path to the heart is calculated as Moving. If only the .4 test fails,
		// movement stops and the NPC turns to face the heart on Y as Attacking.
		if (!MathEx.IsInsideCircle(this.transform.position, 3, bezierPath.heart, .4f))
		{
			if (!MathEx.IsInsideCircle(this.transform.position, 3, bezierPath.heart))
			{
				navmeshMovement.DisableMovement();
				navmeshMovement.CalculatePath(bezierPath.heart);
				this.state = NPCState.Moving;
			}
			else
			{
				navmeshMovement.DisableMovement();
				this.state = NPCState.Attacking;
				this.transform.DOLookAt(this.transform.position + toHeart, .3f, AxisConstraint.Y);
			}
		}
		else
		{
			this.state = NPCState.Attacking;
		}
	}

	public void DisableMovement()
	{
		this.navmeshMovement.DisableMovement();
	}

	public int LayerId
	{
		get { return this.gameObject.layer; }
	}

	public bool CanFight()
	{
		return this.state != NPCState.Dead && !this.life.isDead;
	}

	public void DieHandle()
	{
		this.lastState = this.state;
		this.state = NPCState.Dead;
	}

	/// <summary>
	/// Activates the pooled unit of this slot with full health; rank 0 is a regular unit, higher
	/// ranks are elites.
	/// </summary>
	public void InstantiateNPC(int rank, int index, bool isElite, int chosen)
	{
		this.posIndex = index;
		this.isElite = isElite;
		// The weapon controller reads this flag for the elite arrow bonus. Max health is initLife
		// times lifeMultiplier, so 50 and 3 give 150.
		this.weaponController.isElite = isElite;
		this.life.level = rank;
		this.gameObject.SetActive(true);
		this.chosen = chosen;
		this.lastState = this.state;
		this.state = NPCState.Ready;
		this.life.SetMaxHealth(this.initLife * this.lifeMultiplier);
	}

	public void OnTargetPoint()
	{
		if (this.path != null)
			this.SetDestination(this.path.position);
	}

	public void GetHitByNPC(int damage, Vector3 hitPos, BaseType baseType, NPCType npcType, NPCController attacker,
		object extra)
	{
		this.HitByNPC();
		this.life.TakeDamage(damage);
	}

	public void ReturnIndex()
	{
	}
}

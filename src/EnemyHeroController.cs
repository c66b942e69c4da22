/*
 * Drives one enemy hero NPC that dies, is revived with stronger stats, and walks back to set
 * points. Awake hides the weapon trail, records the spawn position and publishes the component as
 * the static instance; Start then looks up the nav agent, character controller and hospital. When
 * health drops to zero, OnHealthChange stops the agent, hides the health bar and marks the hero
 * dead. ReviveEvent then raises all three stats by one stored level, restarts the game loop and
 * sends analytics events. MoveTo steers the hero toward a point frame by frame and snaps it onto
 * the point when close.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

[SelectionBase]
public class EnemyHeroController : NPCController
{
	[SerializeField]
	private TrailRenderer weaponTrail;

	[SerializeField]
	private Transform weaponHolder;

	[SerializeField]
	private UIHealth uIHealth;

	[SerializeField]
	private AnimationCurve healthUpgrade;

	[SerializeField]
	private AnimationCurve damageUpgrade;

	[SerializeField]
	private AnimationCurve armorUpgrade;

	/// <summary>
	/// Caps for the stored levels: x for health, y for damage, z for armor. A stat at or above its
	/// cap is not raised on revive.
	/// </summary>
	[SerializeField]
	private Vector3Int maxLevel;

	public ALife hospital;

	private int damageDeal;

	private NavMeshAgent agent;

	private CharacterController charController;

	private bool goingToHeal;

	private Vector3 startPos;

	private bool isDead;

	/// <summary>
	/// Each Awake overwrites this, and any destroyed instance sets it back to null.
	/// </summary>
	public static EnemyHeroController instance;

	private int armor;

	private Transform defendPoint;

	private Transform attackPoint;

	public override void Awake()
	{
		if (weaponTrail != null)
		{
			weaponTrail.emitting = false;
		}
		startPos = base.transform.position;
		instance = this;
		base.Awake();
	}

	public override void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		// Needs a scene object named "Hospital" with an ALife component, or this line throws when
		// Start runs.
		hospital = GameObject.Find("Hospital").GetComponent<ALife>();
		charController = GetComponent<CharacterController>();
		base.Start();
	}

	private void OnDestroy()
	{
		instance = null;
	}

	private IEnumerator GoingToHeal()
	{
		// The flag stays set until MoveTo reaches its target; while it is set, ReviveEvent does
		// nothing and the health bar is hidden.
		goingToHeal = true;
		yield return null;
	}

	private void SwordAttackStartCallback()
	{
		if (weaponTrail != null)
		{
			weaponTrail.emitting = true;
			// Invoke finds the method by its name string, so renaming TurnOffEmitting stops the
			// trail from turning off.
			Invoke("TurnOffEmitting", 0.3f);
		}
	}

	private void TurnOffEmitting()
	{
		weaponTrail.emitting = false;
	}

	private IEnumerator MoveTo(Vector3 returnPos)
	{
		while (Vector3.Distance(returnPos, base.transform.position) > 0.2f)
		{
			// Uses the target's x and z with the hero's own y, so the hero turns only around the
			// vertical axis.
			Vector3 lookRotation = new Vector3(returnPos.x, base.transform.position.y, returnPos.z);
			// Each frame turns a fraction of the remaining angle; at 60 fps that is about 5/60,
			// roughly 8%.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(lookRotation - base.transform.position), Time.deltaTime * 5f);
			base.SetDestination(returnPos);
			yield return null;
		}
		goingToHeal = false;
		// Closes the last gap of under 0.2 units left by the loop.
		base.transform.position = returnPos;
		yield return null;
	}

	private void PlayerHelthLevelUp()
	{
		if (PPController.GetItem(PPKeys.PlayerHealthLevel) < maxLevel.x)
		{
			int upgradeLevel = PPController.GetItem(PPKeys.PlayerHealthLevel) + 1;
			byte shouldUsePlayerPrefs = 0;
			// The level is saved only when this check passes, but max health is set from the curve
			// either way. Example: stored level 2 with cap 5 gives level 3, so max health is set
			// to healthUpgrade(3) truncated to an int.
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				PPController.SetItem(PPKeys.PlayerHealthLevel, upgradeLevel);
			}
			life.SetMaxHealth((int)healthUpgrade.Evaluate(upgradeLevel));
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_HP, upgradeLevel);
		}
	}

	private void DamageLevelUp()
	{
		if (PPController.GetItem(PPKeys.DamageLevel) < maxLevel.y)
		{
			int upgradeLevel = PPController.GetItem(PPKeys.DamageLevel) + 1;
			byte shouldUsePlayerPrefs = 0;
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				PPController.SetItem(PPKeys.DamageLevel, upgradeLevel);
			}
			SetDamage(damageUpgrade.Evaluate(upgradeLevel));
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_DMG, upgradeLevel);
		}
	}

	private void ArmorLevelUp()
	{
		if (PPController.GetItem(PPKeys.ArmorLevel) < maxLevel.z)
		{
			int upgradeLevel = PPController.GetItem(PPKeys.ArmorLevel) + 1;
			byte shouldUsePlayerPrefs = 0;
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				PPController.SetItem(PPKeys.ArmorLevel, upgradeLevel);
			}
			SetArmor((int)armorUpgrade.Evaluate(upgradeLevel));
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_ARMOR, upgradeLevel);
		}
	}

	public void SetDamage(float damage)
	{
		// Truncates toward zero, so 12.9 becomes 12.
		damageDeal = (int)damage;
	}

	public void SetArmor(int value)
	{
		armor = value;
	}

	public void PreConfig(Transform defendPoint, Transform attackPoint)
	{
		this.defendPoint = defendPoint;
		this.attackPoint = attackPoint;
	}

	public void SetDefend()
	{
		path = defendPoint;
		state = NPCState.Defend;
		// PreConfig must run first, or defendPoint is null here.
		GoBackToPosition(defendPoint.position);
	}

	public void GoBackToPosition(Vector3 returnPos)
	{
		StartCoroutine(MoveTo(returnPos));
	}

	[Button]
	public void ReviveEvent()
	{
		if (isDead && !goingToHeal)
		{
			PlayerHelthLevelUp();
			DamageLevelUp();
			ArmorLevelUp();
			GameRoot.GetGameLoop().StartGame();
			AppsFlyerUtils.SendEvent(AFInAppEvents.PET_REVIVE, null);
			AppsFlyerUtils.SendEvent(AFInAppEvents.LEVEL_ACHIEVED, new AFInAppEvents.WithSpecialParameter(AFInAppEvents.LEVEL, GameRoot.GetGameLoop().GetGameLvl().ToString()));
			// Clearing the flag after the upgrades means a repeated call before the next death
			// raises no stats.
			isDead = false;
		}
	}

	protected internal override void OnHealthChange()
	{
		base.OnHealthChange();
		if (life.Health <= 0)
		{
			// Setting the destination to the current position halts the agent where it stands.
			agent.SetDestination(base.transform.position);
			uIHealth.gameObject.SetActive(value: false);
			isDead = true;
		}
		if (goingToHeal)
		{
			uIHealth.gameObject.SetActive(value: false);
		}
	}
}

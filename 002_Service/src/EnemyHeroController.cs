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

	[SerializeField]
	private Vector3Int maxLevel;

	public ALife hospital;

	private int damageDeal;

	private NavMeshAgent agent;

	private CharacterController charController;

	private bool goingToHeal;

	private Vector3 startPos;

	private bool isDead;

	public override void Awake()
	{
		if (weaponTrail != null)
		{
			weaponTrail.emitting = false;
		}
		// Spawn position is recorded before base setup runs.
		startPos = base.transform.position;
		base.Awake();
	}

	public override void Start()
	{
		agent = GetComponent<NavMeshAgent>();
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
		goingToHeal = true;
		yield return null;
	}

	private void SwordAttackStartCallback()
	{
		if (weaponTrail != null)
		{
			weaponTrail.emitting = true;
			// The trail shows for 0.3 seconds per swing; TurnOffEmitting is only scheduled here
			// after the null check.
			Invoke("TurnOffEmitting", 0.3f);
		}
	}

	private void TurnOffEmitting()
	{
		weaponTrail.emitting = false;
	}

	private IEnumerator MoveTo(Vector3 returnPos)
	{
		// The loop keeps setting the destination each frame until the hero is within 0.2 units.
		while (Vector3.Distance(returnPos, base.transform.position) > 0.2f)
		{
			Vector3 lookRotation = new Vector3(returnPos.x, base.transform.position.y, returnPos.z);
			// A factor of deltaTime * 5 turns the hero about a twelfth of the way toward the
			// target each frame at 60 fps.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, Quaternion.LookRotation(lookRotation - base.transform.position), Time.deltaTime * 5f);
			agent.SetDestination(returnPos);
			yield return null;
		}
		goingToHeal = false;
		// The hero snaps to the spawn position recorded in Awake, not to returnPos, once it is
		// within 0.2 units of the target.
		base.transform.position = startPos;
		yield return null;
	}

	private void PlayerHelthLevelUp()
	{
		if (GameManager.skills.HealthLevel < maxLevel.x)
		{
			int upgradeLevel = GameManager.skills.HealthLevel + 1;
			byte shouldUsePlayerPrefs = 0;
			// The new level is stored only when this returns true, yet analytics and the stat
			// curves below still use upgradeLevel.
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				GameManager.skills.HealthLevel = upgradeLevel;
			}
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_HP, upgradeLevel);
		}
	}

	private void DamageLevelUp()
	{
		if (GameManager.skills.AttackLevel < maxLevel.y)
		{
			int upgradeLevel = GameManager.skills.AttackLevel + 1;
			byte shouldUsePlayerPrefs = 0;
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				GameManager.skills.AttackLevel = upgradeLevel;
			}
			SetDamage(damageUpgrade.Evaluate(upgradeLevel));
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_DMG, upgradeLevel);
		}
	}

	private void ArmorLevelUp()
	{
		if (GameManager.skills.ArmorLevel < maxLevel.z)
		{
			int upgradeLevel = GameManager.skills.ArmorLevel + 1;
			byte shouldUsePlayerPrefs = 0;
			if (FixedInt.ShouldUsePlayerPrefs(upgradeLevel, ref shouldUsePlayerPrefs))
			{
				AppsFlyerUtils.SendLevelProgress(GameConstants.HERO_UPGRADE, upgradeLevel);
				GameManager.skills.ArmorLevel = upgradeLevel;
			}
			// The curve value is truncated, so 3.7 gives 3 armour.
			SetArmor((int)armorUpgrade.Evaluate(upgradeLevel));
			AppsFlyerUtils.SendLevelProgress(GameConstants.PLAYER_UPGRADE_ARMOR, upgradeLevel);
		}
	}

	public void GoBackToPosition(Vector3 returnPos)
	{
		StartCoroutine(MoveTo(returnPos));
	}

	[Button]
	public void ReviveEvent()
	{
		// Revival runs only once per death and not while the hero is heading to heal; isDead is
		// cleared last, so a second call before the reset does nothing.
		if (isDead && !goingToHeal)
		{
			PlayerHelthLevelUp();
			DamageLevelUp();
			ArmorLevelUp();
			GameRoot.GetGameLoop().StartGame();
			AppsFlyerUtils.SendEvent(AFInAppEvents.PET_REVIVE, null);
			AppsFlyerUtils.SendEvent(AFInAppEvents.LEVEL_ACHIEVED, new AFInAppEvents.WithSpecialParameter(AFInAppEvents.LEVEL, GameRoot.GetGameLoop().GetGameLvl().ToString()));
			isDead = false;
		}
	}

	protected override void OnHealthChange()
	{
		base.OnHealthChange();
		bool num = Health <= 0;
		if (num)
		{
			// Setting the destination to its own position halts the agent where it fell.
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

/*
 * Fires a cannon shot at dirTarget, then damages every collider within damageRadius of that point
 * that has the attack tag and layer. When the component is enabled or disabled, it checks
 * dirTarget's first child: a matching collider starts the StartSooting coroutine on enable and
 * stops all coroutines on disable. Each run spawns the projectile and blast effect, waits half a
 * second, then applies falloff damage. Tower-fall, chest, reach-home and base-won events stop all
 * coroutines, which cancels any hit still waiting.
 */
using System.Collections;
using UnityEngine;

public class Canon : MonoBehaviour
{
	/// <summary>
	/// Radius of the damage sphere and also the divisor of the falloff, so it must stay above zero.
	/// </summary>
	public float damageRadius = 5f;
	[SerializeField]
	private string attackTag = "TAG_MOB";
	[SerializeField]
	private string attackLayer = "THROWABLE";
	public Transform model;
	public Transform dirTarget;
	public Transform startPoint;
	public GameObject canonPrefab;
	public ParticleSystem explosion;
	private int count;
	private BaseController baseController;
	/// <summary>
	/// Upper limit of one hit as a fraction of the target's max health; stage 1 uses the
	/// first-level value and every other stage uses the second.
	/// </summary>
	private float maxDamage;
	private void Awake()
	{
		// The EventsController handlers are the same in both branches; only the source of the
		// chest-falling event switches between GameEvents and GameEvents4Venus.
		if (GameManager.IsNewVenuGame)
		{
			EventsController.OnEnemyTowerFallEvent += this.EnemyTownHallFall;
			GameEvents.ChestFalling += this.EnemyTownHallFall;
			EventsController.OnReachHomeEvent += this.PlayerHomeReturn;
		}
		else
		{
			EventsController.OnEnemyTowerFallEvent += this.EnemyTownHallFall;
			GameEvents4Venus.ChestFalling += this.EnemyTownHallFall;
			EventsController.OnReachHomeEvent += this.PlayerHomeReturn;
		}
	}
	private void Start()
	{
		this.maxDamage = (DevelopSection.Instance.CurrentStageIndex == 1) ? DevelopSection.Instance.firstLevelEnemyDeadDamage : DevelopSection.Instance.secondLevelEnemyDeadDamage;
	}
	private void OnEnable()
	{
		if (GameManager.IsNewVenuGame)
		{
			EventsController.OnWatchTowerLevelUpEvent += this.TowerLevelUp;
			GameEvents.BaseWon += this.PlayerHomeReturn;
		}
		else
		{
			EventsController.OnWatchTowerLevelUpEvent += this.TowerLevelUp;
			GameEvents4Venus.BaseWon += this.PlayerHomeReturn;
		}
		// Only the first child of dirTarget is checked; if it already carries a matching collider
		// when the component turns on, a shot starts at once.
		if (this.dirTarget.childCount > 0)
		{
			Collider childCollider = this.dirTarget.GetChild(0).GetComponent<Collider>();
			if (childCollider != null)
			{
				this.OnTriggerEnterFromChild(childCollider);
			}
		}
	}
	private void OnDisable()
	{
		if (GameManager.IsNewVenuGame)
		{
			EventsController.OnWatchTowerLevelUpEvent -= this.TowerLevelUp;
			GameEvents.BaseWon -= this.PlayerHomeReturn;
		}
		else
		{
			EventsController.OnWatchTowerLevelUpEvent -= this.TowerLevelUp;
			GameEvents4Venus.BaseWon -= this.PlayerHomeReturn;
		}
		if (this.dirTarget.childCount > 0)
		{
			Collider childCollider = this.dirTarget.GetChild(0).GetComponent<Collider>();
			if (childCollider != null)
			{
				this.OnTriggerExitFromChild(childCollider);
			}
		}
	}
	private void EnemyTownHallFall()
	{
		base.StopAllCoroutines();
	}
	private void PlayerHomeReturn()
	{
		base.StopAllCoroutines();
	}
	private void TowerLevelUp(BaseType baseType)
	{
		if (baseType == BaseType.WatchTower || baseType == BaseType.WatchTower2)
		{
			this.maxDamage = ((DevelopSection.Instance.CurrentStageIndex == 1) ? DevelopSection.Instance.firstLevelEnemyDeadDamage : DevelopSection.Instance.secondLevelEnemyDeadDamage);
			// The template explosion is moved to the target and rewound with Clear and Simulate,
			// so Play restarts it from its first frame.
			this.explosion.transform.position = this.dirTarget.position;
			this.explosion.Clear();
			this.explosion.Simulate(0f, true, true);
			this.explosion.Play();
		}
	}
	private void OnTriggerEnterFromChild(Collider other)
	{
		if (!other.CompareTag(this.attackTag) || other.gameObject.layer != LayerMask.NameToLayer(this.attackLayer))
		{
			return;
		}
		base.StartCoroutine(this.StartSooting());
	}
	private void OnTriggerExitFromChild(Collider other)
	{
		if (!other.CompareTag(this.attackTag) || other.gameObject.layer != LayerMask.NameToLayer(this.attackLayer))
		{
			return;
		}
		base.StopAllCoroutines();
	}
	private IEnumerator StartSooting()
	{
		// Both Destroy calls are scheduled right away, so the effect and projectile are removed
		// after 1 s and 3.5 s even if the coroutine is stopped.
		ParticleSystem particle = Object.Instantiate<ParticleSystem>(this.explosion, this.dirTarget);
		GameObject go = Object.Instantiate<GameObject>(this.canonPrefab, this.startPoint.position, this.startPoint.rotation);
		go.transform.LookAt(this.dirTarget.position);
		particle.Simulate(0f, true, true);
		particle.Play();
		Object.Destroy(particle.gameObject, 1f);
		Object.Destroy(go, 3.5f);
		// Damage lands 0.5 s after the shot; a StopAllCoroutines call during this wait cancels it.
		yield return new WaitForSeconds(0.5f);
		this.ApplyExplosionDamage();
		yield return null;
	}
	private void ApplyExplosionDamage()
	{
		foreach (Collider collider in Physics.OverlapSphere(this.dirTarget.transform.position, this.damageRadius))
		{
			if (collider.tag == this.attackTag && collider.gameObject.layer == LayerMask.NameToLayer(this.attackLayer))
			{
				float maxHealth = collider.GetComponent<BaseController>().GetData().ep.GetFloat(AttributeType.MaxHealth);
				// The distance is measured from the blast point. Past damageRadius the value goes
				// negative, and the 35 minimum then still applies.
				float falloff = (this.damageRadius - Vector3.Distance(collider.transform.position, this.dirTarget.transform.position)) / this.damageRadius;
				// Example: damageRadius 5, distance 2, maxHealth 200 and maxDamage 0.5 give
				// falloff 0.6 and a raw 60, inside 35..100, so 60 damage; at distance 4 the raw 20
				// is raised to 35.
				collider.GetComponent<BaseController>().TakeDamage(Mathf.RoundToInt(Mathf.Clamp(maxHealth * falloff * 0.5f, 35f, maxHealth * this.maxDamage)));
			}
		}
	}
}

/*
 * Keeps a player tower's health bar in step with level-ups and turns it into a fallen tower when
 * its health runs out. Health changes arrive through OnHealthChange. The first change at zero or
 * below, while the tower is not yet dead, runs Collapse. Collapse reparents the tower under its
 * base, makes that base current, calls Stop on the opposing base's AuraSpawner, and destroys the
 * tower's spawn info objects before it reports the fall to GameEndManager.
 */
using static DataManager;
using UnityEngine;
using UnityEngine.AI;

[SelectionBase]
public class PlayerTower : ALife
{
	private void Awake()
	{
		this.baseController = base.GetComponent<BaseController>();
		this.uIHealth = base.GetComponentInChildren<UIHealth>();
		this.nPCController = base.GetComponentInChildren<NPCController>();
	}

	private void OnEnable()
	{
		GameManager.eventVersion2.AddListener(new EventVersion2.EventAction2(this.OnLevelUp));
		EventsController.OnBaseCreateEvent += this.OnBaseCreate;
	}

	private void OnLevelUp()
	{
		// On average, half of the level-ups send the tower's NPC to its target point.
		if (Random.Range(0f, 1f) < 0.5f)
		{
			this.nPCController.OnTargetPoint();
		}
		if (this.uIHealth != null)
		{
			this.uIHealth.SetHealth(base.Health, base.MaxHealth);
			// LevelPlayers is 1-based, so level 1 reads template entry 0.
			this.uIHealth.SetBarFillEffect(DatabaseManager.TowerTemplates.list[0].Level[GameManager.LevelPlayers - 1].health);
		}
	}

	private void OnDisable()
	{
		GameManager.eventVersion2.RemoveListener(new EventVersion2.EventAction2(this.OnLevelUp));
		EventsController.OnBaseCreateEvent -= this.OnBaseCreate;
	}

	private void OnBaseCreate(int index)
	{
		this.baseController.UpdateInfos();
		base.UpdateTargetTransform();
		// The tower is announced for removal from the life list before the player controller
		// updates its own list.
		GameManager.removeFromLife.Invoke(this);
		Globals.playerController.UpdateAlifesList();
	}

	public void ResetInfo()
	{
		this.OnLevelUp();
		// OnLevelUp refreshes the bar first, and then the bar is hidden.
		this.healthBar.SetActive(false);
	}

	private void OnHomeReach()
	{
		base.UpdateTargetTransform();
	}

	private void Start()
	{
		base.ResetHealth();
	}

	public override void OnHealthChange()
	{
		if (this.uIHealth != null)
		{
			this.uIHealth.SetHealth(base.Health, base.MaxHealth);
		}
		// The isDead check keeps a second hit at zero health from collapsing the tower again.
		if (base.Health <= 0 && !base.isDead)
		{
			this.Collapse();
		}
	}

	private void Collapse()
	{
		base.Collapse();
		base.transform.parent = this.baseController.TowerParent;
		BaseController.CurrentBase = this.baseController;
		this.nPCController.OnTargetPoint();
		this.nPCController.animator.SetInteger(ControllerConstants.States, 1);
		base.opponentBase.GetComponent<AuraSpawner>().Stop();
		base.opponentBase.UpdateInfos();
		for (int i = 0; i < base.rrSpawnInfo.Length; i++)
		{
			global::UnityEngine.Object.Destroy(base.rrSpawnInfo[i]);
		}
		for (int i = 0; i < base.infSpawnInfo.Length; i++)
		{
			global::UnityEngine.Object.Destroy(base.infSpawnInfo[i]);
		}
		for (int i = 0; i < base.aplSpawnInfo.Length; i++)
		{
			global::UnityEngine.Object.Destroy(base.aplSpawnInfo[i]);
		}
		GameEndManager.Instance.NewHeroTowerFallen(this);
		Debug.LogError("Something we missing here ? :(");
	}

	public static GoldArrow _goldArrow = new GoldArrow();

	public GameObject healthBar;

	private NPCController nPCController;

	[SerializeField]
	private ParticleSystem fallParticle;

	private NavMeshObstacle navMeshObstacle;

	private BaseController baseController;

	private UIHealth uIHealth;
}

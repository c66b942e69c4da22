/*
 * Drives the player town hall's health bar, its intact or broken castle model, and the mission
 * result saved when it is disabled. OnHealthChange maps the health ratio to the castle pieces that
 * show, and it runs on every health change and whenever eventVersion2 fires. Level-ups raise the
 * maximum health and refill health from the castle template. DisableLife and OnPlayerRevive cancel
 * a pending Collapse invoke and the stored coroutine, then show the whole castle again and hide
 * every broken part.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerTownHall : ALife
{
	private void Awake()
	{
		this.baseController = base.GetComponent<BaseController>();
	}

	private void Start()
	{
		this.hasFallen = false;
		base.ResetHealth();
	}

	private void OnEnable()
	{
		GameManager.eventVersion2.AddListener(new EventVersion2.EventAction2(this.OnPlaySceneOpen));
		EventsController.OnTownHallLevelUpEvent += this.OnLevelUp;
		EventsController.OnPlayerReviveEvent += this.OnPlayerRevive;
	}

	private void OnPlaySceneOpen()
	{
		this.OnHealthChange();
	}

	private void DisableLife()
	{
		base.CancelInvoke("Collapse");
		if (this.callback != null)
		{
			base.StopCoroutine(this.callback);
			this.callback = null;
		}
		this.hasFallen = false;
		this.castle.gameObject.SetActive(true);
		for (int i = 0; i < this.brokenParts.childCount; i++)
		{
			this.brokenParts.GetChild(i).gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		GameManager.eventVersion2.RemoveListener(new EventVersion2.EventAction2(this.OnPlaySceneOpen));
		EventsController.OnTownHallLevelUpEvent -= this.OnLevelUp;
		EventsController.OnPlayerReviveEvent -= this.OnPlayerRevive;
		// The result is saved with 0 stars on a loss and 10 otherwise, with the remaining time
		// truncated to an int; level 1 and other levels save the same way.
		int levelClicked = GameUtility.Get().LevelClicked;
		if (levelClicked == 1)
		{
			if (GameManager.IsLevelLost)
			{
				DataManager.SaveSystem.Instance.SaveNewMission(levelClicked, 0, (int)GameManager.TimeLeft);
			}
			else
			{
				DataManager.SaveSystem.Instance.SaveNewMission(levelClicked, 10, (int)GameManager.TimeLeft);
			}
		}
		else
		{
			int star = GameManager.IsLevelLost ? 0 : 10;
			DataManager.SaveSystem.Instance.SaveNewMission(levelClicked, star, (int)GameManager.TimeLeft);
		}
		UIOverlayManager.Instance.LogFailureInfo(levelClicked, GameUtility.Get().LossMessage);
	}

	private void EnableHealthBar(int index)
	{
		// The bar shows only from index 1 on, and the template entry read is the one at index
		// itself.
		this.healthBar.SetActive(index >= 1);
		if (index < 1)
		{
			return;
		}
		this.uiHealth.SetBarFillEffect(DatabaseManager.CastleTemplates.list[0].Level[index].health);
		MenuSoundManager.Inst.RemoteDeviceSyncMessage(RemoteCommand.CastleRepaired);
	}

	public void OnLevelUp()
	{
		// Max health grows by 100 on each level-up, and health is set to the template value for
		// the current level, which is entry LevelPlayers - 1.
		GameManager.AddMaxHealth(PlayerTownHall.LIFE_BONUS_AT_LEVEL_UP);
		base.Health = DatabaseManager.CastleTemplates.list[0].Level[GameManager.LevelPlayers - 1].health;
		if (this.uiHealth != null)
		{
			this.uiHealth.SetBarFillEffect(base.Health);
			this.uiHealth.SetHealth(base.Health, base.MaxHealth);
		}
		if (MenuSoundManager.Inst != null)
		{
			MenuSoundManager.Inst.RemoteDeviceSyncMessage(RemoteCommand.CastleRepaired);
		}
	}

	public override void OnHealthChange()
	{
		if (this.uiHealth != null)
		{
			this.uiHealth.SetHealth(base.Health, base.MaxHealth);
		}
		if (base.Health <= 0)
		{
			// Collapse is called on each change that leaves health at zero or below, and the model
			// is still updated after it.
			base.Collapse();
		}
		// The float cast keeps the fraction: 50 of 100 gives 0.5, which shows broken1 only. Above
		// 0.7 the intact castle shows, and at 0.4 or below both broken pieces show.
		float healthRatio = (float)base.Health / base.MaxHealth;
		if (healthRatio <= 0.7f && healthRatio > 0.4f)
		{
			this.castle.gameObject.SetActive(false);
			this.broken1.SetActive(true);
			this.broken2.SetActive(false);
			return;
		}
		if (healthRatio <= 0.4f)
		{
			this.castle.gameObject.SetActive(false);
			this.broken1.SetActive(true);
			this.broken2.SetActive(true);
			return;
		}
		this.castle.gameObject.SetActive(true);
		this.broken1.SetActive(false);
		this.broken2.SetActive(false);
	}

	private void OnPlayerRevive()
	{
		this.hasFallen = false;
		base.CancelInvoke("Collapse");
		if (this.callback != null)
		{
			base.StopCoroutine(this.callback);
			this.callback = null;
		}
		// Tweens on this transform are killed and the castle is recolored white before it is shown
		// again.
		DOTween.Kill(base.transform, false);
		InitSetting.Clr = Color.white;
		InitSetting.Instance.SetColorRecursive(this.castle.gameObject);
		this.castle.gameObject.SetActive(true);
		for (int i = 0; i < this.brokenParts.childCount; i++)
		{
			this.brokenParts.GetChild(i).gameObject.SetActive(false);
		}
	}

	public const int LIFE_BONUS_AT_LEVEL_UP = 100;

	public Transform castle;

	public GameObject broken1;

	public GameObject broken2;

	public UIHealth uiHealth;

	public Transform brokenParts;

	public GameObject healthBar;

	[SerializeField]
	private ParticleSystem fallParticle;

	private BaseController baseController;

	private Coroutine callback;

	private bool hasFallen;
}

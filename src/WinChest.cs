/*
 * Opens a victory chest once per enable when an attack, upgrade or defence base event or the
 * reach-home event fires. Opening plays the particles, completes the stage and switches to the
 * shop panel a second later. The isOpened flag, reset in OnEnable, blocks repeat openings,
 * including the reach-home event that CompleteStage raises itself. An enemy tower fall only hides
 * the particles.
 */
using UnityEngine;

public class WinChest : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private ParticleSystem chestOpenParticle;
	[SerializeField]
	private ParticleSystem chestSparkleParticle;
	[SerializeField]
	private ReturnHomeMarker chestMarker;
	private bool isOpened;
	public static readonly int CoinEarned;
	private void OnEnable()
	{
		if (GameManager.IsNewVenuGame)
		{
			GameEvents.BaseAttack += this.OpenChest;
			GameEvents.BaseUpgrade += this.OpenChest;
			GameEvents.BaseDefence += this.OpenChest;
			EventsController.OnReachHomeEvent += this.ReachHome;
			EventsController.OnEnemyTowerFallEvent += this.EnemyTowerFall;
		}
		else
		{
			GameEvents4Venus.BaseAttack += this.OpenChest;
			GameEvents4Venus.BaseUpgrade += this.OpenChest;
			GameEvents4Venus.BaseDefence += this.OpenChest;
			EventsController.OnReachHomeEvent += this.ReachHome;
			EventsController.OnEnemyTowerFallEvent += this.EnemyTowerFall;
		}
		// Clearing the flag on enable lets a re-enabled chest open again.
		this.isOpened = false;
	}
	private void ReachHome()
	{
		this.OpenChest();
	}
	private void OnDisable()
	{
		if (GameManager.IsNewVenuGame)
		{
			GameEvents.BaseAttack -= this.OpenChest;
			GameEvents.BaseUpgrade -= this.OpenChest;
			GameEvents.BaseDefence -= this.OpenChest;
			EventsController.OnReachHomeEvent -= this.ReachHome;
			EventsController.OnEnemyTowerFallEvent -= this.EnemyTowerFall;
			return;
		}
		GameEvents4Venus.BaseAttack -= this.OpenChest;
		GameEvents4Venus.BaseUpgrade -= this.OpenChest;
		GameEvents4Venus.BaseDefence -= this.OpenChest;
		EventsController.OnReachHomeEvent -= this.ReachHome;
		EventsController.OnEnemyTowerFallEvent -= this.EnemyTowerFall;
	}
	private void EnemyTowerFall()
	{
		this.CloseChest();
	}
	private void OpenChest()
	{
		if (this.isOpened)
		{
			return;
		}
		this.chestMarker.ResetCamera();
		// This flag must be set before CompleteStage. That method raises the reach-home event,
		// which calls back into OpenChest through ReachHome, and the guard stops a second opening.
		this.isOpened = true;
		this.animator.SetInteger("Type", 0);
		// CloseChest hides both effects first, so ChestOpenCallback and ShowSparkle then turn them
		// back on from a reset state.
		this.CloseChest();
		this.ChestOpenCallback();
		WinChest.CompleteStage();
		this.ShowSparkle();
		// Invoke finds OpenShop by its string name, so renaming that method stops the shop from
		// opening without a compile error.
		base.Invoke("OpenShop", 1f);
	}
	[Button]
	public void CloseChest()
	{
		this.chestOpenParticle.gameObject.SetActive(false);
		this.chestSparkleParticle.gameObject.SetActive(false);
	}
	private void ChestOpenCallback()
	{
		this.chestOpenParticle.gameObject.SetActive(true);
		this.chestOpenParticle.Play();
	}
	static WinChest()
	{
		// StringToHash converts the parameter name into the integer id that Animator setters
		// accept, computed once for the class.
		WinChest.CoinEarned = Animator.StringToHash("CoinEarned");
	}
	private void ShowSparkle()
	{
		this.chestSparkleParticle.gameObject.SetActive(true);
		this.chestSparkleParticle.Play();
	}
	private void OpenShop()
	{
		GameCoreProcessHandler.CurrentPanelType = PanelType.Shop;
	}
	private static void CompleteStage()
	{
		// Both event buses are raised regardless of which mode is active. Cannons listening to
		// the reach-home event stop shooting here.
		GameEvents.MarkerFade(MarkerType.Base, null);
		EventsController.RaiseReachHomeEvent();
		GameEvents4Venus.MarkerFade(MarkerType.Base, null);
		// The stage-end reward is skipped on stage 1, while coins are granted on every stage.
		if (DevelopSection.Instance.CurrentStageIndex > 1)
		{
			GameManager.Instance.AddReward(TutorialManager.Instance.StageEndReward);
		}
		// MaxStageLevel is overwritten with the current index rather than compared with its stored
		// value.
		Socket.Instance.MaxStageLevel = DevelopSection.Instance.CurrentStageIndex;
		PPController.AddCoin(PlayerBase.CoinReward * StatsManager.BaseCoinMultiplier);
	}
}

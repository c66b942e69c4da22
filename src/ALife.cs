using UnityEngine;

/// <summary>
/// Health of a unit, tower or town hall. Every change runs OnHealthChange, which the owner
/// overrides (towers, town hall) or receives (the unit's NPCController, the player through
/// GameEvents), then goes out on the GameEvent.OnHealthChange bus, towers' changes too; at 0 the
/// owner dies once.
/// </summary>
public class ALife : MonoBehaviour, ITakeDamage, IDoHeal
{
	public enum TrowAttackType
	{
		XyzMove
	}

	[SerializeField] private int health = 100;
	public int MaxHealth = 100;
	public bool isDead;
	public BaseController opponentBase;
	public SoldierSpawnInfo[] rrSpawnInfo = new SoldierSpawnInfo[0];
	public SoldierSpawnInfo[] infSpawnInfo = new SoldierSpawnInfo[0];
	public SoldierSpawnInfo[] aplSpawnInfo = new SoldierSpawnInfo[0];
	public TrowAttackType AttackType;
	public BaseType baseType;
	public NPCType npcType;
	public int level;

	public int Health
	{
		get { return health; }
		set
		{
			health = value;
			OnHealthChange();
			EventManager.Broadcast(GameEvent.OnHealthChange, gameObject);
			EventManager.TriggerEvent(Constants.RalterelEvent.HealthChange);
		}
	}

	public void SetMaxHealth(int maxHealth)
	{
		MaxHealth = maxHealth;
		Health = maxHealth;
	}

	public void TakeDamage(int damage)
	{
		Damage(damage, false);
	}

	public void Damage(int damage, bool critical)
	{
		Health = Mathf.Max(health - damage, 0);
	}

	public void Heal(int amount)
	{
		Health = Mathf.Min(health + amount, MaxHealth);
	}

	public void ResetHealth()
	{
		isDead = false;
		Health = MaxHealth;
	}

	public void Die()
	{
		isDead = true;
		var npc = GetComponent<NPCController>();
		if (npc != null)
			npc.DieHandle();
	}

	public void Collapse()
	{
		if (!isDead)
			Die();
	}

	/// <summary>
	/// Nothing aims at a stored target point yet, so there is nothing to refresh.
	/// </summary>
	public void UpdateTargetTransform()
	{
	}

	public virtual void OnHealthChange()
	{
		var wasDead = isDead;
		if (health <= 0 && !isDead)
			Die();
		var npc = GetComponent<NPCController>();
		if (npc != null && !wasDead)
			npc.OnHealthChange();
		if (GetComponent<PlayerController>() != null)
			GameEvents.OnPlayerHealthChange();
	}
}

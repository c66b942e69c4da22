/*
 * A destructible tower with two hit points. When its health reaches zero while it is alive, it
 * dies and then collapses. Collapsing drops it from the base controller's enemy-tower list, or
 * else from the guardian list with an EndTowerTop call. It then raises the town-hall fall event
 * and throws each broken piece outward. While enabled, the tower starts its fall particle on
 * player revive and stops it on any not-enough-cash event.
 */
using UnityEngine;
using UnityEngine.AI;

[SelectionBase]
public class EnemyTower : ALife
{
    public Transform brokenParts;
    private NPCController nPCController;
    [SerializeField] private ParticleSystem fallParticle;
    private NavMeshObstacle navMeshObstacle;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled tower receives neither event.
        EventsController.OnPlayerReviveEvent += OnPlayerRevive;
        EventsController.onNotEnoughCash += OnNotEnoughCash;
    }

    private void OnPlayerRevive()
    {
        fallParticle.Play();
    }

    private void OnPlayerDead()
    {
        fallParticle.Stop();
    }

    /// <summary>
    /// Both arguments are ignored, so every not-enough-cash event stops the fall particle.
    /// </summary>
    private void OnNotEnoughCash(BuyArea arg, bool dead)
    {
        OnPlayerDead();
    }

    private void OnDisable()
    {
        EventsController.OnPlayerReviveEvent -= OnPlayerRevive;
        EventsController.onNotEnoughCash -= OnNotEnoughCash;
    }

    /// <summary>
    /// Takes the tower out of the enemy list, ends the tower top on the base controller, and
    /// restores two hit points.
    /// </summary>
    private void ResetInfo()
    {
        BaseController baseController = ServiceLocator.Instance.GetService<BaseController>();
        baseController.enemyTowers.Remove(this);
        baseController.EndTowerTop();
        MaxHealth = 2;
        ResetHealth();
    }

    private void OnHomeReach()
    {
        brokenParts.localScale = Vector3.one;
    }

    private void Start()
    {
        MaxHealth = 2;
        ResetHealth();
    }

    public override void OnHealthChange()
    {
        // Only a living tower reacts, and only at zero or below. Die runs before Collapse.
        if (!isDead)
        {
            if (Health <= 0)
            {
                Die();
                Collapse();
            }

            return;
        }
    }

    /// <summary>
    /// Removes this tower from whichever base list holds it, reports its fall, then scatters its
    /// broken pieces.
    /// </summary>
    private void Collapse()
    {
        var baseController = ServiceLocator.Instance.GetService<BaseController>();

        if (baseController.enemyTowers.Contains(this))
        {
            baseController.enemyTowers.Remove(this);
        }
        else
        {
            baseController.guardians.Remove(this);
            baseController.EndTowerTop();
        }
        EventsController.RaiseEnemyTownHallFallEvent();

        Vector3 total = Vector3.zero;
        int childCount = brokenParts.childCount;

        for (int i = 0; i < childCount; i++)
        {
            Transform child = brokenParts.GetChild(i);
            if (child != null)
            { 
                // Each piece is pushed away from the tower's centre by twice its offset. A piece
                // 1.5 units east gets an impulse of 3 units east.
                Vector3 dir = (child.position - transform.position) * 2f;

                total = total + dir;
                child.GetComponent<Rigidbody>().AddForce(dir, ForceMode.Impulse);
                // The freed piece gets a BoxCollider so it can hit the ground and other objects as
                // it falls.
                child.gameObject.AddComponent<BoxCollider>();
            }
            else
            {
                break;
            }
        }

        // After the fall the tower is set back to two hit points.
        MaxHealth = 2;
        ResetHealth();
    }
}

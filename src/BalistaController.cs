/*
 * Controls a ballista's loaded-bolt visual and its shots. Start finds the child tagged as a bolt
 * and shows it. FireBoltCallback hides that bolt, spawns a copy at its pose nudged toward the nav
 * agent's destination, plays sounds, and shows the loaded bolt again after a wait. Health-change
 * events reset the animator once the parent's life is dead.
 */
using UnityEngine;
using UnityEngine.AI;

public class BalistaController : MonoBehaviour
{
    [SerializeField] private Animator animatorBalista;
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject childBolt;
    [SerializeField] private GameObject boltPref;
    [SerializeField] private NavMeshAgent agent;

    /// <summary>
    /// Both are read from parent objects in Start.
    /// </summary>
    private NPCWeaponController npcWC;
    private ALife life;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        EventManager.StartListening(Constants.RalterelEvent.HealthChange, OnHealthChange);
    }

    private void OnDisable()
    {
        EventManager.StopListening(Constants.RalterelEvent.HealthChange, OnHealthChange);
    }

    private void OnHealthChange()
    {
        // life is null-checked because OnEnable subscribes before Start assigns it.
        if (life != null && life.isDead)
            DisableAttack();
    }

    public void DisableAttack()
    {
        // Toggling the animator off and on resets it, cancelling a shot in progress.
        animatorBalista.enabled = false;
        animatorBalista.enabled = true;
    }

    // Start is called before the first frame update
    private void Start()
    {
        npcWC = GetComponentInParent<NPCWeaponController>();
        life = GetComponentInParent<ALife>();

        // If several children carry the bolt tag, each is shown and the last one becomes
        // childBolt.
        foreach (Transform child in transform)
        {
            if (child.tag == Constants.Tag.Bolt)
            {
                childBolt = child.gameObject;
                LoadBoltCallback();
            }
        }
    }

    private void LoadBoltCallback()
    {
        childBolt.SetActive(true);
    }

    private void FireBoltCallback()
    {
        AudioManager.Instance.PlaySwordHitAudio();
        childBolt.SetActive(false);
        GameObject boltObj = Instantiate(boltPref);
        boltObj.transform.position = childBolt.transform.position;
        boltObj.transform.rotation = childBolt.transform.rotation;
        // The step is 10 × fixedDeltaTime; with Unity's default of 0.02, the bolt starts 0.2 units
        // closer to the destination.
        boltObj.transform.position = Vector3.MoveTowards(boltObj.transform.position, agent.destination, 10 * Time.fixedDeltaTime);
        EventManager.TriggerEvent(Constants.RalterelEvent.FireArrowSFX);

        // The loaded bolt is shown again when Helper.Wait runs this callback, with 2 given as the
        // wait.
        Helper.Wait(this, 2, () =>
        {
            childBolt.SetActive(true);
        });
    }

    private void CustomUpdate()
    {
    }
}

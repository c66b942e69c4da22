/*
 * Makes a NavMesh agent chase the player. Each frame it steers toward target and turns to face it
 * within 4 units, and it holds position while target is null or the player's life is dead. On
 * every OnHealthChange broadcast it checks its own ALife: if alive it targets the player and runs,
 * and if dead it stops and clears its path.
 */
using UnityEngine;
using UnityEngine.AI;

public class HorsemanController : MonoBehaviour
{
	public Animator animator;
	public NavMeshAgent agent;
	public Transform fakeFeet;
	public Transform target;
	private ALife life;

	private void Awake()
	{
		life = GetComponent<ALife>();
	}

	private void Start()
	{
	}

	private void OnEnable()
	{
		EventManager.AddListener(GameEvent.OnHealthChange, OnHealthChange);
	}

	private void OnDisable()
	{
		EventManager.RemoveListener(GameEvent.OnHealthChange, OnHealthChange);
	}

	private void OnHealthChange()
	{
		if (this.gameObject.activeSelf == false) return;

		if (!this.life.isDead)
		{
			animator.SetBool("Running", true);
			agent.isStopped = false;
			target = PlayerController.instance.transform;
		}
		else
		{
			agent.isStopped = true;
			animator.SetBool("Running", false);
			agent.ResetPath();
		}
	}

	private void Update()
	{
		CustomUpdate();
	}

	private void CustomUpdate()
	{
		if (PlayerController.instance.GetLife().isDead)
		{
			// Setting the destination to the current position keeps the agent in place without
			// touching isStopped.
			agent.SetDestination(this.transform.position);
			animator.SetBool("Running", false);
		}
		else
		{
			if (target != null)
			{
				if (Vector3.Distance(target.transform.position, this.transform.position) < 4f)
				{
					transform.LookAt(target);
				}
				agent.SetDestination(target.transform.position);
			}
			else
			{
				agent.SetDestination(this.transform.position);
			}
		}
	}
}

/*
 * Wraps the NavMeshAgent fetched in Awake, so no call works before Awake has run: setting a
 * destination first clears isStopped, and DisableMovement stops the agent and drops its path.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Moves a unit with the NavMeshAgent on its object.
/// </summary>
public class NavmeshMovement : MonoBehaviour
{
	private NavMeshAgent agent;

	private void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
	}

	public void SetDestination(Vector3 position)
	{
		agent.isStopped = false;
		agent.SetDestination(position);
	}

	public void SetAgent(bool value)
	{
		agent.enabled = value;
	}

	public void CalculatePath(Vector3 target)
	{
		SetDestination(target);
	}

	public void DisableMovement()
	{
		agent.isStopped = true;
		agent.ResetPath();
	}

	/// <summary>
	/// Straight-line distance that ignores the navmesh path, inclusive at the limit.
	/// </summary>
	public bool DistanceControl(Vector3 target, float distance)
	{
		return Vector3.Distance(transform.position, target) <= distance;
	}
}

using UnityEngine;

/// <summary>
/// Moves a unit with its group: groupDefend and groupAttack are the group's formation lines.
/// </summary>
public class NPCMovement : MonoBehaviour
{
	public Transform groupDefend;

	public Transform groupAttack;

	/// <summary>
	/// The group was told to attack: the unit attacks and heads for the attack line.
	/// </summary>
	public void AttackCallback()
	{
		NPCController npc = base.GetComponent<NPCController>();
		npc.lastState = npc.state;
		npc.state = NPCState.Attacking;
		npc.SetDestination(this.groupAttack.position);
	}
}

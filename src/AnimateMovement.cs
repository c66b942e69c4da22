/*
 * Keeps a reference to an Animator, which can be assigned in the Inspector or swapped at runtime
 * through AnimatorMovementDefinition.
 */
using UnityEngine;

public class AnimateMovement : MonoBehaviour
{
	public void AnimatorMovementDefinition(Animator newAnimator)
	{
		animator = newAnimator;
	}

	public void SetVelocity(float normalVel)
	{
	}

	[SerializeField]
	public Animator animator;
}

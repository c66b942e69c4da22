using UnityEngine;

/// <summary>
/// Animation clip events call these private methods by name, so renaming one breaks its clip event.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
	private void AxeAttackEvent()
	{
	}

	private void SwordAttackEvent()
	{
	}

	private void SwordAttackStartEvent()
	{
	}

	private void BowAttackEvent()
	{
	}

	private void ChestOpenEvent()
	{
	}

	private void PyroAttackEvent()
	{
	}

	private void ThrowStartEvent()
	{
	}

	private void LoadBoltEvent()
	{
	}

	private void FireBoltEvent()
	{
	}

	private void HammerThrowStartEvent()
	{
	}
}

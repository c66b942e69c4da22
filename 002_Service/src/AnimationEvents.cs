using UnityEngine;

/// <summary>
/// Animation clip events call these private methods by name, so renaming one breaks its clip event.
/// Each passes its event on as the matching callback of the unit this model belongs to.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
	private void AxeAttackEvent()
	{
		SendMessageUpwards("AxeAttackCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void SwordAttackEvent()
	{
		SendMessageUpwards("SwordAttackCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void SwordAttackStartEvent()
	{
		SendMessageUpwards("SwordAttackStartCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void BowAttackEvent()
	{
		SendMessageUpwards("BowAttackCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void ChestOpenEvent()
	{
		SendMessageUpwards("ChestOpenCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void PyroAttackEvent()
	{
		SendMessageUpwards("PyroAttackCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void ThrowStartEvent()
	{
		SendMessageUpwards("ThrowStartCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void LoadBoltEvent()
	{
		SendMessageUpwards("LoadBoltCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void FireBoltEvent()
	{
		SendMessageUpwards("FireBoltCallback", SendMessageOptions.DontRequireReceiver);
	}

	private void HammerThrowStartEvent()
	{
		SendMessageUpwards("HammerThrowStartCallback", SendMessageOptions.DontRequireReceiver);
	}
}

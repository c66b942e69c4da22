using UnityEngine;

/// <summary>
/// Animation clip events call these private methods by name, so renaming one breaks its clip event.
/// Each passes its event on as the matching callback of the unit this model belongs to.
/// </summary>
public class AnimationEvents : MonoBehaviour
{
	private void AxeAttackEvent()
	{
		SendMessageUpwards("AxeAttackCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void SwordAttackEvent()
	{
		SendMessageUpwards("SwordAttackCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void SwordAttackStartEvent()
	{
		SendMessageUpwards("SwordAttackStartCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void BowAttackEvent()
	{
		SendMessageUpwards("BowAttackCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void ChestOpenEvent()
	{
		SendMessageUpwards("ChestOpenCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void PyroAttackEvent()
	{
		SendMessageUpwards("PyroAttackCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void ThrowStartEvent()
	{
		SendMessageUpwards("ThrowStartCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void LoadBoltEvent()
	{
		SendMessageUpwards("LoadBoltCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void FireBoltEvent()
	{
		SendMessageUpwards("FireBoltCallback", null, SendMessageOptions.DontRequireReceiver);
	}

	private void HammerThrowStartEvent()
	{
		SendMessageUpwards("HammerThrowStartCallback", null, SendMessageOptions.DontRequireReceiver);
	}
}

using UnityEngine;

public class RestorePurchase : MonoBehaviour
{
	/// <summary>
	/// Awake runs once, even if this component starts disabled, provided its GameObject is active.
	/// </summary>
	private void Awake()
	{
	}
}

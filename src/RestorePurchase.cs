/*
 * Wires the attached Button's clicks to Store.Restore once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchase : MonoBehaviour
{
	private void Awake()
	{
		GetComponent<Button>().onClick.AddListener(Store.Restore);
	}
}

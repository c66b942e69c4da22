/*
 * Trigger-driven popup for one base, identified by an index set from code and a BaseType chosen in
 * the Inspector.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUpgradePopup : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
	}

	private void OnTriggerExit(Collider other)
	{
	}

	[HideInInspector]
	public int baseIndex;

	public BaseType baseType;
}

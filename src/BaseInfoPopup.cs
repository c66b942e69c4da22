/*
 * A popup deriving from IPopup that holds title and info labels and a FollowTarget, hooks Unity's
 * OnValidate, OnEnable and OnDisable callbacks, and overrides ClosePopup and DoUpgrade.
 */
using System;
using TMPro;
using UnityEngine;

public class BaseInfoPopup : IPopup
{
	[SerializeField] private TMP_Text title = null;
	[SerializeField] private TMP_Text info = null;
	[SerializeField] private FollowTarget followTarget = null;
	/// <summary>
	/// Starts at 0 for each new instance.
	/// </summary>
	private Int32 lastIndex = 0;

	private void OnValidate()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void PlayerTowerFall()
	{
	}

	private void SetText(string myTitle, string myInfo)
	{
	}

	private void BaseCreateCallback(int index)
	{
	}

	public override void ClosePopup()
	{
	}

	public override void DoUpgrade(int index)
	{
	}
}

/*
 * A popup deriving from IPopup that holds Inspector-assigned text labels, a CanvasGroup holder and
 * an ad-upgrade GameObject, and overrides the base open, close and upgrade hooks.
 */
using TMPro;
using UnityEngine;

public class AutoMinePopupUI : IPopup
{
	[SerializeField] private TMP_Text capacityText = null;
	[SerializeField] private TMP_Text capacityAddText = null;
	[SerializeField] private TMP_Text perMinText = null;
	[SerializeField] private TMP_Text perMinAddText = null;
	[SerializeField] private TMP_Text priceText = null;
	[SerializeField] private TMP_Text levelText = null;
	[SerializeField] private CanvasGroup levelUpHolder = null;
	[SerializeField] private GameObject adUpgrade = null;

	public override void OnPopupOpen()
	{
	}

	public override void OnPopupClose()
	{
	}

	private void SetInfo()
	{
	}

	public void OnButtonPressed()
	{
	}

	public override void DoUpgrade(int index)
	{
	}
}

/*
 * A popup deriving from IPopup that pairs a BarrackType and an NPCType set in the Inspector with
 * counter and price labels, two CanvasGroup holders, coin and ad upgrade objects and a ListData of
 * prices; it has one handler for the coin button and one for the ad button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class BarrackPopupUI : IPopup
{
	public BarrackType barrackType;
	public NPCType npcType;
	[SerializeField] private TMP_Text counterText = null;
	[SerializeField] private TMP_Text priceText = null;
	/// <summary>
	/// FormerlySerializedAs makes Unity load values saved under the name buyCoinCanvasGroup into
	/// this field, so scenes stored with that name still fill it.
	/// </summary>
	[SerializeField] [FormerlySerializedAs("buyCoinCanvasGroup")] private CanvasGroup buyCoinHolder = null;
	[SerializeField] private CanvasGroup buyAdHolder = null;
	[SerializeField] private GameObject coinUpgrade = null;
	[SerializeField] private GameObject adUpgrade = null;
	[SerializeField] private TMP_Text plusCoin = null;
	[SerializeField] private TMP_Text plusAd = null;
	[SerializeField] private ListData priceList = null;

	public override void OnPopupOpen()
	{
	}

	private void UpdateInfo()
	{
	}

	public void OnButtonPressed()
	{
	}

	public void OnAdButtonPressed()
	{
	}

	public override void DoUpgrade(int index)
	{
	}
}

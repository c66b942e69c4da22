/*
 * A popup deriving from IPopup with two matching sets of fields, one for damage and one for armor,
 * each with a level label, price label, CanvasGroup holder, ad-upgrade object and ListData price
 * list; each set has its own level-up handler, and ReadyTutorial takes a bool.
 */
using TMPro;
using UnityEngine;

public class BlackSmithPopupUI : IPopup
{
	[SerializeField] private TMP_Text damageLevelText = null;
	[SerializeField] private TMP_Text damagePrice = null;
	[SerializeField] private CanvasGroup damageHolder = null;
	[SerializeField] private TMP_Text armorLevelText = null;
	[SerializeField] private TMP_Text armorPrice = null;
	[SerializeField] private CanvasGroup armorHolder = null;
	[SerializeField] private GameObject adUpgradeDamage = null;
	[SerializeField] private GameObject adUpgradeArmor = null;
	[SerializeField] private ListData armorPriceList = null;
	[SerializeField] private ListData damagePriceList = null;
	/// <summary>
	/// Header only draws a Tutorial heading above this field in the Inspector.
	/// </summary>
	[SerializeField] [Header("Tutorial")] private GameObject tutorialHand = null;

	public override void OnPopupOpen()
	{
	}

	public void ReadyTutorial(bool enable)
	{
	}

	public override void OnPopupClose()
	{
	}

	private void SetInfo()
	{
	}

	public void OnDamageLevelUpPressed()
	{
	}

	public void OnArmorLevelUpPressed()
	{
	}

	public override void DoUpgrade(int index)
	{
	}
}

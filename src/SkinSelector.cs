/*
 * Switches the player's animator and weapon attachment points to the skin whose id matches. This
 * happens once at Start from the saved skin and again on each skin change event while the
 * component is enabled.
 */
using System;
using System.Linq;
using static DataManager;
using UnityEngine;

public class SkinSelector : MonoBehaviour
{
	private void Start()
	{
		this.ChangeSkin(GameData.CurrentSkin);
	}

	private void OnEnable()
	{
		EventsController.OnSkinChangeEvent += this.ChangeSkin;
	}

	private void OnDisable()
	{
		EventsController.OnSkinChangeEvent -= this.ChangeSkin;
	}

	public void ChangeSkin(int id)
	{
		// Throws if no template has this id; with duplicate ids, the first match wins.
		CatSkinTemplate catSkinTemplate = DatabaseManager.CatSkinsWID.list.Where((CatSkinTemplate x) => x.id == id).ToList<CatSkinTemplate>()[0];
		// The template's position in the list indexes skinInfos, so both must be in the same
		// order.
		this.skinIndex = DatabaseManager.CatSkinsWID.list.IndexOf(catSkinTemplate);
		SkinInfo skinInfo = this.skinInfos[this.skinIndex];
		// Skins without green set change nothing.
		if (!skinInfo.green)
		{
			return;
		}
		this.playerController.UpdateAnimator(skinInfo.animator);
		this.playerWeaponController.animator = skinInfo.animator;
		this.animatorMovement.AnimatorMovementDefinition(skinInfo.animator);
		// The "Equit" mask puts the axe and the shield on swapped left-hand tags compared with
		// other skins. Every tag looked up here must exist on an active object, or FindWithTag
		// returns null and the call throws.
		if (catSkinTemplate.maskName == "Equit")
		{
			this.axePointMirror.copyFrom.SetParent(GameObject.FindWithTag("LeftHand3d").transform);
			this.swordPointMirror.copyFrom.SetParent(GameObject.FindWithTag("RightHand3d").transform);
			this.shieldPointMirror.copyFrom.SetParent(GameObject.FindWithTag("LeftHand3d2").transform);
			return;
		}
		this.axePointMirror.copyFrom.SetParent(GameObject.FindWithTag("LeftHand3d2").transform);
		this.swordPointMirror.copyFrom.SetParent(GameObject.FindWithTag("RightHand3d2").transform);
		this.shieldPointMirror.copyFrom.SetParent(GameObject.FindWithTag("LeftHand3d").transform);
	}

	[SerializeField]
	private PlayerController playerController;

	[SerializeField]
	private PlayerWeaponController playerWeaponController;

	[SerializeField]
	private AnimateMovement animatorMovement;

	[SerializeField]
	private MirrorTransform swordPointMirror;

	[SerializeField]
	private MirrorTransform axePointMirror;

	[SerializeField]
	private MirrorTransform shieldPointMirror;

	[SerializeField]
	private SkinInfo[] skinInfos;

	private int skinIndex;
}

/*
 * Applies this skin to the parent player: it passes on the hand transforms, animator and weapon
 * mirror points, recolors the skin white, reparents the player under the game scene and rebakes
 * the player's mesh.
 */
using UnityEngine;

public class SkinChanger : MonoBehaviour
{
	private void Awake()
	{
		this.playerController = base.GetComponentInParent<PlayerController>();
	}

	public void SetThisSkin()
	{
		// Hand transforms are set only when the player carries a FactoryProdDesFurn.
		FactoryProdDesFurn skinTransforms = this.playerController.GetComponent<FactoryProdDesFurn>();
		if (skinTransforms != null)
		{
			skinTransforms.SetSkinTransforms(this.leftHand, this.rightHand);
		}
		InitSetting.Clr = Color.white;
		InitSetting.Instance.SetColorRecursive(base.gameObject);
		this.playerController.UpdateAnimator(this.animator);
		// The static points are replaced even when a field is null; only the non-null points get
		// SetParentChange.
		CatController.axePoint = this.axePoint;
		CatController.swordPoint = this.swordPoint;
		CatController.sheildPoint = this.sheildPoint;
		if (this.sheildPoint != null)
		{
			this.sheildPoint.SetParentChange();
		}
		if (this.swordPoint != null)
		{
			this.swordPoint.SetParentChange();
		}
		if (this.axePoint != null)
		{
			this.axePoint.SetParentChange();
		}
		this.playerController.transform.SetParent(GameManager.Instance._gameScene);
		RebakeMesh.Instance.RebakeThisMesh(Globals.playerController.gameObject, 0.5f, 0.5f, 0f, 0f);
	}

	[SerializeField]
	private Animator animator;

	[SerializeField]
	private Transform leftHand;

	[SerializeField]
	private Transform rightHand;

	[SerializeField]
	private MirrorTransform axePoint;

	[SerializeField]
	private MirrorTransform swordPoint;

	[SerializeField]
	private MirrorTransform sheildPoint;

	private PlayerController playerController;
}

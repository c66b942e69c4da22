using UnityEngine;

public class FactoryProdDesFurn : MonoBehaviour
{
	private Transform leftHand;
	private Transform rightHand;

	public void SetSkinTransforms(Transform leftHand, Transform rightHand)
	{
		this.leftHand = leftHand;
		this.rightHand = rightHand;
	}
}

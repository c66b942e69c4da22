using UnityEngine;

public class FactoryProdDesFurn : MonoBehaviour
{
	/// <summary>
	/// Nothing here reads the hands of a skin, so there is nothing to keep.
	/// </summary>
	public void SetSkinTransforms(Transform leftHand, Transform rightHand)
	{
	}
}

// Stand-in for Unity UI's graphics (UnityEngine.UI.Graphic, MaskableGraphic, Image, Text): the state the scripts set and read.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;

		/// <summary>
		/// Setting color only stores it, unlike Unity, which also marks the graphic for redraw.
		/// </summary>
		public virtual Color color { get => m_Color; set => m_Color = value; }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;
		private Sprite m_OverrideSprite;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

		public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }

		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}

	public class Text : MaskableGraphic
	{
	}
}

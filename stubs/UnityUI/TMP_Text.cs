// Stand-in for TextMesh Pro (TMPro.TMP_Text, TextMeshPro): the text, colour and margins the scripts set and read.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		[SerializeField] protected Vector4 m_margin;

		public virtual string text { get => m_text; set => m_text = value; }

		public virtual Vector4 margin { get => m_margin; set => m_margin = value; }
	}

	public class TextMeshPro : TMP_Text
	{
	}
}

// Stand-in for TextMesh Pro: a text component that holds its string.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		[SerializeField]
		protected string m_text = string.Empty;

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}

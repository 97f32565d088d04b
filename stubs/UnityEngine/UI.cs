// Stand-in for UnityEngine.UI: the image component, holding what is set on it.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		private float m_FillAmount = 1f;

		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}

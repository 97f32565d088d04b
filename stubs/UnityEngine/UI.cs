// Stand-in for UnityEngine.UI: the image component, holding what is set on it.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}
}

// Stand-in for the Post Processing package: the camera's post-process layer, a plain holder.
namespace UnityEngine.Rendering.PostProcessing
{
	public class PostProcessLayer : MonoBehaviour
	{
	}
}

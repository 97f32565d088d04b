// Stand-in for Cinemachine: a virtual camera holding its lens settings.
using UnityEngine;

namespace Cinemachine
{
	public struct LensSettings
	{
		public float OrthographicSize;
	}

	public class CinemachineVirtualCamera : MonoBehaviour
	{
		public LensSettings m_Lens;
	}
}

// Stand-in for Cinemachine: the brain on the main camera, which puts the camera at the live virtual camera each frame.
using UnityEngine;

namespace Cinemachine
{
	public class CinemachineBrain : MonoBehaviour
	{
		private void LateUpdate()
		{
			CinemachineVirtualCamera.s_Active.RemoveAll(vcam => vcam == null);
			if (CinemachineVirtualCamera.s_Active.Count == 0)
				return;
			CinemachineVirtualCamera live = CinemachineVirtualCamera.s_Active[CinemachineVirtualCamera.s_Active.Count - 1];
			transform.position = live.transform.position;
			Camera cam = GetComponent<Camera>();
			if (cam != null)
				cam.orthographicSize = live.m_Lens.OrthographicSize;
		}
	}
}

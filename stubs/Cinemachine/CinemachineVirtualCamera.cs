// Stand-in for Cinemachine: a virtual camera holding its lens settings; the most recently enabled active one is live.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
	public struct LensSettings
	{
		public float OrthographicSize;
	}

	public class CinemachineVirtualCamera : MonoBehaviour
	{
		internal static readonly List<CinemachineVirtualCamera> s_Active = new List<CinemachineVirtualCamera>();

		public LensSettings m_Lens;

		private void OnEnable()
		{
			s_Active.Remove(this);
			s_Active.Add(this);
		}

		private void OnDisable()
		{
			s_Active.Remove(this);
		}
	}
}

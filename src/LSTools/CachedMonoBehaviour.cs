/*
 * Caches the component's Transform on first access, so later reads reuse the stored reference.
 */
using UnityEngine;

namespace LSTools
{
	public class CachedMonoBehaviour : MonoBehaviour
	{
		private Transform m_Transform;

		public Transform Transform
		{
			get
			{
				if (m_Transform == null)
				{
					m_Transform = transform;
				}
				return m_Transform;
			}
		}
	}
}

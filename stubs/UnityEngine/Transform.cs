// Stand-in for UnityEngine: the transform hierarchy (local position added up the parents, no rotation or scale).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition;
		private Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
			set { m_LocalPosition = m_Parent is null ? value : value - m_Parent.position; }
		}

		public Transform parent { get { return m_Parent; } }

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			bool was = m_GameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = parent is null || parent.m_Destroyed ? null : parent;
			m_Parent?.m_Children.Add(this);
			if (worldPositionStays)
				position = world;
			Engine.Refresh(m_GameObject, was);
		}

		public void SetAsLastSibling()
		{
			// On a root transform this does nothing in the stub, whereas Unity moves the object to
			// the end of the scene's root list.
			m_Parent?.m_Children.Remove(this);
			m_Parent?.m_Children.Add(this);
		}

		internal void MoveTo(Transform t)
		{
			t.m_GameObject = m_GameObject;
			t.m_Parent = m_Parent;
			t.m_LocalPosition = m_LocalPosition;
			t.m_LocalScale = m_LocalScale;
			if (!(m_Parent is null))
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			foreach (Transform child in m_Children)
				child.m_Parent = t;
			t.m_Children.AddRange(m_Children);
			m_GameObject.m_Components[0] = t;
			m_Destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		private Vector2 m_SizeDelta;

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
	}
}

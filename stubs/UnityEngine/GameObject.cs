// Stand-in for UnityEngine: game objects, components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_Asset;
		internal bool m_Dying;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			m_Name = name;
			m_Components.Add(new Transform { m_GameObject = this });
			Engine.s_Objects.Add(this);
			foreach (Type type in components)
				AddComponent(type);
		}

		public Transform transform => (Transform)m_Components[0];

		public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.m_Parent is null || transform.m_Parent.m_GameObject.activeInHierarchy);

		internal bool IsAsset => m_Asset || !(transform.m_Parent is null) && transform.m_Parent.m_GameObject.IsAsset;

		public void SetActive(bool value)
		{
			if (m_ActiveSelf != value)
			{
				bool was = activeInHierarchy;
				m_ActiveSelf = value;
				Engine.Refresh(this, was);
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform))
					transform.MoveTo(new RectTransform());
				return transform;
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (require.m_Type0 != null && GetComponent(require.m_Type0) is null)
					AddComponent(require.m_Type0);
			var component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = this;
			m_Components.Add(component);
			Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t)
					return t;
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		private void Collect<T>(List<T> list, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				foreach (Component c in m_Components)
					if (c is T t)
						list.Add(t);
				foreach (Transform child in transform.m_Children)
					child.m_GameObject.Collect(list, includeInactive);
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Awoken;

		public GameObject gameObject => m_GameObject;

		public Transform transform => m_GameObject.transform;

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_OnEnabled;

		/// <summary>
		/// Unlike Unity, there is no enabled flag, so this equals the object's activeInHierarchy.
		/// </summary>
		public bool isActiveAndEnabled => m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine)
		{
			if (!(routine is null))
				routine.m_Done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal Coroutine m_Child;
		internal Coroutine m_Parent;
		internal int m_Frame;
		internal bool m_Done;
	}
}

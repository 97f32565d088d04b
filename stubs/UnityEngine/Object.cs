// Stand-in for UnityEngine: the base object with Unity's null rules, Instantiate (copying serialized fields) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		internal string m_Name = "";

		public string name
		{
			get { return this is Component c && !(c.m_GameObject is null) ? c.m_GameObject.m_Name : m_Name; }
			set
			{
				if (this is Component c && !(c.m_GameObject is null))
					c.m_GameObject.m_Name = value;
				else
					m_Name = value;
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_Destroyed;
			bool bNull = b is null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object exists) => !(exists is null) && !exists.m_Destroyed;

		public override bool Equals(object other) => other is Object o ? this == o : other is null && m_Destroyed;

		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, true);

		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.s_DestroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (!(go is null))
				go.m_DontDestroy = true;
		}

		// ---- COPY

		private static Object Clone(Object original, Transform parent, bool hasParent)
		{
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			// Only a GameObject or a Component can be cloned in this stub; any other Object, such
			// as a ScriptableObject, throws here, whereas Unity's Instantiate copies it.
			if (src is null || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			root.m_Name = src.m_Name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c)
					CopyFields(c, pair.Value, map);
			if (hasParent)
				root.transform.SetParent(parent, false);
			else
				root.transform.localPosition = src.transform.position;
			Engine.Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.m_Name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			if (src.transform is RectTransform)
				go.transform.MoveTo(new RectTransform());
			map[src] = go;
			map[src.transform] = go.transform;
			for (int i = 1; i < src.m_Components.Count; i++)
			{
				var copy = (Component)Activator.CreateInstance(src.m_Components[i].GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[src.m_Components[i]] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				Transform t = CloneTree(child.m_GameObject, map).transform;
				t.m_Parent = go.transform;
				go.transform.m_Children.Add(t);
			}
			return go;
		}

		private static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerialized(f.FieldType)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		private static bool IsSerialized(Type t)
		{
			// Every value type counts as copyable here, while Unity serializes a custom struct
			// only when it is marked Serializable.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerialized(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& !(t.Namespace ?? "").StartsWith("System");
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is null || value is string || value.GetType().IsValueType)
				return value;
			if (value is Object o)
				return map.TryGetValue(o, out object copy) ? copy : o;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(CopyValue(array.GetValue(i), map), i);
				return result;
			}
			Type type = value.GetType();
			if (value is IList list)
			{
				var result = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
					result.Add(CopyValue(item, map));
				return result;
			}
			object plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, plain, map);
			return plain;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Send(so, "Awake");
			Engine.Send(so, "OnEnable");
			return so;
		}
	}
}

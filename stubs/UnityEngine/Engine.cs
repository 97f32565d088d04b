// Stand-in for UnityEngine: the frame loop the host drives (messages, coroutines, destroy queue, scene loads) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		private static int s_BuildDepth;

		public static event Action FrameEnded;

		public static IEnumerable<GameObject> Roots => s_Objects.FindAll(go => go.transform.m_Parent is null && !go.m_Asset);

		public static void Build(Action build)
		{
			s_BuildDepth++;
			try
			{
				build();
			}
			finally
			{
				s_BuildDepth--;
			}
			if (s_BuildDepth == 0)
				foreach (GameObject go in Roots)
					Activate(go);
		}

		public static void MarkAsset(GameObject go)
		{
			go.m_Asset = true;
		}

		/// <summary>
		/// FixedUpdate runs exactly once per call here, whereas Unity runs it zero or more times
		/// per frame to keep a fixed timestep.
		/// </summary>
		public static void Frame()
		{
			Time.s_FrameCount++;
			var behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy && !go.IsAsset)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour mb)
							behaviours.Add(mb);
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && !mb.m_Started)
					Start(mb);
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && mb.m_Started)
					Send(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in behaviours)
			{
				if (Runs(mb) && !mb.m_Started)
					Start(mb);
				if (Runs(mb))
					Send(mb, "Update");
			}
			StepCoroutines();
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && mb.m_Started)
					Send(mb, "LateUpdate");
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
			FrameEnded?.Invoke();
			Input.EndFrame();
			SceneManager.LoadPending();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_BuildDepth = 0;
			Time.s_FrameCount = 0;
			SceneManager.Clear();
			EventSystem.s_Systems.Clear();
			Input.EndFrame();
			PlayerPrefs.s_Prefs = null;
			Application.Clear();
		}

		// ---- MESSAGES

		internal static object Send(object target, string message)
		{
			Type type = target.GetType();
			if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				s_Messages[(type, message)] = method;
			}
			// DoNotWrapExceptions lets an exception from a message escape Frame and skip the rest
			// of that frame, whereas Unity logs it and keeps calling the other scripts.
			return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static bool Runs(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Awoken && mb.isActiveAndEnabled;

		private static void Start(MonoBehaviour mb)
		{
			mb.m_Started = true;
			if (Send(mb, "Start") is IEnumerator routine)
				mb.StartCoroutine(routine);
		}

		internal static void Refresh(GameObject go, bool wasActive)
		{
			bool active = go.activeInHierarchy;
			if (active && !wasActive)
				Activate(go);
			else if (wasActive && !active)
				Deactivate(go);
		}

		internal static void Activate(GameObject go)
		{
			if (s_BuildDepth == 0 && go.activeInHierarchy && !go.IsAsset)
			{
				foreach (Component c in go.m_Components.ToArray())
					Wake(c);
				foreach (Transform child in go.transform.m_Children.ToArray())
					Activate(child.m_GameObject);
			}
		}

		internal static void Wake(Component c)
		{
			GameObject go = c.m_GameObject;
			if (s_BuildDepth > 0 || c.m_Destroyed || !go.activeInHierarchy || go.IsAsset)
				return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && !b.m_OnEnabled && !c.m_Destroyed && go.activeInHierarchy)
			{
				b.m_OnEnabled = true;
				Send(c, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.m_OnEnabled)
			{
				b.m_OnEnabled = false;
				Send(b, "OnDisable");
			}
		}

		private static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
					StopCoroutines(mb);
				if (c is Behaviour b)
					Disable(b);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				Deactivate(child.m_GameObject);
		}

		// ---- DESTROY

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.m_Destroyed)
				return;
			if (o is GameObject go)
			{
				if (go.m_Dying)
					return;
				go.m_Dying = true;
				Deactivate(go);
				SendDestroy(go);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				Kill(go);
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else if (o is Component c)
			{
				if (c is Transform)
					return;
				if (c is MonoBehaviour mb)
					StopCoroutines(mb);
				if (c is Behaviour b)
					Disable(b);
				if (c.m_Awoken)
					Send(c, "OnDestroy");
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
			}
			else
			{
				o.m_Destroyed = true;
			}
		}

		private static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c.m_Awoken && !c.m_Destroyed)
					Send(c, "OnDestroy");
			foreach (Transform child in go.transform.m_Children.ToArray())
				SendDestroy(child.m_GameObject);
		}

		private static void Kill(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
				c.m_Destroyed = true;
			foreach (Transform child in go.transform.m_Children)
				Kill(child.m_GameObject);
		}

		// ---- COROUTINES

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines)
				if (ReferenceEquals(c.m_Owner, owner))
					c.m_Done = true;
		}

		private static void Step(Coroutine c)
		{
			c.m_Frame = Time.s_FrameCount;
			if (!c.m_Routine.MoveNext())
			{
				c.m_Done = true;
				if (!(c.m_Parent is null) && !c.m_Parent.m_Done && ReferenceEquals(c.m_Parent.m_Child, c))
					Step(c.m_Parent);
				return;
			}
			object yielded = c.m_Routine.Current;
			// Any other yielded value waits exactly one frame here; Unity honours wait objects
			// such as WaitForSeconds or WaitForEndOfFrame.
			c.m_Child = yielded as Coroutine ?? (yielded is IEnumerator nested ? c.m_Owner.StartCoroutine(nested) : null);
			if (!(c.m_Child is null))
				c.m_Child.m_Parent = c;
		}

		private static void StepCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
					c.m_Done = true;
				if (!c.m_Done && c.m_Frame != Time.s_FrameCount && (c.m_Child is null || c.m_Child.m_Done))
					Step(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
	}

	public static class Time
	{
		internal static int s_FrameCount;

		/// <summary>
		/// Derived only from the frame count at a fixed 60 frames per second, so 120 Frame calls
		/// give 2.0 whatever real time passed; Unity measures elapsed time.
		/// </summary>
		public static float time => (float)(s_FrameCount / 60.0);

		/// <summary>
		/// Always 1/60 s, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime => 1f / 60f;
	}
}

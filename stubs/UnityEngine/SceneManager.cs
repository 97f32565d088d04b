// Stand-in for UnityEngine: scenes built by the host's builders, loaded at the end of the frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		private static string s_Pending;
		private static Scene s_Active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void RegisterSceneBuilder(string name, Action build) => s_Builders[name] = build;

		public static Scene GetActiveScene() => s_Active;

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!s_Builders.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			// A second call before the load replaces this name, so only the last request is built;
			// Unity queues each asynchronous load.
			s_Pending = sceneName;
			return new AsyncOperation();
		}

		internal static void LoadPending()
		{
			if (s_Pending == null)
				return;
			string name = s_Pending;
			s_Pending = null;
			foreach (GameObject go in Engine.Roots)
				if (!go.m_DontDestroy)
					Object.DestroyImmediate(go);
			s_Active = new Scene { name = name };
			Engine.Build(s_Builders[name]);
			sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
			Console.WriteLine("[scene] " + name);
		}

		internal static void Clear()
		{
			s_Builders.Clear();
			s_Pending = null;
			s_Active = default;
			sceneLoaded = null;
		}
	}
}

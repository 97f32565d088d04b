// Stand-in for UnityEngine: the application (platform, data path, quit, URLs), PlayerPrefs kept in a file, Social and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8
	}

	public static class Application
	{
		private static string s_PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");

		public static event Action quitting;

		public static string persistentDataPath
		{
			get { return s_PersistentDataPath; }
			// Unity's persistentDataPath is read-only; here it can be set, which also drops cached
			// PlayerPrefs so they reload from the new folder.
			set
			{
				s_PersistentDataPath = value;
				PlayerPrefs.s_Prefs = null;
			}
		}

		/// <summary>
		/// Always WindowsPlayer, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get; } = RuntimePlatform.WindowsPlayer;

		/// <summary>
		/// Only prints and raises quitting; the process keeps running, unlike Unity's Quit in a
		/// player build.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("[app] quit");
			quitting?.Invoke();
		}

		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

		internal static void Clear() => quitting = null;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_Prefs;

		private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		private static Dictionary<string, object> Prefs => s_Prefs ?? Load();

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => Prefs[key] = value;

		public static void SetString(string key, string value) => Prefs[key] = value;

		public static void DeleteAll() => Prefs.Clear();

		public static void Save()
		{
			var text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Prefs)
			{
				string type = pair.Value is int ? "int" : "string";
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t')
					.Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, text.ToString());
		}

		private static Dictionary<string, object> Load()
		{
			s_Prefs = new Dictionary<string, object>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] parts = line.Split('\t');
					if (parts.Length == 3)
					{
						string value = Unescape(parts[2]);
						s_Prefs[Unescape(parts[1])] = parts[0] == "int" ? int.Parse(value, CultureInfo.InvariantCulture) : value;
					}
				}
			}
			return s_Prefs;
		}

		private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		private static string Unescape(string s)
		{
			var result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}
	}

	public static class Social
	{
		public static void ShowAchievementsUI() => Console.WriteLine("[achievements] shown");
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.WriteLine(message);
	}
}

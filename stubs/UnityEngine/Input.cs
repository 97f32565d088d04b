// Stand-in for UnityEngine: keyboard, scroll and touch input for one frame, and the screen size, as the host set them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		private static float s_Scroll;

		public static Vector2 mouseScrollDelta => new Vector2(0f, s_Scroll);

		public static int touchCount => 0;

		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

		public static void SetKeyDown(KeyCode key) => s_KeysDown.Add(key);

		public static void SetScroll(float y) => s_Scroll = y;

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			s_Scroll = 0f;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;

		public static int height { get; private set; } = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}

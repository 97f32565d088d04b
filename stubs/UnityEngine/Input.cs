// Stand-in for UnityEngine: keyboard, scroll and touch input for one frame, and the screen size, as the host set them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		private static float s_Scroll;
		private static int s_TouchCount;
		internal static Vector3 s_MousePosition;

		public static Vector2 mouseScrollDelta => new Vector2(0f, s_Scroll);

		public static int touchCount => s_TouchCount;

		public static Vector3 mousePosition => s_MousePosition;

		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

		public static bool GetKey(KeyCode key) => s_KeysDown.Contains(key);

		public static void SetKeyDown(KeyCode key) => s_KeysDown.Add(key);

		public static void SetScroll(float y) => s_Scroll = y;

		public static void SetTouchCount(int count) => s_TouchCount = count;

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			s_Scroll = 0f;
		}

		internal static void Clear()
		{
			EndFrame();
			s_TouchCount = 0;
			s_MousePosition = Vector3.zero;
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

// Stand-in for Rewired: the input manager's players and controllers, fed by the host.
using System;

namespace Rewired
{
	public static class ReInput
	{
		public sealed class PlayerHelper
		{
			public Player GetPlayer(int playerId)
			{
				// Only player id 0 exists in this stub, and any other id gives null, whereas
				// Rewired returns each player set up in its input manager.
				return playerId == 0 ? m_Player : null;
			}
		}

		public sealed class ControllerHelper
		{
			private Controller m_LastActive = new Controller(ControllerType.Keyboard);
			private Action<Controller> m_Changed;

			public ControllerType GetLastActiveControllerType()
			{
				return m_LastActive.type;
			}

			public Controller GetLastActiveController()
			{
				return m_LastActive;
			}

			public void AddLastActiveControllerChangedDelegate(Action<Controller> callback)
			{
				m_Changed -= callback;
				m_Changed += callback;
			}

			public void RemoveLastActiveControllerChangedDelegate(Action<Controller> callback)
			{
				m_Changed -= callback;
			}

			internal void Reset()
			{
				m_LastActive = new Controller(ControllerType.Keyboard);
				m_Changed = null;
			}

			internal void SetActive(ControllerType type)
			{
				if (m_LastActive.type != type)
				{
					m_LastActive = new Controller(type);
					m_Changed?.Invoke(m_LastActive);
				}
			}
		}

		/// <summary> Host-facing input feed (not part of Rewired). </summary>
		public static class Host
		{
			public static void Press(string action, ControllerType type)
			{
				m_Player.PressButton(action);
				controllers.SetActive(type);
			}

			public static void SetAxis(string axis, float value)
			{
				m_Player.SetAxis(axis, value);
				controllers.SetActive(ControllerType.Joystick);
			}

			public static void SetActive(ControllerType type)
			{
				controllers.SetActive(type);
			}

			public static void Reset()
			{
				m_Player.Reset();
				controllers.Reset();
			}
		}

		private static readonly Player m_Player = new Player();

		public static PlayerHelper players { get; } = new PlayerHelper();
		public static ControllerHelper controllers { get; } = new ControllerHelper();

		static ReInput()
		{
			UnityEngine.Engine.FrameEnded += m_Player.ClearButtons;
		}
	}
}

// Stand-in for Rewired: a player whose buttons and axes read what the host fed this frame.
using System.Collections.Generic;

namespace Rewired
{
	public class Player
	{
		private readonly HashSet<string> m_Down = new HashSet<string>();
		private readonly Dictionary<string, float> m_Axes = new Dictionary<string, float>();

		public bool GetButtonDown(string actionName)
		{
			return m_Down.Contains(actionName);
		}

		public float GetAxis(string actionName)
		{
			float value;
			return m_Axes.TryGetValue(actionName, out value) ? value : 0f;
		}

		internal void PressButton(string actionName)
		{
			m_Down.Add(actionName);
		}

		internal void SetAxis(string actionName, float value)
		{
			m_Axes[actionName] = value;
		}

		internal void ClearButtons()
		{
			m_Down.Clear();
		}

		internal void Reset()
		{
			m_Down.Clear();
			m_Axes.Clear();
		}
	}
}

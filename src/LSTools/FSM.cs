using System.Collections.Generic;
using UnityEngine;

namespace LSTools
{
	/// <summary>
	/// Holds one current state. The current state is set before the next one is entered, since an
	/// enter may transition again.
	/// </summary>
	public class FSM
	{
		private readonly List<AState> m_States = new List<AState>();
		private AState m_CurrentState;

		public int CurrentStateId
		{
			get { return m_CurrentState != null ? m_CurrentState.ID : -1; }
		}

		public void AddState(AState state)
		{
			if (!m_States.Contains(state))
			{
				m_States.Add(state);
			}
		}

		public AState GetCurrentState()
		{
			return m_CurrentState;
		}

		public void TransitionTo(AState nextState)
		{
			if (!m_States.Contains(nextState))
			{
				Debug.LogError("FSM: state not added: " + nextState);
				return;
			}

			AState prevState = m_CurrentState;

			if (prevState != null)
			{
				prevState.Leave(nextState);
			}

			m_CurrentState = nextState;
			nextState.Enter(prevState);
		}

		public void Reset()
		{
			if (m_CurrentState != null)
			{
				m_CurrentState.Leave(null);
				m_CurrentState = null;
			}
		}

		public void Update()
		{
			if (m_CurrentState != null)
			{
				m_CurrentState.UpdateState();
			}
		}
	}
}

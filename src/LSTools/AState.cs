/*
 * Base of a state. The owner calls Enter, UpdateState and Leave, which forward to the overridable
 * hooks.
 */
namespace LSTools
{
	public abstract class AState
	{
		public int ID { get; private set; }

		protected readonly AEventBinder m_Binder = new AEventBinder();

		protected AState(int id)
		{
			ID = id;
		}

		internal void Enter(AState prevState) { HandleEnter(prevState); }
		internal void UpdateState() { HandleUpdate(); }
		internal void Leave(AState nextState) { HandleLeave(nextState); }

		protected virtual void HandleEnter(AState prevState)
		{
		}

		protected virtual void HandleUpdate()
		{
		}

		protected virtual void HandleLeave(AState nextState)
		{
			// Drops every binding made through m_Binder, so overrides must call base to release
			// their events.
			m_Binder.Unbind();
		}
	}
}

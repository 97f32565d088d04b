namespace LSTools
{
	/// <summary>
	/// A module driven by its own state machine, updated every frame.
	/// </summary>
	public abstract class AFSMModule : AModule
	{
		public FSM FSM { get; } = new FSM();

		protected readonly AEventBinder m_Binder = new AEventBinder();

		protected virtual void Update()
		{
			FSM.Update();
		}

		protected override void HandleUninitialization()
		{
			m_Binder.Unbind();
			FSM.Reset();
		}
	}
}

using LSTools;

/// <summary>
/// A state with its own state machine for substates: updated with it, and reset when it is left.
/// </summary>
public abstract class AGameState : AState
{
	public FSM FSM { get; } = new FSM();

	protected AGameState(EGameStateID id) : base((int)id)
	{
	}

	protected override void HandleUpdate()
	{
		FSM.Update();
	}

	protected override void HandleLeave(AState nextState)
	{
		FSM.Reset();
		base.HandleLeave(nextState);
	}
}

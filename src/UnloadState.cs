using LSTools;

/// <summary>
/// Unloads the current level and its tutorial window, then finishes within the same HandleEnter
/// call.
/// </summary>
public class UnloadState : AGameState
{
	// -------------------------------------------------- FIELDS
	private bool m_IsReloading;

	// -------------------------------------------------- EVENTS
	public readonly AEvent OnUnloadFinished = new AEvent();

	// -------------------------------------------------- INITIALIZATION
	public UnloadState() : base(EGameStateID.Unload)
	{
	}

	protected override void HandleEnter(AState prevState)
	{
		GameManager gameMgr = GolfManager.Instance.Game;

		gameMgr.LevelMgr.UnloadLevel(m_IsReloading);
		gameMgr.UI.TutorialPanel.DespawnCurrentWindow();

		OnUnloadFinished.Invoke();
	}

	// -------------------------------------------------- GETTERS/SETTERS
	public void SetReloading(bool set)
	{
		m_IsReloading = set;
	}
}

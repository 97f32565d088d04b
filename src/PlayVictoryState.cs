/*
 * Entered when a level is won. HandleEnter binds the victory panel before showing it, and
 * HandleLeave hides it, stops the confetti, then lets the base unbind. After a one-update wait,
 * the A and B buttons act like the panel's two buttons. Each outcome is only raised as an event,
 * and listeners perform the change.
 */
using LSTools;
using Rewired;

/// <summary>
/// Saves the level as completed and shows the victory panel. Next goes to the next base level,
/// else the next level, else the next world, else the credits.
/// </summary>
public class PlayVictoryState : AGameState
{
	// -------------------------------------------------- FIELDS
	private GameManager m_GameMgr;
	private UIVictoryPanel m_Panel;
	/// <summary>
	/// Input is skipped on the first update, so the frame that finished the shot answers nothing.
	/// </summary>
	private bool m_OneFrameInputWaitFinished;

	// -------------------------------------------------- EVENTS
	public readonly AEvent OnNextLevelRequested = new AEvent();
	public readonly AEvent<LevelData> OnLevelRequested = new AEvent<LevelData>();
	public readonly AEvent OnLevelSelectRequested = new AEvent();
	public readonly AEvent OnNextWorldRequested = new AEvent();
	public readonly AEvent OnCreditsRequested = new AEvent();

	// -------------------------------------------------- INITIALIZATION
	public PlayVictoryState() : base(EGameStateID.PlayVictory)
	{
	}

	protected override void HandleEnter(AState prevState)
	{
		m_OneFrameInputWaitFinished = false;
		m_GameMgr = GolfManager.Instance.Game;

		LevelData level = m_GameMgr.LevelMgr.CurrentLevel.Data;
		// Read before the save marks this level, so confetti plays only when this win completes
		// the world, for example when four of five levels were done and this is the fifth. A null
		// ParentWorld counts as completed, which also keeps the later check from dereferencing it.
		bool wasWorldCompleted = level.ParentWorld == null || level.ParentWorld.AreAllLevelsCompleted();
		GolfManager.Instance.Save.SetLevelCompleted(level);

		m_Panel = m_GameMgr.UI.VictoryPanel;
		m_Binder.Bind(m_Panel.OnNextClicked, HandleNextRequested);
		m_Binder.Bind(m_Panel.OnLevelSelectClicked, HandleLevelSelectRequested);
		m_Panel.Show();

		if (!wasWorldCompleted && level.ParentWorld.AreAllLevelsCompleted() && m_GameMgr.Camera != null)
		{
			m_GameMgr.Camera.PlayWorldEndConfetti();
		}
	}

	protected override void HandleUpdate()
	{
		base.HandleUpdate();

		if (m_OneFrameInputWaitFinished)
		{
			UpdateInput();
		}

		// Set after the check, so the first update only arms input.
		m_OneFrameInputWaitFinished = true;
	}

	protected override void HandleLeave(AState nextState)
	{
		m_Panel.Hide();

		if (m_GameMgr.Camera != null)
		{
			m_GameMgr.Camera.StopWorldEndConfetti();
		}

		// Base runs last, after the panel and camera are handled, and unbinds the panel events.
		base.HandleLeave(nextState);
	}

	// -------------------------------------------------- INPUT
	private void UpdateInput()
	{
		Player player = InputManager.GetRewiredPlayer();

		if (player != null)
		{
			// A wins over B when both are pressed in the same frame.
			if (player.GetButtonDown(InputManager.ACT_A))
			{
				HandleNextRequested();
			}
			else if (player.GetButtonDown(InputManager.ACT_B))
			{
				HandleLevelSelectRequested();
			}
		}
	}

	// -------------------------------------------------- CALLBACKS
	private void HandleNextRequested()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);

		LevelManager lvlMgr = m_GameMgr.LevelMgr;
		LevelData nextBaseLevel = lvlMgr.GetNextBaseLevel();

		if (nextBaseLevel != null)
		{
			OnLevelRequested.Invoke(nextBaseLevel);
		}
		else if (lvlMgr.GetNextLevel() != null)
		{
			OnNextLevelRequested.Invoke();
		}
		else
		{
			// A next world with no levels also falls through to the credits.
			WorldData nextWorld = lvlMgr.GetNextWorld(null);

			if (nextWorld != null && nextWorld.Levels.Count > 0)
			{
				OnNextWorldRequested.Invoke();
			}
			else
			{
				OnCreditsRequested.Invoke();
			}
		}
	}

	/// <summary>
	/// No click sound here, unlike the Next path.
	/// </summary>
	private void HandleLevelSelectRequested()
	{
		OnLevelSelectRequested.Invoke();
	}
}

/*
 * Drives play inside a loaded level through a nested state machine. A turn runs selection, then
 * execution, and then victory, a forced undo, or a new selection. Undo pops the level manager's
 * undo stack and replays the undone card through the select state. Menu-type requests from the top
 * panel, keyboard input and the victory state are not handled here. They are re-raised on this
 * state's public events for the parent flow to act on.
 */
using LSTools;
using Rewired;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;

public class GameplayState : AGameState
{
	// -------------------------------------------------- EVENTS
	public readonly AEvent OnRestartRequested = new AEvent();
	public readonly AEvent OnNextLevelRequested = new AEvent();
	public readonly AEvent<LevelData> OnLevelRequested = new AEvent<LevelData>();
	public readonly AEvent OnLevelSelectRequested = new AEvent();
	public readonly AEvent OnNextWorldRequested = new AEvent();
	public readonly AEvent OnCreditsRequested = new AEvent();

	// -------------------------------------------------- SUBSTATES
	private PlaySelectState m_SelectState;
	private PlayExecuteState m_ExecuteState;
	private PlayVictoryState m_VictoryState;
	private PlayForceUndoState m_ForceUndoState;
	private PlayMenuTransitionState m_MenuTransitionState;

	// -------------------------------------------------- FIELDS
	private LevelManager m_LevelMgr;
	private UITopPanel m_TopPanel;
	private Card m_CurrentCard;
	private EDirection m_CurrentDirection;

	// -------------------------------------------------- INITIALIZATION
	public GameplayState() : base(EGameStateID.Gameplay)
	{
		m_SelectState = new PlaySelectState();
		FSM.AddState(m_SelectState);

		m_ExecuteState = new PlayExecuteState();
		FSM.AddState(m_ExecuteState);

		m_VictoryState = new PlayVictoryState();
		FSM.AddState(m_VictoryState);

		m_ForceUndoState = new PlayForceUndoState();
		FSM.AddState(m_ForceUndoState);

		m_MenuTransitionState = new PlayMenuTransitionState();
		FSM.AddState(m_MenuTransitionState);
	}

	protected override void HandleEnter(AState prevState)
	{
		// UI binding comes before StartGame, so the top panel's back and restart buttons are live
		// once the first turn begins.
		InitializeUI();

		StartGame();
	}

	protected override void HandleUpdate()
	{
		// The base update comes first, then restart and back keys are polled every frame while
		// this state is active.
		base.HandleUpdate();

		UpdateInput();
	}

	protected override void HandleLeave(AState nextState)
	{
		// The pending card and direction are cleared on leave, so a later entry never reuses the
		// previous level's action.
		m_CurrentCard = null;
		m_CurrentDirection = EDirection.None;

		base.HandleLeave(nextState);
	}

	// -------------------------------------------------- INITIALIZATION/UNINITIALIZATION
	private void InitializeUI()
	{
		GolfManager manager = GolfManager.Instance;

		if (manager != null)
		{
			GameUIManager uiManager = manager.Game.UI;

			if (uiManager != null)
			{
				m_TopPanel = uiManager.TopPanel;

				if (m_TopPanel != null)
				{
					// These buttons reach the same handlers as the keyboard shortcuts in
					// UpdateRestartInput and UpdateBackInput.
					m_Binder.Bind(m_TopPanel.OnBackClicked, HandleBackRequested);
					m_Binder.Bind(m_TopPanel.OnRestartClicked, HandleRestartRequested);
				}

				m_TopPanel.Show(false, true);
				uiManager.HandPanel.Show(false, true);
				uiManager.VictoryPanel.Hide(false, true);
			}
		}
	}

	// -------------------------------------------------- FORCE UNDO
	private void EnterForceUndo()
	{
		// Bound before the transition; HandleForcedUndoRequested removes it again when the
		// forced-undo state finishes.
		m_Binder.Bind(m_ForceUndoState.OnFinished, HandleForcedUndoRequested);
		FSM.TransitionTo(m_ForceUndoState);
	}

	// -------------------------------------------------- UNDO
	private void UndoLastMove()
	{
		// An empty undo stack makes undo a no-op, so undo requests on the first turn change
		// nothing.
		if (m_LevelMgr.CurrentUndoStack.Count > 0)
		{
			// Get last undo action
			UndoData lastPlay = m_LevelMgr.CurrentUndoStack.Peek();

			// Undo
			m_LevelMgr.UndoLastMove();

			// Trigger card animation
			m_SelectState.HandleCardClicked(lastPlay.Card, true);
		}
	}

	// -------------------------------------------------- INPUT
	private void UpdateInput()
	{
		// Keyboard shortcuts are checked only when the last active controller was not a joystick.
		if (InputManager.GetLastActiveControllerType() != ControllerType.Joystick)
		{
			Player player = InputManager.GetRewiredPlayer();

			UpdateRestartInput(player);
			UpdateBackInput(player);
		}
	}

	private void UpdateRestartInput(Player player)
	{
		if (player != null)
		{
			// Either the Y action or the restart action triggers a restart; both go through the
			// same force-undo check.
			if (player.GetButtonDown(InputManager.ACT_Y) ||
				player.GetButtonDown(InputManager.ACT_RESTART))
			{
				HandleRestartRequested();
			}
		}
	}

	private void UpdateBackInput(Player player)
	{
		if (player != null && player.GetButtonDown(InputManager.ACT_START))
		{
			HandleBackRequested();
		}
	}

	// -------------------------------------------------- GAMEPLAY
	private void StartGame()
	{
		// Resolve manager
		GolfManager manager = GolfManager.Instance;

		// Cache level manager
		if (manager != null)
		{
			// The level manager is cached here, and every undo and end-of-turn check reads this
			// cached reference.
			m_LevelMgr = manager.Game.LevelMgr;
		}

		// Trigger turn
		StartTurn();
	}

	private void StartTurn()
	{
		// The undo and selection-finished handlers are bound on every turn;
		// HandleSelectionFinished removes the selection one when a card is chosen.
		m_Binder.Bind(m_SelectState.OnUndoRequested, UndoLastMove);

		m_Binder.Bind<Card, EDirection>(m_SelectState.OnFinished, HandleSelectionFinished);
		FSM.TransitionTo(m_SelectState);
	}

	private void HandleSelectionFinished(Card card, EDirection dir)
	{
		// Selection is unbound before execution starts, so a stray selection event cannot restart
		// execution mid-move.
		m_Binder.Unbind<Card, EDirection>(m_SelectState.OnFinished, HandleSelectionFinished);

		m_Binder.Bind(m_ExecuteState.OnFinished, HandleExecutionFinished);
		m_Binder.Bind(m_ExecuteState.OnUndoRequested, HandleExecutionUndoRequested);
		m_CurrentCard = card;
		m_CurrentDirection = dir;
		// The action is set before the transition, so the execute state already holds the card and
		// direction on entry.
		m_ExecuteState.SetAction(m_CurrentCard, m_CurrentDirection);
		FSM.TransitionTo(m_ExecuteState);
	}

	/// <summary>
	/// Execution ends in one of three outcomes, checked in the order shown below.
	/// </summary>
	private void HandleExecutionFinished()
	{
		m_Binder.Unbind(m_ExecuteState.OnFinished, HandleExecutionFinished);

		// Reset saved values
		m_CurrentCard = null;

		// Check for victory
		if (m_LevelMgr.CurrentLevel != null && m_LevelMgr.CurrentLevel.IsCompleted)
		{
			HandleVictory();
		}
		// Check for devastating loss
		else if (m_LevelMgr.CurrentLevel.Ball.IsOutOfBounds || m_LevelMgr.CurrentCards.Count == 0)
		{
			EnterForceUndo();
		}
		// Start new selection turn
		else
		{
			StartTurn();
		}
	}

	private void HandleExecutionUndoRequested()
	{
		// The undo happens before StartTurn, so the new selection turn starts from the restored
		// position.
		UndoLastMove();
		StartTurn();
	}

	// -------------------------------------------------- VICTORY
	private void HandleVictory()
	{
		// Each victory choice is routed to a relay method that re-raises it on this state's public
		// events.
		m_Binder.Bind(m_VictoryState.OnNextLevelRequested, HandleNextLevelRequested);
		m_Binder.Bind<LevelData>(m_VictoryState.OnLevelRequested, HandleLevelRequested);
		m_Binder.Bind(m_VictoryState.OnLevelSelectRequested, HandleLevelSelectRequested);
		m_Binder.Bind(m_VictoryState.OnNextWorldRequested, HandleNextWorldRequested);
		m_Binder.Bind(m_VictoryState.OnCreditsRequested, HandleCreditsRequested);
		FSM.TransitionTo(m_VictoryState);
	}

	// -------------------------------------------------- FORCE UNDO
	private void HandleForcedUndoRequested()
	{
		// Unbinding first makes the forced undo single-shot; then one move is undone and a fresh
		// turn starts.
		m_Binder.Unbind(m_ForceUndoState.OnFinished, HandleForcedUndoRequested);

		UndoLastMove();
		StartTurn();
	}

	// -------------------------------------------------- MENU
	private void HandleRestartRequested()
	{
		// Restart requests are ignored while the forced-undo substate is current, whether they
		// come from the button or the keyboard.
		if (FSM.CurrentStateId != (int)EGameStateID.PlayForceUndo)
		{
			GolfManager.PlaySFX(ESFXType.Restart);

			OnRestartRequested.Invoke();
		}
	}

	private void HandleBackRequested()
	{
		// Track analytics for quit level
		LevelData currentLevel = m_LevelMgr.CurrentLevel.Data;

		// The analytics payload is gathered from the current level before leaving, so the quit
		// event reports the state at the moment of quitting.
		Dictionary<string, object> data = m_LevelMgr.GetCurrentLevelAnalyticsData();

		AnalyticsEvent.LevelQuit(currentLevel.name, data);

		HandleLevelSelectRequested();
	}

	private void HandleLevelSelectRequested()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);

		// OnLevelSelectRequested is raised only after the menu transition substate finishes, and
		// that handler unbinds itself when it fires.
		m_Binder.Bind(m_MenuTransitionState.OnFinished, HandleMenuTransitionFinished);
		FSM.TransitionTo(m_MenuTransitionState);
	}

	private void HandleMenuTransitionFinished()
	{
		m_Binder.Unbind(m_MenuTransitionState.OnFinished, HandleMenuTransitionFinished);

		OnLevelSelectRequested.Invoke();
	}

	private void HandleLevelRequested(LevelData data)
	{
		OnLevelRequested.Invoke(data);
	}

	private void HandleNextLevelRequested()
	{
		OnNextLevelRequested.Invoke();
	}

	private void HandleNextWorldRequested()
	{
		OnNextWorldRequested.Invoke();
	}

	private void HandleCreditsRequested()
	{
		OnCreditsRequested.Invoke();
	}
}

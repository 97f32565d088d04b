/*
 * Runs the options screen of the menu as a game state, mirroring the level-select state. On entry
 * it shows the options panel, hides the level-select panel and switches the main panel's toggle to
 * its level-select button. The X action or Escape raises OnLevelSelectRequested, and Start raises
 * OnQuitRequested. A clear-save confirmation runs as a child state in this state's own FSM: a yes
 * answer clears save data and reloads the game, and a no answer resets the FSM and returns
 * selection to the clear-save control.
 */
using UnityEngine;
using LSTools;
using Rewired;

public class MenuOptionsState : AGameState
{
	#region Fields
	private UIMenuOptionsPanel m_Panel;
	private MenuClearSaveState m_ClearSaveState;
	#endregion
	
	#region Events
	public readonly AEvent OnLevelSelectRequested = new AEvent();
	public readonly AEvent OnQuitRequested = new AEvent();
	#endregion
	
	#region Properties
	/// <summary>
	/// Hides the panel on leave while true; HandleLeave resets it to true, so a false holds for one
	/// leave only.
	/// </summary>
	private bool m_ShouldHidePanel = true;
	#endregion
	
	#region Initialization/Termination
	public MenuOptionsState() : base(EGameStateID.MenuOptions)
	{
		// The popup state is created once here and registered with this state's FSM so
		// HandleClearSavePopupRequested can transition into it.
		m_ClearSaveState = new MenuClearSaveState();
		FSM.AddState(m_ClearSaveState);
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{
		MenuUIManager ui = GolfManager.Instance.Menu.UI;
		if (ui != null)
		{
			m_Panel = GolfManager.Instance.Menu.UI.OptionsPanel;
			// The panel's clear-save request opens the popup child state.
			m_Binder.Bind(m_Panel.OnClearSaveRequested, HandleClearSavePopupRequested);
			
			m_Panel.Show(false, true);
			
			if (ui.LevelSelectPanel != null)
				ui.LevelSelectPanel.Hide(false, true);

			AUIMainMenuPanel mainPanel = ui.CurrentPanel;
			if (mainPanel != null)
				mainPanel.SetLevelSelectButtonVisible();
		}
	}
	
	protected override void HandleUpdate()
	{
		base.HandleUpdate();
		UpdateInput();
	}
	
	protected override void HandleLeave(AState nextState)
	{
		if (m_ShouldHidePanel)
		{
			if (m_Panel != null)
				m_Panel.Hide(false, true);
		}
		
		m_ShouldHidePanel = true;
		base.HandleLeave(nextState);
	}
	#endregion
	
	#region Input
	private void UpdateInput()
	{
		ControllerType controllerType = InputManager.GetLastActiveControllerType();
		// A Custom controller skips the X check, though Escape is still read inside
		// UpdateLevelSelectInput and Start below.
		if (controllerType != ControllerType.Custom)
		{
			Player player = InputManager.GetRewiredPlayer();
			UpdateLevelSelectInput(player);
		}

		UpdateQuitInput();
	}

	private void UpdateLevelSelectInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_X))
				HandleLevelSelectInputRequested();
		}

		// Escape works as a second way back to level select, read through Unity's input rather
		// than Rewired.
		if (Input.GetKeyDown(KeyCode.Escape))
			HandleLevelSelectInputRequested();
    }
	
	private void UpdateQuitInput()
	{
        Player player = InputManager.GetRewiredPlayer();
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_START))
			{
				GolfManager.PlaySFX(ESFXType.ButtonClick);
				OnQuitRequested.Invoke();
			}
		}
	}

	private void HandleLevelSelectInputRequested()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);
        OnLevelSelectRequested.Invoke();
    }
	
	public void SetShouldHidePanel(bool set) { m_ShouldHidePanel = set; }
	#endregion
	
	#region Callbacks
	protected void HandleClearSavePopupRequested()
	{
		// The child's yes and no events are bound just before the transition so that its answer
		// comes back to this state's handlers.
		m_Binder.Bind(m_ClearSaveState.OnYesRequested, HandleClearSaveYesRequested);
		m_Binder.Bind(m_ClearSaveState.OnNoRequested, HandleClearSaveNoRequested);
		FSM.TransitionTo(m_ClearSaveState);
	}

	protected void HandleClearSaveYesRequested()
	{
		GolfManager.Instance.ClearSaveDataAndReloadGame();
    }

	protected void HandleClearSaveNoRequested()
	{
        // Resets this state's FSM, the one the popup was entered through. The panel's selection
        // then goes back to the clear-save control.
        FSM.Reset();
		m_Panel.ResetSelectionToClearSave();
	}
	#endregion
}

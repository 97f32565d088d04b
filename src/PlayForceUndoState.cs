/*
 * Waits for the player to undo, as a tutorial step. On entry it shows the tutorial's undo panel
 * and binds the top panel's undo click; on leave it hides the panel and unbinds. The click, the B
 * action or the undo action each raise OnFinished, and no other input is read.
 */
using UnityEngine;
using LSTools;
using Rewired;

public class PlayForceUndoState : AGameState
{
	#region Fields
	private ABlock m_InitialPosition;
	private Card m_Card;
	private EDirection m_Direction;
	private UITutorialPanel m_TutorialPanel;
	private UITopPanel m_TopPanel;
	#endregion

	#region Events
	public readonly AEvent OnFinished = new AEvent();
	#endregion
	
	#region Initialization/Termination
	public PlayForceUndoState() : base(EGameStateID.PlayForceUndo)
	{
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{
		GameUIManager ui = GolfManager.Instance.Game.UI;
		m_TopPanel = ui.TopPanel;
		m_TutorialPanel = ui.TutorialPanel;

		// The top panel and tutorial panel are used without null checks, so both must exist in the
		// game UI before entry.
		m_Binder.Bind(m_TopPanel.OnUndoClicked, HandleUndoClicked);
		m_TutorialPanel.SetUndoPanelVisibility(true);
	}
	
	protected override void HandleUpdate()
	{
		base.HandleUpdate();
		UpdateInput();
	}
	
	protected override void HandleLeave(AState nextState)
	{
		base.HandleLeave(nextState);
		
		m_TutorialPanel.SetUndoPanelVisibility(false);
		m_Binder.Unbind(m_TopPanel.OnUndoClicked, HandleUndoClicked);
    }
	#endregion
	
	#region Input
	private void UpdateInput()
	{
		ControllerType controllerType = InputManager.GetLastActiveControllerType();
		// A Custom controller skips the B and undo actions; only the top panel click can finish
		// the state then.
		if (controllerType != ControllerType.Custom)
		{
			Player player = InputManager.GetRewiredPlayer();
			UpdateUndoInput(player);
		}
	}
	
	private void UpdateUndoInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_B) || player.GetButtonDown(InputManager.ACT_UNDO))
				HandleUndoClicked();
		}
	}
	#endregion
	
	#region Callbacks
	private void HandleUndoClicked()
	{
		OnFinished.Invoke();  
	}
	#endregion
}

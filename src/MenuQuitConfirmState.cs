/*
 * Runs the menu's quit confirmation. On entry it shows the yes/no panel and forwards its answers;
 * with no panel it raises OnNoRequested at once. Input is ignored on the first update after entry.
 * A and Escape mean yes and B means no; each answer plays a click and raises the matching event.
 */
using UnityEngine;
using LSTools;
using Rewired;

public class MenuQuitConfirmState : AGameState
{
	#region Fields
	private UIYesNoPanel m_Panel;
	/// <summary>
	/// False on entry and set true at the end of the first update, so UpdateInput first runs on the
	/// second update.
	/// </summary>
	private bool		m_OneFrameInputWaitFinished;
	#endregion
	
	#region Events
	public readonly AEvent OnYesRequested = new AEvent();
	public readonly AEvent OnNoRequested = new AEvent();
	#endregion
	
	#region Initialization/Termination
	public MenuQuitConfirmState() : base(EGameStateID.MenuQuitConfirm)
	{
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{	
		// Cleared on every entry so the one-update wait applies each time the confirmation opens.
		m_OneFrameInputWaitFinished = false;

		m_Panel = GolfManager.Instance.Menu.UI.QuitConfirmPanel;
		if (m_Panel != null)
		{
			m_Binder.Bind(m_Panel.OnYesRequested, HandleYesRequested);
			m_Binder.Bind(m_Panel.OnNoRequested, HandleNoRequested);
			
			m_Panel.Show(false, true);
		}
		else
		{
			// With no panel there is nothing to answer, so answering no right away lets the owner
			// move on.
			OnNoRequested.Invoke();
		}
	}
	
	protected override void HandleUpdate()
	{
		base.HandleUpdate();

		if (m_OneFrameInputWaitFinished)
			UpdateInput();

		// Set after the check, so on the first update the check sees false and skips input.
		m_OneFrameInputWaitFinished = true;
	}
	
	protected override void HandleLeave(AState nextState)
	{
		if (m_Panel != null)
			m_Panel.Hide(false, true);
		base.HandleLeave(nextState);
	}
	#endregion
	
	#region Input
	private void UpdateInput()
	{
		ControllerType controllerType = InputManager.GetLastActiveControllerType();
		if (controllerType != ControllerType.Custom)
		{
			Player player = InputManager.GetRewiredPlayer();
			if (player != null)
			{
				if (player.GetButtonDown(InputManager.ACT_A))
				{
					HandleYesRequested();
				}
				else if (player.GetButtonDown(InputManager.ACT_B))
				{
					HandleNoRequested();
				}
			}
		}

		// Escape counts as yes and is read whatever the controller type.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			HandleYesRequested();
		}
	}
	#endregion

	#region Callbacks
	private void HandleYesRequested()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);
		OnYesRequested.Invoke();
	}
	
	private void HandleNoRequested()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);
		OnNoRequested.Invoke();
	}
	#endregion
}

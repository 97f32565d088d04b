/*
 * Runs the level-select screen of the menu as a game state. On entry it shows the level-select
 * panel, hides the options panel and re-raises the panel's level requests through
 * OnLevelRequested. Each update polls the shoulder buttons and the mouse wheel to change world,
 * the X action to request options, and Escape or Start to request quit. A last-active-controller
 * delegate is added on enter and removed on leave; it resets the panel's navigation for joystick
 * or keyboard and clears it for other controllers.
 */
using UnityEngine;
using LSTools;
using Rewired;

public class MenuLevelSelectState : AGameState
{
	#region Fields
	private UILevelSelectPanel m_Panel;
	/// <summary>
	/// A frame's wheel delta must exceed this before the carousel moves: a delta of 0.3 is ignored,
	/// while -1 selects the next world.
	/// </summary>
	private const float SCROLL_SENSITIVITY = 0.5f;
	#endregion
	
	#region Events
	public readonly AEvent<LevelData> OnLevelRequested = new AEvent<LevelData>();
	public readonly AEvent OnOptionsRequested = new AEvent();
	public readonly AEvent OnQuitRequested = new AEvent();
	#endregion
	
	#region Properties
	/// <summary>
	/// HandleLeave hides the panel only while this is true and then sets it back to true. A false
	/// from SetShouldHidePanel therefore covers just the next leave.
	/// </summary>
	private bool m_ShouldHidePanel = true;
	#endregion
	
	#region Initialization/Termination
	public MenuLevelSelectState() : base(EGameStateID.MenuLevelSelect)
	{
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{
		MenuUIManager ui = GolfManager.Instance.Menu.UI;
		if (ui != null)
		{
			m_Panel = ui.LevelSelectPanel;
			
			// Panel clicks reach HandleLevelRequested, which re-raises them on this state's own
			// event for the owner to handle.
			m_Binder.Bind<LevelData>(m_Panel.OnLevelRequested, HandleLevelRequested);
			
			m_Panel.Show(false, true);
			
			if (ui.OptionsPanel != null)
				ui.OptionsPanel.Hide(false, true);
			
			// Switches the main panel's toggle to its options button; MenuOptionsState does the
			// mirror step with the level-select button.
			AUIMainMenuPanel mainPanel = ui.CurrentPanel;
			if (mainPanel != null)
				mainPanel.SetOptionsButtonVisible();
		}

		ReInput.ControllerHelper controllers = ReInput.controllers;
		if (controllers != null)
		{
			controllers.AddLastActiveControllerChangedDelegate(HandleInputSourceChanged);
            // The delegate fires only on later controller changes, so this call applies the
            // controller already in use on entry.
            HandleInputSourceChanged(controllers.GetLastActiveController());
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
		
		// Restores the default so a false set by SetShouldHidePanel does not carry past this one
		// leave.
		m_ShouldHidePanel = true;

		// The delegate is removed here so it does not touch the panel while another state runs;
		// HandleEnter adds it again on the next entry.
		ReInput.ControllerHelper controllers = ReInput.controllers;
		if (controllers != null)
			controllers.RemoveLastActiveControllerChangedDelegate(HandleInputSourceChanged);

		base.HandleLeave(nextState);
    }
	#endregion
	
	#region Input
	private void UpdateInput()
	{
		ControllerType controllerType = InputManager.GetLastActiveControllerType();
		// A Custom controller skips world and options input, but quit input below is still polled.
		if (controllerType != ControllerType.Custom)
		{
			Player player = InputManager.GetRewiredPlayer();
			UpdateWorldInput(player);
			UpdateOptionsInput(player);
		}

		UpdateQuitInput();
	}

	private void UpdateWorldInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_LB))
				m_Panel.SelectPrevWorld(true);
			else if (player.GetButtonDown(InputManager.ACT_RB))
				m_Panel.SelectNextWorld(true);
		}

		// The mouse wheel is read even when there is no Rewired player.
		UpdateCarouselScrollWheel();
	}

	private void UpdateOptionsInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_X))
			{
				GolfManager.PlaySFX(ESFXType.ButtonClick);
				OnOptionsRequested.Invoke();
			}
		}
	}
	
	private void UpdateQuitInput()
	{
		// Escape is read through Unity's input, Start through Rewired; both play the click and
		// raise the same quit event.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GolfManager.PlaySFX(ESFXType.ButtonClick);
			OnQuitRequested.Invoke();
		}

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
	
	public void SetShouldHidePanel(bool set) { m_ShouldHidePanel = set; }
	#endregion
	
	#region Misc
	private void UpdateCarouselScrollWheel()
	{
		float wheelVal = Input.mouseScrollDelta.y;
		if (Mathf.Abs(wheelVal) > SCROLL_SENSITIVITY)
		{
			// Scrolling down, a negative y, moves to the next world and scrolling up to the
			// previous. These calls pass false where the shoulder-button calls pass true.
			if (wheelVal < 0.0f)
				m_Panel.SelectNextWorld(false);
			else
				m_Panel.SelectPrevWorld(false);
		}
	}
	#endregion
	
	#region Callbacks
	private void HandleLevelRequested(LevelData data) { OnLevelRequested.Invoke(data); }
	
	private void HandleInputSourceChanged(Controller controller)
	{
		if (controller != null)
		{
			// Joystick and keyboard need panel navigation reset; any other controller type clears
			// it. A null controller changes nothing.
			if (controller.type == ControllerType.Joystick || controller.type == ControllerType.Keyboard)
			{
				if (m_Panel != null)
					m_Panel.ResetNavigation();
			}
			else
			{
				if (m_Panel != null)
					m_Panel.ClearNavigation();
			}
		}
	}
	#endregion
}

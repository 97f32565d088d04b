/*
 * Runs the main menu's state machine: level select, options, an info popup, quit confirmation, and
 * a transition state used to enter or leave the menu. Panel events live in m_Binder for the whole
 * module. Each visible state's outcome events are bound on m_StateBinder, which is cleared
 * whenever another state is shown, so only the current state's handlers are active. Going to the
 * game or the credits plays the transition, then resets the machine and loads that scene. Coming
 * back plays the transition in reverse and lands on level select.
 */
using LSTools;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuFlow : AFSMModule
{
    // -------------------------------------------------- STATES
    private MenuGameTransitionState m_GameTransitionState;
    private MenuLevelSelectState m_LevelSelectState;
    private MenuOptionsState m_OptionsState;
    private MenuInbentoState m_InbentoState;
    private MenuQuitConfirmState m_QuitConfirmState;

    // -------------------------------------------------- FIELDS
    public LevelData TargetLevel { get; private set; }

    // -------------------------------------------------- EVENTS
    public readonly AEvent OnQuitRequested = new AEvent();

    // -------------------------------------------------- BINDERS
    private readonly AEventBinder m_StateBinder = new AEventBinder();

    // -------------------------------------------------- INITIALIZATION
    protected override void HandleInitialization()
    {
        base.HandleInitialization();

        // The states must exist before ShowLevelSelect binds to and enters the level-select state.
        InitializeStates();
        ShowLevelSelect();
    }

    protected override void Update()
    {
        base.Update();

        UpdateInput();
    }

    protected override void HandleUninitialization()
    {
        // The per-state bindings are cleared before the base uninitialization runs.
        m_StateBinder.Unbind();
        base.HandleUninitialization();
    }

    private void InitializeStates()
    {
        m_LevelSelectState = new MenuLevelSelectState();
        FSM.AddState(m_LevelSelectState);

        m_OptionsState = new MenuOptionsState();
        FSM.AddState(m_OptionsState);

        m_InbentoState = new MenuInbentoState();
        FSM.AddState(m_InbentoState);

        m_GameTransitionState = new MenuGameTransitionState();
        FSM.AddState(m_GameTransitionState);

        m_QuitConfirmState = new MenuQuitConfirmState();
        FSM.AddState(m_QuitConfirmState);

        AUIMainMenuPanel mainMenuPanel = GolfManager.Instance.Menu.UI.CurrentPanel;

        if (mainMenuPanel != null)
        {
            m_Binder.Bind(mainMenuPanel.OnLevelSelectRequested, ShowLevelSelect);
            m_Binder.Bind(mainMenuPanel.OnOptionsRequested, ShowOptions);
            m_Binder.Bind(mainMenuPanel.OnCreditsRequested, ShowCredits);
            m_Binder.Bind(mainMenuPanel.OnInbentoPopupRequested, ShowInbentoPopup);

            // Achievement and quit buttons exist only on the horizontal panel type; other panels
            // bind only the four common requests.
            UIMainMenuHorizontalPanel horizontal = mainMenuPanel as UIMainMenuHorizontalPanel;

            if (horizontal != null)
            {
                m_Binder.Bind(horizontal.OnAchievementMenuRequested, HandleAchievementMenuRequested);
                m_Binder.Bind(horizontal.OnQuitRequested, HandleQuitPopupRequested);
            }
        }
    }

	// -------------------------------------------------- INPUT
	private void UpdateInput()
    {
        // Credits (Y) and achievements (Select) shortcuts are polled only when the last controller
        // was not a joystick.
        if(InputManager.GetLastActiveControllerType() != ControllerType.Joystick)
        {
            Player player = InputManager.GetRewiredPlayer();

            UpdateCreditsInput(player);
            UpdateAchievementMenuInput(player);
        }
    }

    private void UpdateCreditsInput(Player player)
    {
        if(player != null && player.GetButtonDown(InputManager.ACT_Y))
        {
            GolfManager.PlaySFX(ESFXType.ButtonClick);

            ShowCredits();
        }
    }

    private void UpdateAchievementMenuInput(Player player)
    {
        if (player != null && player.GetButtonDown(InputManager.ACT_SELECT))
        {
            GolfManager.PlaySFX(ESFXType.ButtonClick);

            HandleAchievementMenuRequested();
        }
    }

    // -------------------------------------------------- LOGIC
    private void ShowLevelSelect()
    {
        // Clearing first leaves only level select's three outcomes bound.
        m_StateBinder.Unbind();
        m_StateBinder.Bind<LevelData>(m_LevelSelectState.OnLevelRequested, HandleLevelRequested);
        m_StateBinder.Bind(m_LevelSelectState.OnOptionsRequested, ShowOptions);
        m_StateBinder.Bind(m_LevelSelectState.OnQuitRequested, HandleQuitPopupRequested);

        FSM.TransitionTo(m_LevelSelectState);
    }

    private void ShowOptions()
    {
        m_StateBinder.Unbind();
        m_StateBinder.Bind(m_OptionsState.OnLevelSelectRequested, ShowLevelSelect);
        m_StateBinder.Bind(m_OptionsState.OnQuitRequested, HandleQuitPopupRequested);

        FSM.TransitionTo(m_OptionsState);
    }

    private void ShowCredits()
    {
        // Clearing the target means the transition state finds no level button to start from and
        // no palette color.
        TargetLevel = null;

        m_StateBinder.Unbind();
        // The color overload applies the credits color after the transition state has been
        // entered.
        ShowTransition(true, HandleTransitionToCreditsFinished, CreditsUIManager.TRANSITION_COLOR);
    }

    private void ShowInbentoPopup()
    {
        m_StateBinder.Unbind();

        // The current state is read before transitioning, so Back returns to wherever the popup
        // was opened from. For example, opened from options, Back shows options; from any other
        // state it shows level select.
        if (FSM.CurrentStateId == (int)EGameStateID.MenuOptions)
        {
            m_StateBinder.Bind(m_InbentoState.OnBackRequested, ShowOptions);
        }
        else
        {
            m_StateBinder.Bind(m_InbentoState.OnBackRequested, ShowLevelSelect);
        }

        FSM.TransitionTo(m_InbentoState);
    }

    // -------------------------------------------------- HANDLERS
    private void HandleAchievementMenuRequested()
    {
        GolfManager.Instance.Achievements.ShowUI();
    }

    private void HandleQuitPopupRequested()
    {
        m_StateBinder.Unbind();
        m_StateBinder.Bind(m_QuitConfirmState.OnYesRequested, HandleQuitGameRequested);

        // Same rule as the info popup: No returns to options if the prompt was opened from
        // options, otherwise to level select.
        if (FSM.CurrentStateId == (int)EGameStateID.MenuOptions)
        {
            m_StateBinder.Bind(m_QuitConfirmState.OnNoRequested, ShowOptions);
        }
        else
        {
            m_StateBinder.Bind(m_QuitConfirmState.OnNoRequested, ShowLevelSelect);
        }

        FSM.TransitionTo(m_QuitConfirmState);
    }

    private void HandleQuitGameRequested()
    {
        OnQuitRequested.Invoke();
    }


    // -------------------------------------------------- TRANSITION TO GAME
    public void HandleTransitionFromGame(LevelData data)
    {
        TargetLevel = data;

        // Level select is bound first, then ShowTransition clears those bindings and plays the
        // reverse transition from the given level.
        ShowLevelSelect();
        ShowTransition(false, HandleTransitionFromGameFinished);
    }

    private void HandleTransitionFromGameFinished()
    {
        ShowLevelSelect();
        // After the reverse transition both menu states get the hide-panel flag set to true, which
        // ShowTransition resets to false on the next transition.
        m_LevelSelectState.SetShouldHidePanel(true);
        m_OptionsState.SetShouldHidePanel(true);
    }

    private void HandleLevelRequested(LevelData data)
    {       
        TargetLevel = data;
        ShowTransition(true, HandleTransitionToGameFinished);
    }

    /// <summary>
    /// The base overload runs first, so the panel color set here replaces the one HandleEnter
    /// chose.
    /// </summary>
    private void ShowTransition(bool isShowing, System.Action callback, Color col)
    {
        ShowTransition(isShowing, callback);
        m_GameTransitionState.SetPanelColor(col);
    }

    private void ShowTransition(bool isShowing, System.Action callback)
    {
        m_StateBinder.Unbind();
        m_StateBinder.Bind(m_GameTransitionState.OnFinished, callback);
        // Both hide-panel flags are reset to false on every transition, and the return handlers
        // set them to true again afterwards.
        m_LevelSelectState.SetShouldHidePanel(false);
        m_OptionsState.SetShouldHidePanel(false);
        m_GameTransitionState.SetShow(isShowing);
        FSM.TransitionTo(m_GameTransitionState);
    }

    private void HandleTransitionToGameFinished()
    {
        // Both binders are cleared and the machine is reset before the scene changes, so nothing
        // in the menu reacts while the game scene loads.
        m_Binder.Unbind();
        m_StateBinder.Unbind();
        FSM.Reset();

        SceneManager.sceneLoaded += HandleGameSceneLoaded;
        SceneManager.LoadSceneAsync("game");
    }

    private void HandleGameSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Only the game scene counts; other scene loads leave the handler subscribed until the
        // game scene arrives.
        if (scene.name == "game")
        {
            SceneManager.sceneLoaded -= HandleGameSceneLoaded;

            // isFromMain is true here, which the load state passes on to the camera intro.
            GolfManager.Instance.Game.Flow.LoadLevel(TargetLevel, false, true);
        }        
    }

    // -------------------------------------------------- TRANSITION TO CREDITS
    private void HandleTransitionToCreditsFinished()
    {
        m_Binder.Unbind();
        m_StateBinder.Unbind();
        FSM.Reset();
        SceneManager.LoadSceneAsync("credits");
    }

    // -------------------------------------------------- TRANSITION FROM CREDITS
    public void HandleTransitionFromCredits()
    {
        // Mirrors HandleTransitionFromGame, but uses the credits color and has no target level.
        ShowLevelSelect();
        ShowTransition(false, HandleTransitionFromCreditsFinished, CreditsUIManager.TRANSITION_COLOR);
    }

    private void HandleTransitionFromCreditsFinished()
    {
        ShowLevelSelect();
        m_LevelSelectState.SetShouldHidePanel(true);
        m_OptionsState.SetShouldHidePanel(true);
    }
}

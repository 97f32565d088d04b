/*
 * Runs a level's lifecycle on its own state machine, going from load to gameplay to unload, and
 * hands off to the menu or credits scenes. LoadLevel primes LoadState and moves into it. When
 * loading finishes, the gameplay request events are bound and the machine moves into
 * GameplayState. Those requests either reload, load another level (unloading the current one
 * first), or leave the scene. Each one-shot handler unbinds itself when it fires, so repeated
 * loads never leave stacked bindings. The current LevelData is kept between calls so restarts can
 * reuse it.
 */
using LSTools;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameFlow : AFSMModule
{
	// -------------------------------------------------- FIELDS
	private LevelData m_LevelData;

	// -------------------------------------------------- EVENTS
	public AEvent OnLoadFinished = new AEvent();
	public AEvent OnUnloadFinished = new AEvent();

	// -------------------------------------------------- SUBSTATES
	private LoadState m_LoadState;
	private GameplayState m_GameplayState;
	private UnloadState m_UnloadState;

	// -------------------------------------------------- INITIALIZATION/UNINITIALIZATION
	protected override void HandleInitialization()
	{
		// The three states are created and registered here, so LoadLevel and UnloadLevel depend on
		// this having run first.
		base.HandleInitialization();

		m_LoadState = new LoadState();
		FSM.AddState(m_LoadState);

		m_GameplayState = new GameplayState();
		FSM.AddState(m_GameplayState);

		m_UnloadState = new UnloadState();
		FSM.AddState(m_UnloadState);
	}

	// -------------------------------------------------- LEVEL FLOW
	public void SetLevelData(LevelData data)
	{
		m_LevelData = data;
	}

	// -------------------------------------------------- LEVEL LOADING
	public void ReloadLevel()
	{
		// Passing the stored data with isRestarting true reloads the same level; LoadLevel keeps
		// m_LevelData when given null, so this also works through that path.
		LoadLevel(m_LevelData, true, false);
	}

	public void LoadLevel(LevelData data, bool isRestarting, bool isFromMain)
	{
		// Leaving gameplay goes through UnloadLevel first, so the gameplay handlers are removed
		// before the load state takes over.
		if (FSM.GetCurrentState() == m_GameplayState)
		{
			UnloadLevel(isRestarting);
		}

		// A null argument keeps the previously stored level, which lets callers re-enter the load
		// without naming a level.
		if (data != null)
		{
			SetLevelData(data);
		}

		m_LoadState.SetLevelData(m_LevelData, isRestarting, isFromMain);
		// Bound fresh on every load and removed in HandleLoadFinished, so the load handler fires
		// once per load.
		m_Binder.Bind(m_LoadState.OnLoadFinished, HandleLoadFinished);
		FSM.TransitionTo(m_LoadState);
	}

	private void HandleLoadFinished()
	{
		// Unbinding first keeps this handler single-shot even though LoadLevel binds it again on
		// every load.
		m_Binder.Unbind(m_LoadState.OnLoadFinished, HandleLoadFinished);

		m_Binder.Bind(m_GameplayState.OnRestartRequested, ReloadLevel);
		m_Binder.Bind(m_GameplayState.OnNextLevelRequested, HandleNextLevelRequested);
		m_Binder.Bind<LevelData>(m_GameplayState.OnLevelRequested, HandleLevelRequested);
		m_Binder.Bind(m_GameplayState.OnNextWorldRequested, HandleNextWorldRequested);
		m_Binder.Bind(m_GameplayState.OnLevelSelectRequested, HandleLevelSelectRequested);
		m_Binder.Bind(m_GameplayState.OnCreditsRequested, HandleCreditsRequested);

		// OnLoadFinished is raised only after the machine is in gameplay, so listeners see the
		// level as active.
		FSM.TransitionTo(m_GameplayState);

		OnLoadFinished.Invoke();
	}

	// -------------------------------------------------- LEVEL UNLOADING
	public void UnloadLevel(bool isReloading)
	{
		m_UnloadState.SetReloading(isReloading);

		// Removes the restart, next-level, level, next-world and level-select handlers bound in
		// HandleLoadFinished, before the unload state is entered.
		m_Binder.Unbind(m_GameplayState.OnRestartRequested, ReloadLevel);
		m_Binder.Unbind(m_GameplayState.OnNextLevelRequested, HandleNextLevelRequested);
		m_Binder.Unbind<LevelData>(m_GameplayState.OnLevelRequested, HandleLevelRequested);
		m_Binder.Unbind(m_GameplayState.OnNextWorldRequested, HandleNextWorldRequested);
		m_Binder.Unbind(m_GameplayState.OnLevelSelectRequested, HandleLevelSelectRequested);

		m_Binder.Bind(m_UnloadState.OnUnloadFinished, HandleUnloadFinished);

		FSM.TransitionTo(m_UnloadState);
	}

	private void HandleUnloadFinished()
	{
		m_Binder.Unbind(m_UnloadState.OnUnloadFinished, HandleUnloadFinished);
		// The machine is reset before OnUnloadFinished is raised, so listeners see no active
		// state.
		FSM.Reset();

		OnUnloadFinished.Invoke();
	}

	// -------------------------------------------------- MENU REQUESTS
	private void HandleNextLevelRequested()
	{
		LoadLevel(GolfManager.Instance.Game.LevelMgr.GetNextLevel(), false, false);
	}

	private void HandleLevelRequested(LevelData data)
	{
		LoadLevel(data, false, false);
	}

	private void HandleNextWorldRequested()
	{
		LevelManager lvlMgr = GolfManager.Instance.Game.LevelMgr;

		if (lvlMgr != null)
		{
			// Each link in the chain is checked, and any missing manager, level, data or world
			// makes the request do nothing. A next world with zero levels is ignored the same way;
			// otherwise its first level (index 0) is loaded.
			Level currentLevel = GolfManager.Instance.Game.LevelMgr.CurrentLevel;

			if (currentLevel != null && currentLevel.Data != null)
			{
				WorldData currentWorld = currentLevel.Data.ParentWorld;

				if (currentWorld != null)
				{
					WorldData nextWorld = lvlMgr.GetNextWorld(currentWorld);

					if (nextWorld != null && nextWorld.Levels.Count > 0)
					{
						LoadLevel(nextWorld.Levels[0], false, false);
					}
				}
			}
		}
	}

	private void HandleLevelSelectRequested()
	{
		// Subscribing before the async load starts ensures the callback sees this scene load; the
		// handler removes itself on its first call.
		SceneManager.sceneLoaded += HandleMenuSceneLoaded;
		SceneManager.LoadSceneAsync("menu");
	}

	private void HandleMenuSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		SceneManager.sceneLoaded -= HandleMenuSceneLoaded;

		// The last level's data is handed to the menu flow so it can start its return transition
		// from that level.
		GolfManager.Instance.Menu.Flow.HandleTransitionFromGame(m_LevelData);
	}

	private void HandleCreditsRequested()
	{
		// This module is uninitialized before the credits scene loads.
		Uninitialize();

		SceneManager.LoadSceneAsync("credits");
	}
}

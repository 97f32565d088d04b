/*
 * Runs the credits scene. Awake registers it with GolfManager; initialization registers its audio,
 * binds two UI events and adds the UI as a module. Either UI event starts an asynchronous scene
 * load, and a sceneLoaded handler removes itself before handing off to the game flow or the menu
 * flow.
 */
using UnityEngine;
using LSTools;
using UnityEngine.SceneManagement;

/// <summary> Class that manages the credits scene. </summary>
public class CreditsManager : ASceneManager
{
	#region OutputEvents
	public readonly AEvent OnBackRequested = new AEvent();
	#endregion
	#region Fields
	[SerializeField]
	private CreditsUIManager m_UI = null;

	[SerializeField]
	private AudioManager m_Audio = null;
	#endregion

	#region UIProperties
	public CreditsUIManager UI
	{
		get { return m_UI; }
	}

	#endregion

	#region AudioProperties
	public AudioManager Audio { get { return m_Audio; } }

	#endregion

	#region References
	private readonly AEventBinder m_Binder = new AEventBinder();
	#endregion

	/// <summary>
	/// Holds the requested level between the request and the scene-loaded callback.
	/// </summary>
	[System.NonSerialized]
	private LevelData m_TargetLevel;

	#region UnityMsgs
	private void Awake()
	{
		GolfManager.Instance.RegisterCredits(this);
	}

	/// <summary>
	/// Unbinding stops UI events from reaching this object after it is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		Uninitialize();
		m_Binder.Unbind();
	}
	#endregion

	#region ExtensionOverrides
	protected override void HandleInitialization()
	{
		GolfManager.Instance.RegisterAudio(m_Audio);

		if(m_UI != null)
		{
			m_Binder.Bind<LevelData>(m_UI.OnCreditsLevelTransitionFinished, HandleLevelRequested);
			m_Binder.Bind(m_UI.OnBackRequested, HandleBackRequested);

			AddModule(m_UI);
		}
	}

	protected override void HandleUninitialization()
	{
	}
	#endregion
	#region Functions

	/// <summary> Handles entering a game level from the credits screen. </summary>
	/// <param name="level"> Level to load. </param>
	private void HandleLevelRequested(LevelData level)
	{
		if (level != null)
		{
			m_TargetLevel = level;
			// Subscribed before the load starts so the callback catches it; the handler removes
			// itself only when a scene named "game" loads.
			SceneManager.sceneLoaded += HandleGameSceneLoaded;
			SceneManager.LoadSceneAsync("game");
		}
	}

	private void HandleGameSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if(scene.name == "game")
		{
			SceneManager.sceneLoaded -= HandleGameSceneLoaded;
			// Runs after the game scene has loaded, so the game flow is reached then rather than
			// when the level was requested.
			GolfManager.Instance.Game.Flow.LoadLevel(m_TargetLevel, false, true);
		}
	}

	private void HandleBackRequested()
	{
		SceneManager.sceneLoaded += HandleMenuSceneLoaded;
		SceneManager.LoadSceneAsync("menu");
	}

	private void HandleMenuSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		// Unlike the game handler, this removes itself on the first scene load of any name.
		SceneManager.sceneLoaded -= HandleMenuSceneLoaded;

		GolfManager.Instance.Menu.Flow.HandleTransitionFromCredits();
	}
	#endregion
}

/*
 * Ties the game scene to the persistent GolfManager. Awake registers the scene, which runs
 * HandleInitialization, and OnDestroy uninitializes it. The read-only properties let states and
 * panels reach the level manager, camera, UI, flow and console view.
 */
using LSTools;
using ProceduralLevel.PowerConsole;
using UnityEngine;

/// <summary>
/// Manages the game scene: registers its audio and initializes UI, camera, level manager and flow,
/// in that order.
/// </summary>
public class GameManager : ASceneManager
{
	// -------------------------------------------------- FIELDS
	[SerializeField]
	private LevelManager m_LevelMgr = null;

	[SerializeField]
	private CameraController m_Camera = null;

	[SerializeField]
	private GameUIManager m_UI = null;

	[SerializeField]
	private GameFlow m_Flow = null;

	[SerializeField]
	private AudioManager m_Audio = null;

	[SerializeField]
	private ConsoleView m_ConsoleView = null;

	[SerializeField]
	private CameraBackgroundManager m_Background = null;

	// -------------------------------------------------- PROPERTIES
	public LevelManager LevelMgr { get { return m_LevelMgr; } }
	public CameraController Camera { get { return m_Camera; } }
	public GameUIManager UI { get { return m_UI; } }
	public GameFlow Flow { get { return m_Flow; } }
	public ConsoleView ConsoleView { get { return m_ConsoleView; } }

	// -------------------------------------------------- UNITY MESSAGES
	private void Awake()
	{
		// GolfManager.Instance must already exist here, since it is dereferenced without a check.
		GolfManager.Instance.RegisterGame(this);
	}

	private void OnDestroy()
	{
		Uninitialize();
	}

	// -------------------------------------------------- INITIALIZATION
	protected override void HandleInitialization()
	{
		// Audio is registered first, so SFX played while the modules set up can already reach it.
		GolfManager.Instance.RegisterAudio(m_Audio);

		AddModule(m_UI);
		AddModule(m_Camera);
		AddModule(m_LevelMgr);
		AddModule(m_Flow);

		// The background is optional and is handed the camera.
		if (m_Background != null)
		{
			m_Background.Initialize(m_Camera);
		}
	}
}

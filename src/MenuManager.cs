using LSTools;
using UnityEngine;

/// <summary>
/// Manages the menu scene: registers its audio, initializes UI then flow, starts the menu music
/// and quits the application when the flow asks to.
/// </summary>
public class MenuManager : ASceneManager
{
	// -------------------------------------------------- FIELDS
	[SerializeField]
	private MenuFlow m_Flow = null;

	[SerializeField]
	private MenuUIManager m_UI = null;

	[SerializeField]
	private AudioManager m_Audio = null;

	[SerializeField]
	private AudioClip m_MenuMusic = null;

	private readonly AEventBinder m_Binder = new AEventBinder();

	// -------------------------------------------------- PROPERTIES
	public MenuFlow Flow { get { return m_Flow; } }
	public MenuUIManager UI { get { return m_UI; } }

	// -------------------------------------------------- UNITY MESSAGES
	private void Awake()
	{
		GolfManager.Instance.RegisterMenu(this);
	}

	private void OnDestroy()
	{
		Uninitialize();
	}

	// -------------------------------------------------- INITIALIZATION
	protected override void HandleInitialization()
	{
		GolfManager.Instance.RegisterAudio(m_Audio);

		AddModule(m_UI);
		AddModule(m_Flow);

		if (m_Audio != null && m_Audio.MusicPlayer != null)
		{
			m_Audio.MusicPlayer.PlayClip(m_MenuMusic);
		}

		m_Binder.Bind(m_Flow.OnQuitRequested, Application.Quit);
	}

	protected override void HandleUninitialization()
	{
		m_Binder.Unbind();
	}
}

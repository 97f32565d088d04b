/*
 * Loads the level set through SetLevelData when the state is entered. It loads the level, sets up
 * the camera intro, requests the tutorial window, starts the world's music, records the last
 * played level and sends a level-start analytics event. It then raises OnLoadFinished in the same
 * call. SetLevelData must be called before the transition.
 */
using UnityEngine.Analytics;
using LSTools;
using UnityEngine;

public class LoadState : AGameState
{
	// -------------------------------------------------- FIELDS
	private bool m_IsRestarting;
	private bool m_IsFromMain;
	private LevelData m_LevelData;

	// -------------------------------------------------- EVENTS
	public AEvent OnLoadFinished = new AEvent();

	// -------------------------------------------------- INITIALIZATION
	public LoadState() : base(EGameStateID.Load)
	{

	}

	protected override void HandleEnter(AState prevState)
	{
		GolfManager manager = GolfManager.Instance;

		GameManager gameMgr = manager.Game;

		// A missing game manager or level manager skips all setup, but OnLoadFinished is still
		// raised at the end.
		if (gameMgr != null)
		{
			LevelManager lvlMgr = gameMgr.LevelMgr;

			if (lvlMgr != null)
			{
				// isRestarting is forwarded to both the level load and the camera intro;
				// isFromMain goes only to the camera.
				lvlMgr.LoadLevel(m_LevelData, m_IsRestarting);

				if (gameMgr.Camera != null)
				{
					gameMgr.Camera.SetCameraIntro(m_LevelData, m_IsFromMain, m_IsRestarting);
				}

				gameMgr.UI.TutorialPanel.RequestWindowSpawn(m_LevelData.TutorialWindow);

				// Start level music
				if (m_LevelData.ParentWorld != null)
				{
					AudioManager audioMgr = manager.Audio;

					if (audioMgr != null && audioMgr.MusicPlayer != null)
					{
						audioMgr.MusicPlayer.PlayClip(m_LevelData.ParentWorld.BGMusic);
					}
				}

				// Track level started
				manager.Save.LastPlayedLevel = m_LevelData.GetDisplayName();
				AnalyticsEvent.LevelStart(m_LevelData.name, null);
			}
		}

		// Raised at the end of HandleEnter, so the owner's load-finished handler runs before this
		// enter call returns.
		OnLoadFinished.Invoke();
	}

	protected override void HandleLeave(AState nextState)
	{

	}

	// -------------------------------------------------- GETTERS/SETTERS
	public void SetLevelData(LevelData data, bool isRestarting, bool isFromMain)
	{
		// Only stores values; they take effect on the next HandleEnter.
		m_LevelData = data;
		m_IsRestarting = isRestarting;
		m_IsFromMain = isFromMain;
	}
}

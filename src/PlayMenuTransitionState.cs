/*
 * Plays the exit from a level back to the menu. On entry it starts the camera outro, clears the
 * cards, hides the top panel, despawns the tutorial window and fades out the music. Each update
 * adds the frame time to a timer and raises OnFinished once the timer reaches CAMERA_DURATION.
 */
using UnityEngine;
using LSTools;

public class PlayMenuTransitionState : AGameState
{
	#region Fields
    private bool m_StartedCameraOutro;
    private bool m_FinishedTimer;
    private float m_Timer;
    /// <summary>
    /// Seconds to wait after entry before OnFinished is raised.
    /// </summary>
    private const float CAMERA_DURATION = 1.2f;
	#endregion

	#region Events
	public readonly AEvent OnFinished = new AEvent();
	#endregion
	
	#region Initialization/Termination
	public PlayMenuTransitionState() : base(EGameStateID.PlayMenuTransitionState)
	{
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{
		GameManager gameManager = GolfManager.Instance.Game;
		if (gameManager != null)
		{
			if (gameManager.Camera != null)
			{
				gameManager.Camera.SetCameraOutro();
			}

			gameManager.LevelMgr.ClearCards(false);

			gameManager.UI.TopPanel.Hide(false, true);
			gameManager.UI.TutorialPanel.DespawnCurrentWindow();

		}

		m_FinishedTimer = false;
        m_StartedCameraOutro = false;
        m_Timer = 0.0f;

		//fade out music
		AudioManager audioMgr = GolfManager.Instance.Audio;
		if (audioMgr != null)
		{
			audioMgr.FadeOutMusic();
		}
    }
	
	protected override void HandleUpdate()
	{
		base.HandleUpdate();

		// The check runs before the timer advances, so with 0.5 s frames it reads 0, 0.5, 1.0, 1.5
		// and fires on the fourth update. m_FinishedTimer stops a second firing.
		if (!m_FinishedTimer && m_Timer >= CAMERA_DURATION)
		{
			m_FinishedTimer = true;
			OnFinished.Invoke();
		}

		m_Timer += Time.deltaTime;
	}
	#endregion
}

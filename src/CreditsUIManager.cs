/*
 * Runs the credits screen. Initialization shows the credits panel and plays the transition circle
 * shrinking away, and Update then feeds scroll input to the panel and listens for back. A back
 * request or a level picked on the credits panel grows the circle again. When that growing
 * transition finishes, OnBackRequested or OnCreditsLevelTransitionFinished is raised, and
 * m_TargetLevel decides which.
 */
using LSTools;
using Rewired;
using SolneVel;
using UnityEngine;

public class CreditsUIManager : AModule
{
	public static readonly Color TRANSITION_COLOR = new Color(38f / 255f, 43f / 255f, 68f / 255f);

	public readonly AEvent<LevelData> OnCreditsLevelTransitionFinished = new AEvent<LevelData>();
	public readonly AEvent OnBackRequested = new AEvent();

	[SerializeField]
	private UIMenuCreditsPanel m_CreditsPanel = null;
	[SerializeField]
	private UITransitionPanel m_TransitionPanel = null;
	[SerializeField]
	private UIButton m_BackButton = null;

	private readonly AEventBinder m_Binder = new AEventBinder();
	/// <summary>
	/// True while the covering transition runs. It blocks input and marks a finished transition as
	/// the exit.
	/// </summary>
	private bool m_IsLeaving;
	private LevelData m_TargetLevel;

	private const string SCROLL_AXIS = "LStickY";

	protected override void HandleInitialization()
	{
		m_CreditsPanel.Initialize();
		m_CreditsPanel.Show();
		m_TransitionPanel.Initialize();

		m_Binder.Bind<LevelData>(m_CreditsPanel.OnLevelRequested, HandleLevelRequested);
		m_Binder.Bind(m_TransitionPanel.OnFinished, HandleTransitionFinished);
		if (m_BackButton != null)
		{
			m_Binder.Bind<UIButton>(m_BackButton.OnClick, button => RequestBack());
		}

		// This reveal passes isShowing false, so m_IsLeaving stays false and its OnFinished is
		// ignored.
		StartTransition(TRANSITION_COLOR, false);
	}

	protected override void HandleUninitialization()
	{
		m_Binder.Unbind();
		m_CreditsPanel.Uninitialize();
		m_TransitionPanel.Uninitialize();
	}

	private void Update()
	{
		// Once leaving, further back presses are ignored, so the running transition is not
		// restarted.
		if (!IsInitialized || m_IsLeaving)
		{
			return;
		}

		Player player = InputManager.GetRewiredPlayer();
		if (Input.GetKeyDown(KeyCode.Escape) || (player != null && player.GetButtonDown(InputManager.ACT_B)))
		{
			RequestBack();
			return;
		}

		// Wheel up gives a negative factor: a mouseScrollDelta.y of 3 clamps to -1. The stick axis
		// is added after the clamp, so wheel -1 plus stick 0.5 gives -0.5. With no input the
		// factor is 0.
		float factor = Mathf.Clamp(-Input.mouseScrollDelta.y, -1f, 1f);
		if (player != null)
		{
			factor += player.GetAxis(SCROLL_AXIS);
		}
		m_CreditsPanel.UpdateScrollSpeed(factor);
	}

	private void RequestBack()
	{
		GolfManager.PlaySFX(ESFXType.ButtonClick);
		// A null target makes the finished transition raise OnBackRequested.
		m_TargetLevel = null;
		StartTransition(TRANSITION_COLOR, true);
	}

	private void HandleLevelRequested(LevelData level)
	{
		WorldPaletteData palette = level.GetPalette();
		m_TargetLevel = level;
		// The circle takes the level palette's background colour, or TRANSITION_COLOR when the
		// level has no palette.
		StartTransition(palette != null ? palette.BackgroundColor : TRANSITION_COLOR, true);
	}

	private void StartTransition(Color col, bool isShowing)
	{
		m_IsLeaving = isShowing;
		m_TransitionPanel.Show();
		m_TransitionPanel.StartTransition(Vector3.zero, col, isShowing);
	}

	private void HandleTransitionFinished()
	{
		if (!m_IsLeaving)
		{
			return;
		}

		if (m_TargetLevel != null)
		{
			OnCreditsLevelTransitionFinished.Invoke(m_TargetLevel);
		}
		else
		{
			OnBackRequested.Invoke();
		}
	}
}

/*
 * Plays the menu's screen transition and reports when it ends. The panel starts from the target
 * level's button when it is showing, and from the origin otherwise. Its color is the level's
 * palette background, or a fixed fallback when there is no level or palette. Showing also fades
 * out the menu music. SetShow must be called before entering.
 */
using LSTools;
using UnityEngine;

public class MenuGameTransitionState : AGameState
{
	// -------------------------------------------------- FIELDS
	private UITransitionPanel m_Panel;
	public readonly AEvent OnFinished = new AEvent();
	private bool m_IsShowing = true;

	// -------------------------------------------------- INITIALIZATION
	public MenuGameTransitionState() : base(EGameStateID.MenuGameTransition)
	{

	}

	protected override void HandleEnter(AState prevState)
	{
		// Resolve references
		MenuManager menuMgr = GolfManager.Instance.Menu;
		LevelData target = menuMgr.Flow.TargetLevel;
		UILevelSelectPanel lvlPanel = menuMgr.UI.LevelSelectPanel;

		// Get position
		Vector3 pos = Vector3.zero;

		// A reverse transition (m_IsShowing false) always starts from Vector3.zero, even when the
		// button exists.
		UILevelButton lvl = lvlPanel.GetLevelButton(target);

		if (lvl != null && m_IsShowing)
		{
			pos = lvl.Transform.position;
		}	

		// Get color
		Color col = FALLBACK_COLOR;

		// Try to get palette color
		if (target != null)
		{
			WorldPaletteData pal = target.GetPalette();

			if (pal != null)
			{
				col = pal.BackgroundColor;
			}
		}		

		if(m_IsShowing)
		{
			// Fade out level select music
			AudioManager audioMgr = GolfManager.Instance.Audio;

			if (audioMgr != null)
			{
				audioMgr.FadeOutMusic();
			}
		}

		// Start transition panel
		m_Panel = menuMgr.UI.TransitionPanel;
		// The panel's finish is relayed through OnFinished, which MenuFlow binds to its callback
		// before entering this state.
		m_Binder.Bind(m_Panel.OnFinished, HandleTransitionFinished);
		m_Panel.Show();
		m_Panel.StartTransition(pos, col, m_IsShowing);
	}

	public void SetShow(bool set)
	{
		m_IsShowing = set;
	}

	public void SetPanelColor(Color col)
	{
		// Reads m_Panel as set by the last HandleEnter, so this only reaches a panel once the
		// state has been entered.
		m_Panel.SetColor(col);
	}

	private void HandleTransitionFinished()
	{
		OnFinished.Invoke();
	}

	/// <summary>
	/// The color used when there is no target level or it has no palette.
	/// </summary>
	private static readonly Color FALLBACK_COLOR = new Color(219f / 255f, 250f / 255f, 237f / 255f);
}

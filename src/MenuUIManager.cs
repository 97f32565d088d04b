/*
 * Sets up the main menu's panels. At initialization it picks the horizontal or vertical main panel
 * from the screen shape, hides the other, then initializes every assigned panel; uninitialization
 * walks the same list.
 */
using LSTools;
using SolneVel;
using UnityEngine;

public class MenuUIManager : AModule
{
	[SerializeField]
	private AUIMainMenuPanel m_HorizontalPanel = null;
	[SerializeField]
	private AUIMainMenuPanel m_VerticalPanel = null;
	[SerializeField]
	private UIMenuOptionsPanel m_OptionsPanel = null;
	[SerializeField]
	private UILevelSelectPanel m_LevelSelectPanel = null;
	[SerializeField]
	private UIInbentoPanel m_InbentoPanel = null;
	[SerializeField]
	private UIYesNoPanel m_ClearSavePanel = null;
	[SerializeField]
	private UIYesNoPanel m_QuitConfirmPanel = null;
	[SerializeField]
	private UITransitionPanel m_TransitionPanel = null;

	public AUIMainMenuPanel CurrentPanel { get; private set; }
	public UIMenuOptionsPanel OptionsPanel => m_OptionsPanel;
	public UILevelSelectPanel LevelSelectPanel => m_LevelSelectPanel;
	public UIInbentoPanel InbentoPanel => m_InbentoPanel;
	public UIYesNoPanel ClearSavePanel => m_ClearSavePanel;
	public UIYesNoPanel QuitConfirmPanel => m_QuitConfirmPanel;
	public UITransitionPanel TransitionPanel => m_TransitionPanel;

	/// <summary>
	/// A new array on each access. It includes CurrentPanel, so it holds whichever orientation was
	/// chosen.
	/// </summary>
	private AUIPanel[] Panels => new AUIPanel[] { CurrentPanel, m_LevelSelectPanel, m_OptionsPanel, m_InbentoPanel, m_ClearSavePanel, m_QuitConfirmPanel, m_TransitionPanel };

	protected override void HandleInitialization()
	{
		// Orientation is read once; a later rotation does not swap CurrentPanel.
		bool horizontal = GolfManager.Instance.IsHorizontal;
		CurrentPanel = horizontal ? m_HorizontalPanel : m_VerticalPanel;
		AUIMainMenuPanel otherPanel = horizontal ? m_VerticalPanel : m_HorizontalPanel;
		if (otherPanel != null)
		{
			// The unused orientation panel is only hidden, never initialized or uninitialized.
			otherPanel.Hide(false, true);
		}

		foreach (AUIPanel panel in Panels)
		{
			// Null entries are skipped, so any panel field may be left unassigned.
			if (panel != null)
			{
				panel.Initialize();
			}
		}
	}

	protected override void HandleUninitialization()
	{
		foreach (AUIPanel panel in Panels)
		{
			if (panel != null)
			{
				panel.Uninitialize();
			}
		}
	}
}

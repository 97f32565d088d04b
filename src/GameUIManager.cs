/*
 * Initializes and uninitializes the game scene's five panels as one module and exposes each panel
 * to game states. Panels builds a new array on each access, in the order top, hand, victory,
 * tutorial, touch. Unlike MenuUIManager it has no null check, so every panel field must be
 * assigned.
 */
using LSTools;
using SolneVel;
using UnityEngine;

public class GameUIManager : AModule
{
	[SerializeField]
	private UITopPanel m_TopPanel = null;
	[SerializeField]
	private UIHandPanel m_HandPanel = null;
	[SerializeField]
	private UIVictoryPanel m_VictoryPanel = null;
	[SerializeField]
	private UITutorialPanel m_TutorialPanel = null;
	[SerializeField]
	private UIGameTouchPanel m_TouchPanel = null;

	public UITopPanel TopPanel => m_TopPanel;
	public UIHandPanel HandPanel => m_HandPanel;
	public UIVictoryPanel VictoryPanel => m_VictoryPanel;
	public UITutorialPanel TutorialPanel => m_TutorialPanel;
	public UIGameTouchPanel TouchPanel => m_TouchPanel;

	private AUIPanel[] Panels => new AUIPanel[] { m_TopPanel, m_HandPanel, m_VictoryPanel, m_TutorialPanel, m_TouchPanel };

	protected override void HandleInitialization()
	{
		foreach (AUIPanel panel in Panels)
		{
			panel.Initialize();
		}
	}

	protected override void HandleUninitialization()
	{
		foreach (AUIPanel panel in Panels)
		{
			panel.Uninitialize();
		}
	}
}

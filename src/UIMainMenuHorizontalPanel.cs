/*
 * Main menu panel that adds an achievements button after the base buttons, plus a quit button
 * except on tablets. It re-raises the clicks of both buttons as its own events.
 */
using SolneVel;
using UnityEngine;

public class UIMainMenuHorizontalPanel : AUIMainMenuPanel
{
	public readonly AEvent	OnAchievementMenuRequested = new AEvent();
	public readonly AEvent	OnQuitRequested = new AEvent();

	[SerializeField]
	private UIMainMenuSideButtonData m_AchievementMenuData = null;

	[SerializeField]
	private UIMainMenuSideButtonData m_QuitData = null;

	private UIMainMenuButton m_AchievementButton = null;

	protected override void InitializeButtons()
	{
		base.InitializeButtons();
		m_AchievementButton = InstantiateButton(m_AchievementMenuData, HandleAchievementMenuClicked);

		// Tablets get no quit button, so OnQuitRequested is never raised there.
		if (!PlatformCheck.IsTablet)
		{
			InstantiateButton(m_QuitData, HandleQuitClicked);
		}
	}

	private void HandleAchievementMenuClicked()
	{
		OnAchievementMenuRequested.Invoke();
	}

	private void HandleQuitClicked()
	{
		OnQuitRequested.Invoke();
	}
}

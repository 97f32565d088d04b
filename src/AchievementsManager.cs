/*
 * Opens the platform's achievements screen through Unity's Social API.
 */
using UnityEngine;

public class AchievementsManager
{
	public void ShowUI()
	{
		Social.ShowAchievementsUI();
	}
}

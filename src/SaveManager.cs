using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs: the last played level's display name and one flag per completed
/// level asset.
/// </summary>
public class SaveManager
{
	private const string LAST_PLAYED_LEVEL_KEY = "LastPlayedLevel";
	private const string COMPLETED_KEY_PREFIX = "Completed_";

	public string LastPlayedLevel
	{
		get { return PlayerPrefs.GetString(LAST_PLAYED_LEVEL_KEY, string.Empty); }
		set
		{
			PlayerPrefs.SetString(LAST_PLAYED_LEVEL_KEY, value);
			PlayerPrefs.Save();
		}
	}

	public bool IsLevelCompleted(LevelData level)
	{
		return level != null && PlayerPrefs.GetInt(COMPLETED_KEY_PREFIX + level.name, 0) == 1;
	}

	public void SetLevelCompleted(LevelData level)
	{
		PlayerPrefs.SetInt(COMPLETED_KEY_PREFIX + level.name, 1);
		PlayerPrefs.Save();
	}

	public void ClearSaveData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}

/*
 * Holds one world's base and bonus level lists along with its name, index, music and palette.
 * Levels joins base then bonus on first use and caches the result. OnValidate drops the cache when
 * the asset is edited so it is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewWorld", menuName = "GolfPeaks/New World", order = 1)]
public class WorldData : ScriptableObject
{
	public List<LevelData> BaseLevels = new List<LevelData>();
	public List<LevelData> BonusLevels = new List<LevelData>();

	public string Name;
	public int Index;
	public AudioClip BGMusic;
	public WorldPaletteData Palette;

	public bool IsBonusWorld;

	/// <summary>
	/// Not serialized, so the cache is never saved and is rebuilt on first access after loading.
	/// </summary>
	[System.NonSerialized] private List<LevelData> m_Levels;
	public List<LevelData> Levels 
	{ 
		get
		{
			if (m_Levels == null)
			{
				m_Levels = new List<LevelData>();
				// Base levels come first; with 3 base and 2 bonus levels, the bonus ones sit at
				// indices 3 and 4.
				m_Levels.AddRange(BaseLevels);
				m_Levels.AddRange(BonusLevels);
			}

			return m_Levels;
		}
	}

	private void OnValidate()
	{
		m_Levels = null;
	}

	public LevelData GetPreviousLevel(LevelData data)
	{
		if (!Levels.Contains(data))
		{
			return null;
		}

		int index = Levels.IndexOf(data);
		// The first level has no previous level and gives null.
		if (index <= 0)
		{
			return null;
		}

		return Levels[index - 1];
	}

	public bool AreBaseLevelsCompleted()
	{
		for (int i = 0; i < BaseLevels.Count; i++)
		{
			var level = BaseLevels[i];
			// Null entries count as completed, and an empty list returns true.
			if (level != null && !level.IsCompleted())
			{
				return false;
			}
		}
		return true;
	}

	public bool AreBonusLevelsCompleted()
	{
		for (int i = 0; i < BonusLevels.Count; i++)
		{
			var level = BonusLevels[i];
			if (level != null && !level.IsCompleted())
			{
				return false;
			}
		}

		return true;
	}

	public bool AreAllLevelsCompleted()
	{
		return AreBaseLevelsCompleted() && AreBonusLevelsCompleted();
	}
}

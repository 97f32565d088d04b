using System.Collections.Generic;
using UnityEngine;

/// <summary> Every level that can be loaded by name. </summary>
public class LevelList : ScriptableObject
{
	public List<LevelData> Levels = new List<LevelData>();

	public LevelData GetLevel(string name)
	{
		for (int i = 0; i < Levels.Count; i++)
		{
			LevelData level = Levels[i];
			if (level != null && level.name == name)
			{
				return level;
			}
		}

		return null;
	}
}

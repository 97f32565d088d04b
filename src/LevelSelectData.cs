/*
 * An ordered list of worlds that answers navigation queries by comparing level asset references:
 * which world holds a level, the neighbouring level within that world (all levels or base levels
 * only), the following world, and a lookup by display name. Level neighbours never cross into
 * another world, and the ends of a world give null.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelSelect", menuName = "GolfPeaks/Level Select")]
public class LevelSelectData : ScriptableObject
{
	public List<WorldData> Worlds = new List<WorldData>();

	/// <summary>
	/// Returns the first listed world whose Levels contains the level, skipping null entries, or
	/// null.
	/// </summary>
	public WorldData GetWorld(LevelData levelData)
	{
		for (int i = 0; i < Worlds.Count; i++)
		{
			var world = Worlds[i];
			if (world != null)
			{
				if (world.Levels.Contains(levelData))
				{
					return world;
				}
			}
		}

		return null;
	}

	public LevelData GetPrevLevel(LevelData levelData)
	{
		WorldData worldData = GetWorld(levelData);
        for (int i = 0; i < Worlds.Count; i++)
        {
            var world = Worlds[i];
            if (world != null)
            {
				// Only the level's own world is searched, so the first level of a world gets null
				// rather than a level from an earlier world.
				if (worldData == null || worldData == world)
				{
					for (int j = 0; j < world.Levels.Count; j++)
					{
						LevelData data = world.Levels[j];
						if (levelData == data && j > 0)
						{
							return world.Levels[j - 1];
						}
					}
				}
			}
        }

        return null;
	}

	public LevelData GetNextLevel(LevelData levelData)
	{
		WorldData worldData = GetWorld(levelData);
        for (int i = 0; i < Worlds.Count; i++)
        {
            var world = Worlds[i];
            if (world != null)
            {
                if (worldData == null || worldData == world)
                {
					for (int j = 0; j < world.Levels.Count; j++)
                    {
                        LevelData data = world.Levels[j];
                        if (levelData == data && j < world.Levels.Count - 1)
                        {
                            return world.Levels[j + 1];
                        }
                    }
                }
            }
        }

        return null;
	}

	public LevelData GetNextBaseLevel(LevelData levelData)
	{
		WorldData worldData = GetWorld(levelData);
        for (int i = 0; i < Worlds.Count; i++)
        {
            var world = Worlds[i];
            if (world != null)
            {
                if (worldData == null || worldData == world)
                {
					// Only BaseLevels is walked, so a bonus level gets null; for base levels [A,
					// B, C], B gives C and C gives null.
					for (int j = 0; j < world.BaseLevels.Count; j++)
                    {
                        LevelData data = world.BaseLevels[j];
                        if (levelData == data && j < world.BaseLevels.Count - 1)
                        {
                            return world.BaseLevels[j + 1];
                        }
                    }
                }
            }
        }

        return null;
	}

	public WorldData GetNextWorld(WorldData data)
	{
		// The loop stops before the last world, so the last world and an unlisted one both give
		// null.
		for (int i = 0; i < Worlds.Count - 1; i++)
		{
            if (data == Worlds[i])
			{
				return Worlds[i + 1];
			}
		}
		return null;
	}

	public LevelData GetLevelFromDisplayName(string displayName)
	{
		if (!string.IsNullOrEmpty(displayName))
		{
            for (int i = 0; i < Worlds.Count; i++)
            {
                var world = Worlds[i];
                if (world != null)
                {
                    for (int j = 0; j < world.Levels.Count; j++)
                    {
                        LevelData level = world.Levels[j];
						// The first match in world and level order wins if display names repeat.
						if (level != null && displayName == level.GetDisplayName())
						{
                            return level;
						}
                    }
                }
            }
		}

		return null;
	}
}

using UnityEngine;

/// <summary> One playable level: its layout, its cards and how it is shown. </summary>
public class LevelData : ScriptableObject
{
	public string Level;
	public string Cards;

	/// <summary> Localization key of the tutorial window; empty for none. </summary>
	public string TutorialWindow;

	public WorldData ParentWorld;

	public LevelCameraData HorizontalCameraData = new LevelCameraData();
	public LevelCameraData VerticalCameraData = new LevelCameraData();
	public LevelCameraData VerticalIPXCameraData = new LevelCameraData();

	public WorldPaletteData GetPalette()
	{
		return ParentWorld != null ? ParentWorld.Palette : null;
	}

	/// <summary> "World-Position", e.g. "1-3"; the asset name without a world. </summary>
	public string GetDisplayName()
	{
		if (ParentWorld == null)
		{
			return name;
		}

		return string.Format("{0}-{1}", ParentWorld.Index, ParentWorld.Levels.IndexOf(this) + 1);
	}

	public bool IsCompleted()
	{
		return GolfManager.Instance.Save.IsLevelCompleted(this);
	}
}

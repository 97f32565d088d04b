using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's assets read from data/: levels.json (worlds and levels) and credits.json, made into
/// the ScriptableObjects the scenes reference.
/// </summary>
public static class GameData
{
	public static LevelList Levels;
	public static LevelSelectData Select;
	public static LevelData CreditsLevel;
	public static CreditsData Credits;

	public static void Load(string dir)
	{
		JsonElement root = Read(dir, "levels.json");
		Levels = ScriptableObject.CreateInstance<LevelList>();
		foreach (JsonProperty entry in root.GetProperty("Levels").EnumerateObject())
		{
			JsonElement json = entry.Value;
			var level = ScriptableObject.CreateInstance<LevelData>();
			level.name = entry.Name;
			level.Level = string.Join("\n", json.GetProperty("Level").EnumerateArray().Select(row => row.GetString()));
			level.Cards = json.GetProperty("Cards").GetString();
			level.TutorialWindow = json.TryGetProperty("TutorialWindow", out JsonElement tutorial) ? tutorial.GetString() : string.Empty;
			float[][] cameras = json.GetProperty("Camera").Deserialize<float[][]>();
			level.HorizontalCameraData = Camera(cameras[0]);
			level.VerticalCameraData = Camera(cameras[1]);
			level.VerticalIPXCameraData = Camera(cameras[2]);
			Levels.Levels.Add(level);
		}

		Select = ScriptableObject.CreateInstance<LevelSelectData>();
		foreach (JsonElement json in root.GetProperty("Worlds").EnumerateArray())
		{
			var world = ScriptableObject.CreateInstance<WorldData>();
			world.name = world.Name = json.GetProperty("Name").GetString();
			world.Index = json.GetProperty("Index").GetInt32();
			world.BGMusic = new AudioClip(json.GetProperty("BGMusic").GetString());
			world.Palette = ScriptableObject.CreateInstance<WorldPaletteData>();
			int rgb = Convert.ToInt32(json.GetProperty("BackgroundColor").GetString().TrimStart('#'), 16);
			world.Palette.BackgroundColor = new Color((rgb >> 16) / 255f, (rgb >> 8 & 255) / 255f, (rgb & 255) / 255f);
			foreach (JsonElement name in json.GetProperty("BaseLevels").EnumerateArray())
				world.BaseLevels.Add(InWorld(name.GetString(), world));
			foreach (JsonElement name in json.GetProperty("BonusLevels").EnumerateArray())
				world.BonusLevels.Add(InWorld(name.GetString(), world));
			Select.Worlds.Add(world);
		}
		CreditsLevel = Levels.GetLevel(root.GetProperty("CreditsLevel").GetString());

		Credits = ScriptableObject.CreateInstance<CreditsData>();
		var options = new JsonSerializerOptions { IncludeFields = true };
		foreach (JsonProperty entry in Read(dir, "credits.json").EnumerateObject())
		{
			FieldInfo field = typeof(CreditsData).GetField(entry.Name);
			field.SetValue(Credits, entry.Value.Deserialize(field.FieldType, options));
		}
	}

	private static JsonElement Read(string dir, string file)
	{
		return JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, file))).RootElement;
	}

	/// <summary> [offset x, offset y, zoom, intro offset] </summary>
	private static LevelCameraData Camera(float[] values)
	{
		return new LevelCameraData { Offset = new Vector2(values[0], values[1]), Zoom = values[2], IntroOffset = values[3] };
	}

	private static LevelData InWorld(string name, WorldData world)
	{
		LevelData level = Levels.GetLevel(name);
		level.ParentWorld = world;
		return level;
	}
}

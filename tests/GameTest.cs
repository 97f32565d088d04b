using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.SimpleLocalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Boots the game as the host does, with a fresh save, and runs host lines capturing what they print. </summary>
public abstract class GameTest
{
	protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	protected string Boot(string screen = "1920x1080")
	{
		return Capture(() => GameHost.Boot(new[] { "--screen", screen, "--save", SaveDir }));
	}

	/// <summary> Boots again, after Boot, on a copy of the game data whose levels.json edit changed. </summary>
	protected void BootWithLevels(Action<JsonNode> edit)
	{
		string src = Path.GetDirectoryName(LocalizationManager.CsvPath), data = Path.Combine(SaveDir, "data");
		Directory.CreateDirectory(data);
		foreach (string file in Directory.GetFiles(src))
			File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
		JsonNode json = JsonNode.Parse(File.ReadAllText(Path.Combine(src, "levels.json")));
		edit(json);
		File.WriteAllText(Path.Combine(data, "levels.json"), json.ToJsonString());
		Capture(() => GameHost.Boot(new[] { "--save", SaveDir, "--data", data }));
	}

	/// <summary> Runs each line as the host does; returns everything printed. </summary>
	protected string Run(params string[] lines)
	{
		return Capture(() => { foreach (string line in lines) GameHost.Run(line); });
	}

	protected static string Show()
	{
		return GameHost.Show();
	}

	/// <summary> The scene object named name with a T, active or not. </summary>
	protected static T Find<T>(string name) where T : Component
	{
		return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<T>(true)).First(c => c.name == name);
	}

	private static string Capture(Action action)
	{
		TextWriter previous = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(previous); }
		return writer.ToString();
	}
}

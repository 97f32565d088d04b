using System;
using System.IO;
using System.Linq;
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

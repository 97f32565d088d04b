/*
 * Wins levels by scripted shots and checks what follows a win or a quit: the victory panel and
 * saved progress, the analytics, audio and camera output on leaving, the camera per screen layout,
 * the chain of Next through both worlds into the credits, the edges of the level select data and
 * when the credits level joins the completion counter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary> The winning shots of each level: the keys pressed before A, one entry per shot. </summary>
	private static readonly Dictionary<string, string[]> s_Shots = new Dictionary<string, string[]>
	{
		["Meadow1"] = new[] { "RIGHT" },
		["Meadow2"] = new[] { "RIGHT", "RIGHT" },
		["MeadowBonus"] = new[] { "RIGHT", "RIGHT" },
		["Canyon1"] = new[] { "RB RIGHT", "RIGHT" },
		["Canyon2"] = new[] { "RIGHT", "DOWN" },
		["CanyonBonus"] = new[] { "RIGHT", "RB RIGHT", "RIGHT" },
	};

	/// <summary>
	/// Each shot becomes one Run argument: every key gets "press K; " and "press A" closes it, so
	/// "RB RIGHT" gives "press RB; press RIGHT; press A"; the check then needs moves equal to the
	/// number of shots.
	/// </summary>
	private void Win(string level)
	{
		Run(s_Shots[level].Select(shot => string.Concat(shot.Split(' ').Select(key => "press " + key + "; ")) + "press A").ToArray());
		Assert.Contains("level: " + level + " moves=" + s_Shots[level].Length + " completed=true state=PlayVictory", Show());
	}

	[Fact]
	public void WinShowsVictoryAndTheMenuCountsTheLevelAfterARestart()
	{
		Boot();
		Run("click Meadow1");
		Win("Meadow1");
		Assert.Contains("panels: TopPanel HandPanel VictoryPanel", Show());
		Assert.Contains("[scene] menu", Run("press B"));
		// Back on the menu the counter reads 1 of 6 and 1-1 is marked Done; booting again shows
		// the same, so the completion was saved.
		Assert.Contains("texts: 1 | 6 | 1-1 | Done | 1-2 | 1-3 |", Show());

		Boot();
		Assert.Contains("texts: 1 | 6 | 1-1 | Done |", Show());
	}

	[Fact]
	public void BackToMenuTracksTheQuitPlaysTheOutroAndSelectsTheLevel()
	{
		Boot();
		// Y restarts Meadow2 before the single move, which is why the quit reports restart_count=1
		// and moves=1.
		Run("click Meadow2", "press Y", "press RIGHT; press A");
		string back = Run("press START; show; show");
		Assert.Contains("[analytics] LevelQuit Meadow2 seconds_played=", back);
		Assert.Contains(" moves=1 moves_total=1 restart_count=1\n", back);
		// The plane sits at 0.97 of the camera position: 1 x 0.97 = 0.97 and 14.5 x 0.97 = 14.065;
		// the layout cases below keep the same ratio, rounded to three places.
		Assert.Contains("camera: size=6.25 at=1,14.5 background=#A8DDB5 plane at=0.97,14.065", back);
		Assert.Contains("[audio] stop music_meadow", back);
		Assert.Contains("scene: menu", Show());
		Assert.Contains("selected: Meadow2", Show());
		Image circle = Find<Image>("Circle");
		Assert.Equal(GameData.Select.Worlds[0].Palette.BackgroundColor, circle.color);
	}

	/// <summary> Each layout's camera data, the level zoom on the base zoom, the colour set at once from the menu. </summary>
	[Theory]
	[InlineData("1920x1080", "size=6 at=0.5,-0.5 background=#A8DDB5 plane at=0.485,-0.485", "size=6.25 at=1,14.5")]
	[InlineData("1080x1920", "size=5.5 at=0.25,-0.75 background=#A8DDB5 plane at=0.243,-0.728", "size=6 at=0.5,15.5")]
	[InlineData("1080x2340", "size=6 at=0.25,-1 background=#A8DDB5 plane at=0.243,-0.97", "size=6.5 at=0.5,16.5")]
	public void CameraUsesTheLayoutsDataAndZoom(string screen, string game, string nextIntro)
	{
		// nextIntro is read right after A on the victory screen, so it holds the next level's
		// intro camera.
		Boot(screen);
		Run("click Meadow1");
		Assert.Contains("camera: " + game, Show());
		Win("Meadow1");
		Assert.Contains("camera: " + nextIntro, Run("press A; show"));
	}

	/// <summary> Next: the next base level, else the next level, else the next world, else the credits. </summary>
	[Fact]
	public void NextFollowsTheRuleThroughTheData()
	{
		Boot();
		Run("click Meadow1");
		// The walk relies on s_Shots giving its keys back in written order, Meadow1 to
		// CanyonBonus.
		string[] order = s_Shots.Keys.ToArray();
		for (int i = 0; i < order.Length; i++)
		{
			Win(order[i]);
			string screen = Show();
			Assert.Equal(order[i].EndsWith("Bonus"), screen.Contains("playing=Confetti,StreakConfetti"));
			Assert.Contains(order[i].StartsWith("Canyon") ? "background=#F2B880" : "background=#A8DDB5", screen);
			// Even steps press A and odd ones click NextButton, so both ways to Next are
			// exercised.
			string next = Run(i % 2 == 0 ? "press A; show" : "click NextButton; show");
			// By the rule, Meadow2 has no next base level and goes to MeadowBonus, MeadowBonus has
			// neither and opens the next world at Canyon1, and CanyonBonus, with no world after
			// it, leads to the credits.
			Assert.Contains(i + 1 < order.Length ? "[analytics] LevelStart " + order[i + 1] : "[scene] credits", next);
			if (order[i] == "MeadowBonus")
				Assert.Contains("at=1.5,15 background=#A8DDB5", next);
		}

		// A bonus level won again after its first completion must play no confetti.
		Run("key Escape", "click Meadow", "click MeadowBonus");
		Win("MeadowBonus");
		Assert.DoesNotContain("Confetti", Show());
	}

	[Fact]
	public void LevelSelectDataStopsAtTheEdges()
	{
		Boot();
		LevelSelectData data = GameData.Select;
		LevelList levels = GameData.Levels;
		// The previous level never crosses into another world: Canyon1, first of its world, has
		// none.
		Assert.Null(data.GetPrevLevel(levels.GetLevel("Canyon1")));
		Assert.Equal(levels.GetLevel("Meadow2"), data.GetPrevLevel(levels.GetLevel("MeadowBonus")));
		Assert.Null(data.GetNextLevel(levels.GetLevel("MeadowBonus")));
		Assert.Null(data.GetNextBaseLevel(levels.GetLevel("MeadowBonus")));
		Assert.Null(data.GetNextLevel(levels.GetLevel("Finale")));
		Assert.Equal(data.Worlds[1], data.GetNextWorld(data.Worlds[0]));
		Assert.Null(data.GetNextWorld(data.Worlds[1]));
	}

	/// <summary> The credits level joins the total once it is completed or every other level is. </summary>
	[Theory]
	[InlineData("Meadow1 Finale", "2 | 7")]
	[InlineData("Meadow1 Meadow2 MeadowBonus Canyon1 Canyon2 CanyonBonus", "6 | 7")]
	[InlineData("Meadow1 Meadow2 MeadowBonus Canyon1 Canyon2 CanyonBonus Finale", "7 | 7")]
	public void CompletionCounterAddsTheCreditsLevelWhenDue(string completed, string counter)
	{
		Boot();
		// Completions are written to the save directly, and the second boot reads them into the
		// menu counter.
		foreach (string name in completed.Split(' '))
			GolfManager.Instance.Save.SetLevelCompleted(GameData.Levels.GetLevel(name));
		Boot();
		Assert.Contains("texts: " + counter + " |", Show());
	}
}

/*
 * Boots the game to the menu at several screen sizes and checks level selection, world browsing,
 * options, clearing the save, quitting, popups and achievements through the screen text and log
 * output. Some tests write the save and boot again to see it read back, and BootWithLevels edits
 * the level JSON to build worlds the default data lacks.
 */
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using SolneVel;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string Meadow = "Meadow1 Meadow2 MeadowBonus Options", Canyon = "Canyon1 Canyon2 CanyonBonus Options";
	/// <summary>
	/// The trailing newline makes each match cover the whole panel line, so an extra panel fails
	/// it.
	/// </summary>
	const string LevelSelect = "panels: LevelSelectPanel MainMenuHorizontal\n", Options = "panels: MainMenuHorizontal OptionsPanel\n";

	[Theory]
	[InlineData("1920x1080", "MeadowBonus Options Credits MoreGames Achievements Quit\n", 0)]
	[InlineData("2048x1536", "MeadowBonus Options Credits MoreGames Achievements\n", 0)]
	[InlineData("1080x2340", "MeadowBonus Options Credits MoreGames\n", 2)]
	public void StartShowsFirstWorldCounterMusicAndLayout(string screen, string buttons, int spacers)
	{
		Assert.Contains("[audio] play music_menu", Boot(screen));

		string s = Show();
		Assert.Contains("selected: Meadow1\n", s);
		Assert.Contains("texts: 0 | 6 | 1-1 | 1-2 | 1-3 |", s);
		// Only 1920x1080 lists Quit, and the tall 1080x2340 layout also drops Achievements and
		// puts two spacers before the first button.
		Assert.Contains(buttons, s);
		// The Buttons rect under MainMenuVertical is searched over every root, inactive ones
		// included, and its leading children without a UIButton are counted as spacers.
		Transform dir = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<RectTransform>(true)).First(t => t.name == "Buttons" && t.parent.name == "MainMenuVertical");
		Assert.Equal(spacers, dir.Cast<Transform>().TakeWhile(c => !c.GetComponent<UIButton>()).Count());
	}

	[Fact]
	public void StartOpensOnLastPlayedLevel()
	{
		Boot();
		// "2-2" names world 2, level 2, so the next boot opens on Canyon2 with the Canyon buttons.
		GolfManager.Instance.Save.LastPlayedLevel = "2-2";
		Boot();

		string s = Show();
		Assert.Contains("selected: Canyon2\n", s);
		Assert.Contains(Canyon, s);
	}

	[Fact]
	public void BrowseWorlds()
	{
		Boot();

		// LB on the first world and RB on the last are refused; crossing back from Canyon1 with LB
		// selects MeadowBonus.
		Assert.Contains("sfx_ButtonInvalid", Run("press LB"));
		Run("press RB");
		Assert.Contains("selected: Canyon1\n", Show());
		Assert.Contains("sfx_ButtonInvalid", Run("press RB"));
		Run("press LB");
		Assert.Contains("selected: MeadowBonus\n", Show());
		// scroll -1 moves to the next world and scroll 1 back.
		Run("scroll -1");
		Assert.Contains(Canyon, Show());
		Run("scroll 1");
		Assert.Contains(Meadow, Show());
		Run("click Canyon");
		Assert.Contains(Canyon, Show());
		Run("click PrevWorldButton");
		Assert.Contains(Meadow, Show());
		Assert.Contains("sfx_ButtonInvalid", Run("click PrevWorldButton"));

		// A 1200-pixel leftward drag switches to Canyon and scales its tab to 1.2; the 700-pixel
		// rightward drag after it must leave Canyon shown, while on the tall layout a 700-pixel
		// leftward drag does switch.
		Assert.Contains("[haptic] Selection", Run("drag 1500 540 300 540"));
		Assert.Contains(Canyon, Show());
		Assert.Equal(1.2f, Find<UIButton>("Canyon").transform.localScale.x, 3);
		Assert.Equal(1f, Find<UIButton>("Meadow").transform.localScale.x, 3);
		Assert.Contains("sfx_ButtonInvalid", Run("click NextWorldButton"));
		Run("drag 300 540 1000 540");
		Assert.Contains(Canyon, Show());

		Boot("1080x2340");
		Run("drag 900 1000 200 1000");
		Assert.Contains(Canyon, Show());
	}

	[Fact]
	public void WorldChangesKeepTheRow()
	{
		Boot();
		// With the edited data Meadow holds Meadow1, Meadow2, MeadowBonus, M4, M5, M6, so "1-5" is
		// M5; world moves then land on C4 and M6 and stay put at either end.
		GolfManager.Instance.Save.LastPlayedLevel = "1-5";
		BootWithLevels(json =>
		{
			// The new levels copy Meadow1's data under new names.
			foreach (string name in new[] { "M4", "M5", "M6", "C4" })
				json["Levels"][name] = json["Levels"]["Meadow1"].DeepClone();
			json["Worlds"][0]["BonusLevels"] = new JsonArray("MeadowBonus", "M4", "M5", "M6");
			json["Worlds"][1]["BonusLevels"] = new JsonArray("CanyonBonus", "C4");
		});

		Assert.Contains("selected: M5\n", Show());
		Run("press RB");
		Assert.Contains("selected: C4\n", Show());
		Run("press LB");
		Assert.Contains("selected: M6\n", Show());
		Assert.Contains("sfx_ButtonInvalid", Run("press LB"));
		Assert.Contains("selected: M6\n", Show());
		Run("press RB");
		Assert.Contains("sfx_ButtonInvalid", Run("press RB"));
		Assert.Contains("selected: C4\n", Show());

		Boot();
		BootWithLevels(json =>
		{
			foreach (string name in new[] { "Empty2", "Empty1" })
				json["Worlds"].AsArray().Insert(0, JsonNode.Parse("{\"Name\":\"" + name + "\",\"Index\":0,\"BackgroundColor\":\"#FFFFFF\",\"BGMusic\":\"m\",\"BaseLevels\":[],\"BonusLevels\":[]}"));
		});
		// Two empty worlds sit in front of Meadow, and these four moves must still end on Meadow1.
		Run("press RB", "press LB", "press RB", "press RB");
		Assert.Contains("selected: Meadow1\n", Show());
	}

	[Fact]
	public void OptionsOpenCloseAndClearSave()
	{
		Boot();
		GolfManager.Instance.Save.SetLevelCompleted(GameData.Select.Worlds[0].Levels[0]);
		Boot();

		Run("press X");
		string s = Show();
		Assert.Contains(Options, s);
		Assert.Contains("buttons: LevelSelect Credits", s);
		Run("press X");
		Assert.Contains(LevelSelect, Show());
		Run("press X", "key Escape");
		Assert.Contains(LevelSelect, Show());

		Run("press X", "click ClearSaveButton");
		Assert.Contains("ClearSavePanel", Show());
		// A on the clear-save panel wipes progress and reloads the menu, so the counter falls to
		// 0.
		Assert.Contains("[scene] menu", Run("press A"));
		Assert.Contains("texts: 0 | 6 |", Show());
	}

	[Fact]
	public void ClearSaveNoKeepsProgressAndYesWipesIt()
	{
		Boot();
		GolfManager.Instance.Save.SetLevelCompleted(GameData.Select.Worlds[0].Levels[0]);
		GolfManager.Instance.Save.LastPlayedLevel = "2-1";
		Boot();

		// B closes the panel back to options with ClearSaveButton selected, and a stick tap does
		// not move that selection.
		Run("press X", "click ClearSaveButton", "press B");
		string s = Show();
		Assert.Contains(Options, s);
		Assert.Contains("selected: ClearSaveButton\n", s);
		Run("stick NE; stick NONE");
		Assert.Contains("selected: ClearSaveButton\n", Show());
		Run("click ClearSaveButton", "click NoButton", "press X");
		Assert.Contains("texts: 1 | 6 |", Show());

		Run("press X", "click ClearSaveButton", "click YesButton");
		// After Yes a fresh boot ignores the last-played 2-1 and opens on Meadow1 with nothing
		// completed.
		Boot();
		s = Show();
		Assert.Contains("selected: Meadow1\n", s);
		Assert.Contains("texts: 0 | 6 |", s);

		// With the panel field set to null, clicking ClearSaveButton must leave the selection on
		// that button.
		typeof(MenuUIManager).GetField("m_ClearSavePanel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GolfManager.Instance.Menu.UI, null);
		Run("press X", "click ClearSaveButton");
		Assert.Contains("selected: ClearSaveButton\n", Show());
	}

	[Theory]
	[InlineData("press START", "press A")]
	[InlineData("click Quit", "key Escape")]
	public void QuitAsksThenQuits(string ask, string yes)
	{
		Boot();

		Run(ask);
		Assert.Contains("QuitConfirmPanel", Show());
		Assert.Contains("[app] quit", Run(yes));
		Assert.True(GameHost.Quit);
		// Once the game has quit, a show command prints nothing.
		Assert.Equal("", Run("show"));
	}

	[Theory]
	[InlineData("key Escape", "press B", "QuitConfirmPanel", LevelSelect)]
	[InlineData("press X;press START", "press B", "QuitConfirmPanel", Options)]
	[InlineData("press X;click Quit", "click NoButton", "QuitConfirmPanel", Options)]
	[InlineData("click MoreGames", "key Escape", "InbentoPanel", LevelSelect)]
	[InlineData("press X;click MoreGames", "key Escape", "InbentoPanel", Options)]
	public void QuitAndPopupReturnWhereOpened(string open, string back, string panel, string shown)
	{
		Boot();

		// Each case opens a popup from one page and needs the back input to return to that same
		// page, checked by its panel line.
		Run(open);
		Assert.Contains(panel, Show());
		Run(back);
		Assert.Contains(shown, Show());
	}

	[Fact]
	public void MoreGamesPopupOpensStore()
	{
		Boot();

		Run("click MoreGames");
		Assert.Contains("InbentoPanel", Show());
		Assert.Contains("[url] market://", Run("click StoreButton"));
		Run("click InbentoBackButton");
		Assert.Contains(LevelSelect, Show());
	}

	[Fact]
	public void AchievementsShown()
	{
		Boot();

		Assert.Contains("[achievements] shown", Run("press SELECT"));
		Assert.Contains("[achievements] shown", Run("click Achievements"));
	}
}

/*
 * Plays levels through scripted input and checks that the expected board rows, sound names, hand
 * contents and state lines appear in the output. Play boots, enters Meadow1 by click, switches to
 * the requested level through the console, then runs each '|'-separated command group and appends
 * a Show snapshot. Because every check is a substring match, a board string only has to match part
 * of the rendered row.
 */
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// Boot runs on every call, so each case starts fresh. The returned string puts the command
	/// output before the snapshot, so sound names and the final board can both be found in it.
	/// </summary>
	private string Play(string level, string lines)
	{
		Boot();
		Run("click Meadow1", "console loadlevel " + level);
		return Run(lines.Split('|')) + Show();
	}

	/// <summary>
	/// Each case needs both board and state to appear in the combined text, and either may be a
	/// row, a sound name or a state line. In the last case the hand prints without brackets and the
	/// state is PlayForceUndo.
	/// </summary>
	[Theory]
	[InlineData("Meadow1", "press RIGHT; press A", "V0   S0   G0   G0   *H0  V0", "completed=true")]
	[InlineData("Finale", "press RIGHT; press A", "V0   S0   W0   G0   *H0  V0", "completed=true")]
	[InlineData("Meadow2", "console addcard 3 0|press RB; press RIGHT; press A", "V0   S0   G0   A0   *G0  H0", "moves=1")]
	[InlineData("Meadow1", "console addcard 4 0|press RB; press RIGHT; press A", "V0   *S0  G0   G0   H0", "moves=1 completed=false state=PlaySelect")]
	[InlineData("Canyon1", "console moveball 2 1|press RIGHT; press A", "sfx_SpringSmall", "V0   S0   G0   *P0")]
	[InlineData("Canyon1", "press RB; press RIGHT; press A", "V0   S0   G0   P0   G2   *G0  H0   V0", "sfx_SpringLarge")]
	[InlineData("MeadowBonus", "press RB; press RIGHT; press A", "sfx_WaterSplash", "*S0")]
	[InlineData("MeadowBonus", "press RIGHT; press A|press B|press RB; press RIGHT; press A", "V0   *S0  G0   W0", "moves=1")]
	[InlineData("Canyon2", "press DOWN; press A", "V0   *S0  G0   G0   V0", "hand: [0,2]\nlevel: Canyon2 moves=1")]
	[InlineData("Meadow2", "press UP; press A", "V0   *S0  G0   A0", "hand: [1,1]\nlevel: Meadow2 moves=1")]
	[InlineData("Canyon1", "console moveball 5 1|press LEFT; press A", "V0   S0   G0   P0   G2   *G0  H0   V0", "moves=1 completed=false state=PlaySelect")]
	[InlineData("Canyon1", "console moveball 4 1|press RIGHT; press A", "V0   S0   G0   P0   G2   *G0  H0   V0", "moves=1")]
	[InlineData("Meadow2", "console moveball 0 1|press LEFT; press A|press B|press RIGHT; press A", "V0   S0   G0   *A0", "moves=1 completed=false state=PlaySelect")]
	[InlineData("Meadow2", "console moveball 0 1|press LEFT; press A", "*V0  S0", "hand: 1,1\nlevel: Meadow2 moves=1 completed=false state=PlayForceUndo")]
	public void EachBlockMovesTheBallByItsRule(string level, string lines, string board, string state)
	{
		string screen = Play(level, lines);
		Assert.Contains(board, screen);
		Assert.Contains(state, screen);
	}

	[Fact]
	public void UndoPopsMovesInOrderAndReturnsEachCard()
	{
		Play("CanyonBonus", "press RIGHT; press A|press RB; press RIGHT; press A");
		Assert.Contains("V0   S0   A0   G0   P0   *G2  G0   H0   V0", Show());
		Assert.Contains("hand: [0,2]", Show());

		// Each B removes the latest move and puts its card back in the hand: first 1,2, then 0,1,
		// which brings moves back to 0. A third B has nothing left to undo, so no sfx_Undo plays,
		// yet moves_total stays 2.
		Run("press B");
		Assert.Contains("V0   S0   *A0  G0", Show());
		Assert.Contains("hand: 0,2 [1,2]", Show());
		Run("press B");
		Assert.Contains("V0   *S0  A0", Show());
		Assert.Contains("hand: [0,1] 0,2 1,2\nlevel: CanyonBonus moves=0", Show());
		Assert.DoesNotContain("sfx_Undo", Run("press B"));
		Assert.Contains("moves=0 moves_total=2", Run("press START"));
	}

	[Fact]
	public void CardsParseAndSortWithAirAndRollCardsLast()
	{
		// Adding card 2,0 places it before 1,2, so 1,2 stays last. LB moves the selection from the
		// first card back to the last, and RB moves it from the last card back to the first.
		string hands = Play("CanyonBonus", "show|console addcard 2 0");
		Assert.Contains("hand: [0,1] 0,2 1,2", hands);
		Assert.Contains("hand: [0,1] 0,2 2,0 1,2", hands);
		Assert.Contains("hand: 0,1 0,2 2,0 [1,2]", Run("press LB") + Show());
		Assert.Contains("hand: [0,1] 0,2 2,0 1,2", Run("press RB") + Show());

		// Rewrites the level data before booting. The trailing ';' in "0,3;" still yields one
		// card, and an empty string yields an empty hand that prints as "hand: " followed by a
		// newline.
		BootWithLevels(json =>
		{
			json["Levels"]["Meadow1"]["Cards"] = "0,3;";
			json["Levels"]["Meadow2"]["Cards"] = "";
		});
		Assert.Contains("hand: [0,3]\n", Run("click Meadow1") + Show());
		Assert.Contains("hand: \n", Run("console loadlevel Meadow2") + Show());
	}
}

/*
 * Plays single levels through menu clicks and input scripts and reads the board grid, hand and
 * level lines back from the screen text. It covers starting a level and saving it as last played,
 * picking and launching cards by button, stick, pad and drag, undo, cancelling and forced undo,
 * restart, and the debug console's commands and error replies.
 */
using Xunit;

public class LevelPlayTests : GameTest
{
	[Fact]
	public void ClickOrSubmitStartsTheLevelAndSavesItAsLastPlayed()
	{
		Boot();
		Assert.Contains("TransitionPanel", Run("click Meadow2; show"));
		string screen = Show();
		Assert.Contains("texts: 0,4 | 1,1 | Sand stops a rolling ball", screen);
		// The starred cell holds the ball, and in the hand line brackets mark the selected card.
		Assert.Contains("V0   V-6  V-6  V-6  V-6  V-6  V-6\nV0   *S0  G0   A0   G0   H0   V0\nV0   V-6", screen);
		Assert.Contains("hand: [0,4] 1,1\nlevel: Meadow2 moves=0 completed=false state=PlaySelect", screen);

		Boot();
		// A fresh boot selects Meadow2, the level saved as last played, and submit starts it with
		// sound, music and analytics in that order before the scene loads.
		Assert.Contains("selected: Meadow2", Show());
		string started = Run("submit");
		Assert.Contains("[audio] play sfx_CameraIntro\n[audio] play music_meadow\n[analytics] LevelStart Meadow2\n[scene] game", started);
	}

	[Fact]
	public void CardsPickedAimedAndLaunchedByEachInputMoveTheBall()
	{
		Boot();
		Run("click Meadow2", "click Card1");
		Assert.Contains("hand: 0,4 [1,1]", Show());
		// LB moves the selection back to 0,4, which the stick-aimed pad launch then spends,
		// leaving only 1,1.
		Assert.Contains("sfx_SandStop", Run("press LB", "stick NE; pad A"));
		Assert.Contains("*A0", Show());
		Assert.Contains("hand: [1,1]", Show());

		// With the stick released, A is refused and the move count stays at 1; the drag then
		// launches the last card and completes the level.
		Assert.Contains("sfx_ButtonInvalid", Run("stick NONE", "press A"));
		Assert.Contains("moves=1", Show());
		Assert.Contains("sfx_SandLaunch", Run("drag 500 500 600 600"));
		Assert.Contains("*H0  V0", Show());
		Assert.Contains("hand: \nlevel: Meadow2 moves=2 completed=true state=PlayVictory", Show());
	}

	[Fact]
	public void UndoTakesBackTheMoveCancelsAShotAndEndsTheForcedUndo()
	{
		Boot();
		Run("click Meadow2", "press A");
		Assert.Contains("sfx_Undo", Run("press UNDO"));
		Assert.Contains("*S0", Show());
		Assert.Contains("hand: [0,4] 1,1\nlevel: Meadow2 moves=0", Show());

		// B after aiming cancels the shot before the ball stops, leaving state, hand and moves as
		// they were.
		Assert.DoesNotContain("SandStop", Run("press RIGHT; press A; press B"));
		Assert.Contains("*S0", Show());
		Assert.Contains("hand: [0,4] 1,1\nlevel: Meadow2 moves=0 completed=false state=PlaySelect", Show());

		Run("console loadlevel Meadow1", "press DOWN; press A");
		// After the DOWN shot in Meadow1 the screen asks for an undo; in that forced state neither
		// restart input restarts, and only the undo button returns the level to its start.
		Assert.Contains("No moves left: undo", Show());
		Assert.DoesNotContain("Restart", Run("press Y", "click RestartButton"));
		Assert.Contains("state=PlayForceUndo", Show());
		Run("click UndoButton");
		Assert.Contains("hand: [0,3]\nlevel: Meadow1 moves=0 completed=false state=PlaySelect", Show());
	}

	[Fact]
	public void RestartReloadsTheLevel()
	{
		Boot();
		Run("click Meadow2", "press A");
		Assert.Contains("[audio] play sfx_Restart\n[analytics] LevelStart Meadow2", Run("press Y"));
		Assert.Contains("*S0", Show());
		Assert.Contains("hand: [0,4] 1,1\nlevel: Meadow2 moves=0", Show());
		Run("press RIGHT; press A", "click RestartButton");
		Assert.Contains("*S0", Show());
		Run("press RIGHT; press A", "press RESTART");
		Assert.Contains("*S0", Show());
	}

	[Fact]
	public void ConsoleCommandsActInALevelAndAnswerErrors()
	{
		Boot();
		Run("click Meadow1");
		Assert.Contains("[console] NORMAL: Level names: Meadow1, Meadow2, MeadowBonus, Canyon1, Canyon2, CanyonBonus, Finale, ", Run("console listlevels"));
		Assert.Contains("[analytics] LevelStart Canyon1", Run("console loadlevel Canyon1"));
		// The ball goes to x 3, the fourth cell counting the left border as 0; the level is 8x3,
		// so x 8 is out of bounds and x runs 0 to 7.
		Run("console addcard 2 1", "console moveball 3 1");
		Assert.Contains("V0   S0   G0   *P0  G2   G0   H0   V0", Show());
		Assert.Contains("hand: [0,1] 0,4 2,1\nlevel: Canyon1", Show());

		string errors = Run("console loadlevel Nowhere", "console moveball 8 1", "console jump");
		Assert.Contains("ERROR: Level not found in LevelList!", errors);
		Assert.Contains("ERROR: Supplied coordinates are out of bounds! Current level size: 8x3", errors);
		Assert.Contains("ERROR: Unknown command: jump", errors);
	}
}

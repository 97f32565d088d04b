/*
 * Console command that moves the ball onto a grid cell. It walks GolfManager, LevelManager,
 * current level, ball, bounds and block in order; any failure returns an error message without
 * changing state, and success calls ForcePosition on the ball.
 */
using UnityEngine;

namespace ProceduralLevel.PowerConsole.Logic
{
	/// <summary> Command that moves the ball on the current level. </summary>
	public class MoveBallCommand : AConsoleCommand
	{
		#region Functions
		public MoveBallCommand(ConsoleInstance console)
			: base(console, "moveball", "Moves the ball to a given position", false)
		{

		}

		public Message Command(int x, int y)
		{
			GolfManager manager = GolfManager.Instance;

			if(manager == null)
			{
				return new Message(EMessageType.ERROR, "GolfManager not found!");
			}

			LevelManager lvlMgr = manager.Game.LevelMgr;

			if (lvlMgr == null)
			{
				return new Message(EMessageType.ERROR, "LevelBuilder not found!");
			}

			Level lvl = lvlMgr.CurrentLevel;

			if(lvl == null)
			{
				return new Message(EMessageType.ERROR, "No levels are currently loaded!");
			}

			Ball ball = lvl.Ball;

			if(ball == null)
			{
				return new Message(EMessageType.ERROR, "Ball missing from current level!");
			}

			// Checked before indexing so out-of-range coordinates return a message instead of
			// throwing; the message reports the grid size.
			if(lvl.ValidateBlockCoords(x, y) == false)
			{
				return new Message(EMessageType.ERROR, string.Format("Supplied coordinates are out of bounds! Current level size: {0}x{1}", lvl.XSize, lvl.YSize));
			}

			ABlock block = lvl.Blocks[x, y];

			// An in-bounds cell can still hold no block.
			if(block == null)
			{
				return new Message(EMessageType.ERROR, "Block not found on current level!");
			}

			ball.ForcePosition(block, true);

			return new Message(EMessageType.NORMAL, string.Format("Moved ball to position {0},{1}", x, y));
		}
		#endregion
	}
}

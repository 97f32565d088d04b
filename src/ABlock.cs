using UnityEngine;
using LSTools;

/// <summary> Base of every block of the level grid. </summary>
public abstract class ABlock : CachedMonoBehaviour
{
	#region Properties

	public Level Level { get; private set; }
	public int X { get; private set; }
	public int Y { get; private set; }
	public int Height { get; private set; }

	/// <summary> Where a ball resting on this block sits. </summary>
	public Vector3 BallPosition { get { return Transform.localPosition + new Vector3(0f, BALL_OFFSET, 0f); } }

	public virtual bool CanBeSafe { get { return true; } }
	public virtual bool IsHole { get { return false; } }
	public virtual bool AvoidBounceWhenLanding { get { return false; } }

	#endregion

	#region Fields

	private const float TILE_WIDTH = 0.5f;
	private const float TILE_DEPTH = 0.25f;
	private const float TILE_HEIGHT = 0.25f;
	private const float BALL_OFFSET = 0.25f;

	#endregion

	#region Initialization/Termination

	public void Initialize(BlockData data, Level level)
	{
		Level = level;
		X = data.X;
		Y = data.Y;
		Height = data.Height;

		Transform.localPosition = GridToLocal(X, Y) + new Vector3(0f, Height * TILE_HEIGHT, 0f);

		HandleInitialization();
	}

	/// <summary> Screen offset of a grid step: x+1 (NE) up-right, y+1 (SE) down-right. </summary>
	public static Vector3 GridToLocal(int dx, int dy)
	{
		return new Vector3((dx + dy) * TILE_WIDTH, (dx - dy) * TILE_DEPTH, 0f);
	}

	protected virtual void HandleInitialization()
	{
	}

	/// <summary> Runs once every block of the level is placed. </summary>
	public virtual void SecondInitialization()
	{
	}

	public virtual void Uninitialize()
	{
	}

	#endregion

	#region Functions

	public void Enter(Ball ball)
	{
		HandleEnter(ball);
	}

	public void Exit(Ball ball)
	{
		HandleExit(ball);
	}

	public void ResetBlock()
	{
		HandleReset();
	}

	/// <summary> Returns whether the ball can roll from this block onto block. </summary>
	public virtual bool CheckElevationDifference(ABlock block, EDirection direction)
	{
		return block.Height <= Height;
	}

	#endregion

	#region ExtensionOverrides

	/// <summary> Moves the ball here; a ball out of air lands; a grounded ball marks a safe block. </summary>
	protected virtual void HandleEnter(Ball ball)
	{
		ball.AddAction(new EnterMoveAction(this, ball));

		if (ball.InAir && ball.Air == 0)
		{
			ball.InAir = false;

			if (!AvoidBounceWhenLanding)
			{
				ball.AddAction(new SmallBounceMoveAction(this, ball));
			}
		}

		if (!ball.InAir && CanBeSafe)
		{
			ball.LastSafeBlock = this;
		}
	}

	protected virtual void HandleExit(Ball ball)
	{
	}

	protected virtual void HandleReset()
	{
	}

	#endregion
}

/// <summary> A loaded level: its block grid, indexed [x, y], and its ball. </summary>
public class Level
{
	#region Properties

	public ABlock[,] Blocks { get; set; }
	public LevelData Data { get; private set; }
	public Ball Ball { get; private set; }
	public bool IsCompleted { get; private set; }

	public int XSize { get { return Blocks.GetLength(0); } }
	public int YSize { get { return Blocks.GetLength(1); } }

	#endregion

	#region Functions

	public void Initialize(LevelData data)
	{
		Data = data;
	}

	public void SetBlock(ABlock block, int x, int y)
	{
		Blocks[x, y] = block;
	}

	/// <summary> Puts the ball on the start block. </summary>
	public void SetBall(Ball ball)
	{
		Ball = ball;

		foreach (ABlock block in Blocks)
		{
			if (block is StartBlock)
			{
				ball.ForcePosition(block, true);
				return;
			}
		}
	}

	public void SetCompleted(bool completed)
	{
		IsCompleted = completed;
	}

	public void Reset()
	{
		foreach (ABlock block in Blocks)
		{
			if (block != null)
			{
				block.ResetBlock();
			}
		}

		IsCompleted = false;
	}

	public bool ValidateBlockCoords(int x, int y)
	{
		return x >= 0 && y >= 0 && x < XSize && y < YSize;
	}

	/// <summary> NE x+1, SW x-1, SE y+1, NW y-1; null outside the grid. </summary>
	public ABlock GetNeighbour(ABlock block, EDirection dir)
	{
		int x = block.X;
		int y = block.Y;

		switch (dir)
		{
			case EDirection.NE: x++; break;
			case EDirection.SW: x--; break;
			case EDirection.SE: y++; break;
			case EDirection.NW: y--; break;
			default: return null;
		}

		return ValidateBlockCoords(x, y) ? Blocks[x, y] : null;
	}

	#endregion
}

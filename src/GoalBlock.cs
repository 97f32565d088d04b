/// <summary> Hole block: a grounded ball drops in and completes the level. </summary>
public class GoalBlock : ABlock
{
	#region ExtensionOverrides

	/// <summary> A ball still in the air flies over. </summary>
	protected override void HandleEnter(Ball ball)
	{
		base.HandleEnter(ball);

		if (ball.InAir == false)
		{
			ball.AbsorbMove();
			GolfManager.Instance.Game.LevelMgr.SetCurrentLevelCompleted();
		}
	}

	#endregion
}

using UnityEngine;
using LSTools;

/// <summary> Hole block that resets the ball to the last safe block. </summary>
public class VoidBlock : ABlock
{
	#region SerializeFields

	[SerializeField]
	private ParticleSystem m_VoidParticles = null;

	#endregion

	#region ExtensionOverrides

	/// <summary>
	/// Voids are never recorded as a safe block, so a reset never lands the ball on one.
	/// </summary>
	public override bool CanBeSafe
	{
		get { return false; }
	}

	public override bool IsHole
	{
		get { return true; }
	}

	/// <summary>
	/// Base enter handling is skipped entirely, so falling in happens whether the ball is in the
	/// air or not.
	/// </summary>
	protected override void HandleEnter(Ball ball)
	{
		ball.AddAction(new SetBallShadowVisibilityAction(ball, false));
		ball.AbsorbMove();

		//Return back to safe block.
		ball.CurrentLogicBlock = ball.StartMoveBlock;
		ball.AddAction(new VoidResetMoveAction(this, ball));
	}

	/// <summary> Returns whether or not the ball can move from one block to the other. </summary>
	/// <param name="block"> Block it will try to move to. </param>
	/// <param name="direction"> Direction the block is in. </param>
	public override bool CheckElevationDifference(ABlock block, EDirection direction)
	{
		//This block is easily jumpable.
		return true;
	}

	#endregion

	#region Functions

	public void PlayVoidParticles()
	{
		if(m_VoidParticles != null)
		{
			m_VoidParticles.Play();
		}
	}

	#endregion
}

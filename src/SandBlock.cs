/*
 * Sand stops a grounded ball: entering on the ground plays the stop sound and, if roll remains,
 * zeroes it and queues the sand move.
 */
using UnityEngine;
using LSTools;

/// <summary> Block that applies 'rough' physics to the ball.  </summary>
public class SandBlock : ABlock
{
	#region ExtensionOverrides

	protected override void HandleEnter(Ball ball)
	{
		base.HandleEnter(ball);
		
		if (ball.InAir == false)
		{
			ball.AddAction(new PlaySFXAction(ESFXType.SandStop));

			if (ball.Roll > 0)
			{
				ball.Roll = 0;
				ball.AddAction(new SandRollMoveAction(this, ball));
			}
		}
	}

	protected override void HandleExit(Ball ball)
	{
		// An airborne exit plays the launch sound only when the shot began here; a grounded exit
		// zeroes roll and skips base exit.
		if (ball.Air > 0)
		{
			if (ball.StartMoveBlock == this)
			{
				ball.AddAction(new PlaySFXAction(ESFXType.SandLaunch));
			}

			base.HandleExit(ball);
		}
		else 
		{
			ball.Roll = 0;
			
			ball.AddAction(new PlaySFXAction(ESFXType.SandStop));
			ball.AddAction(new SandRollMoveAction(this, ball));
		}
	}

	#endregion
}

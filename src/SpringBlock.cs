/*
 * A spring turns roll into air. An airborne ball takes the base enter; a grounded ball queues an
 * enter move and then either a large bounce that moves roll into air and marks this block as the
 * last safe block, or, with no roll, a small bounce move. HandleReset rebinds the animator and
 * stops both spring sounds.
 */
using LSTools;
using UnityEngine;

/// <summary> Block that applies bounce physics to the ball.  </summary>
public class SpringBlock : ABlock
{
	#region SerializeFields

	/// <summary> Animator found in this block. </summary>
	[SerializeField]
	private Animator m_Animator = null;

	#endregion

	#region Fields

	private const string ANIM_BOUNCE_TRIGGER = "SetBounce";
	private const string ANIM_SMALL_BOUNCE_TRIGGER = "SetSmallBounce";

	#endregion

	#region ExtensionOverrides

	protected override void HandleEnter(Ball ball)
	{
		if (ball.Air > 0)
		{
			base.HandleEnter(ball);
		}
		else
		{
			ball.AddAction(new EnterMoveAction(this, ball));

			if (ball.Roll > 0)
			{
				ball.AddAction(new SpringAnimateBounceAction(this, false));

				// Example: Roll 3 and Air 0 become Air 3 and Roll 0.
				ball.Air = ball.Roll;
				ball.Roll = 0;

				ball.LastSafeBlock = this;
			}
			else 
			{
				ball.AddAction(new SpringAnimateBounceAction(this, true));
				ball.AddAction(new SmallBounceMoveAction(this, ball));
			}
		}
	}

	protected override void HandleReset()
	{
		base.HandleReset();

		// Rebind returns the animator to its default state, dropping a bounce left mid-animation.
		if (m_Animator != null && m_Animator.isInitialized == true)
		{
			m_Animator.Rebind();
		}

		GolfManager.StopSFX(ESFXType.SpringSmall);
		GolfManager.StopSFX(ESFXType.SpringLarge);
	}

	#endregion

	#region Functions

	public void PlaySmallBounce()
	{
		if (m_Animator != null)
		{
			m_Animator.SetTrigger(ANIM_SMALL_BOUNCE_TRIGGER);
		}

		GolfManager.PlaySFX(ESFXType.SpringSmall);
	}

	public void PlayBounce()
	{
		if (m_Animator != null)
		{
			m_Animator.SetTrigger(ANIM_BOUNCE_TRIGGER);
		}

		GolfManager.PlaySFX(ESFXType.SpringLarge);
	}

	#endregion
}

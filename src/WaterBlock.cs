/*
 * Water acts as a hole unless crossed in the air. Only an airborne ball with Air above zero gets
 * the base enter; any other ball loses its move, is logically placed back on its last safe block,
 * and is given reset and blink actions. HandleReset clears ripples and stops the splash sound.
 */
using UnityEngine;
using LSTools;

/// <summary> Hole Block that resets the ball to the last safe block. </summary>
public class WaterBlock : ABlock
{
	#region SerializeFields

	[SerializeField]
	private SpriteScroller m_WaterSpriteScroller = null;

	[SerializeField]
	private ParticleSystem m_RippleParticles = null;

	#endregion

	#region ExtensionOverrides

	public override bool CanBeSafe
	{
		get { return false; }
	}

	public override bool AvoidBounceWhenLanding
	{
		get { return true; }
	}

	protected override void HandleInitialization()
	{
		m_WaterSpriteScroller.Initialize(this);
	}

	protected override void HandleEnter(Ball ball)
	{
		if (ball.InAir == true && ball.Air > 0)
		{
			base.HandleEnter(ball);
		}
		else 
		{
			ball.AbsorbMove();

			// The logical position changes at once, while the visual return happens through the
			// queued action.
			ball.CurrentLogicBlock = ball.LastSafeBlock;
			ball.AddAction(new WaterResetMoveAction(this, ball));
			ball.AddAction(new BallBlinkAction(ball));
		}
	}

	protected override void HandleReset()
	{
		base.HandleReset();

		if(m_RippleParticles != null && m_RippleParticles.isPlaying == true)
		{
			m_RippleParticles.Stop();
			// Clear also removes already spawned ripples, so none linger after a reset.
			m_RippleParticles.Clear();
		}

		GolfManager.StopSFX(ESFXType.WaterSplash);
	}

	#endregion

	#region Functions

	public void PlayRippleParticles()
	{
		if (m_RippleParticles != null)
		{
			m_RippleParticles.Play();
		}
	}

	#endregion
}

using UnityEngine;

/// <summary> One step of the ball's shown move, played over frames by Ball. </summary>
public abstract class ABallAction
{
	private float m_Time = 0f;

	/// <summary> Seconds the action lasts; 0 ends it on its first update. </summary>
	protected virtual float Duration { get { return 0f; } }

	public virtual void Start()
	{
	}

	/// <summary> Returns true once the action is done. </summary>
	public bool Update(float dt)
	{
		m_Time += dt;
		float t = Duration > 0f ? Mathf.Clamp01(m_Time / Duration) : 1f;
		HandleUpdate(t);
		return t >= 1f;
	}

	protected virtual void HandleUpdate(float t)
	{
	}
}

/// <summary> Moves the ball onto a block, with a hop of the given height. </summary>
public abstract class ABallMoveAction : ABallAction
{
	protected readonly Ball m_Ball;
	private readonly ABlock m_Target;
	private readonly float m_Hop;
	private Vector3 m_From;

	protected override float Duration { get { return 0.12f; } }

	protected ABallMoveAction(ABlock target, Ball ball, float hop)
	{
		m_Target = target;
		m_Ball = ball;
		m_Hop = hop;
	}

	public override void Start()
	{
		m_From = m_Ball.Transform.localPosition;
	}

	protected override void HandleUpdate(float t)
	{
		Vector3 pos = Vector3.Lerp(m_From, m_Target.BallPosition, t);
		pos.y += m_Hop * 4f * t * (1f - t);
		m_Ball.Transform.localPosition = pos;
	}
}

public class PlaySFXAction : ABallAction
{
	private readonly ESFXType m_Type;

	public PlaySFXAction(ESFXType type)
	{
		m_Type = type;
	}

	public override void Start()
	{
		GolfManager.PlaySFX(m_Type);
	}
}

/// <summary> Rolls, or flies in an arc when in the air, onto the block. </summary>
public class EnterMoveAction : ABallMoveAction
{
	public EnterMoveAction(ABlock block, Ball ball) : base(block, ball, ball.InAir ? 0.5f : 0f)
	{
	}
}

public class SandRollMoveAction : ABallMoveAction
{
	protected override float Duration { get { return 0.08f; } }

	public SandRollMoveAction(ABlock block, Ball ball) : base(block, ball, 0f)
	{
	}
}

public class SpringAnimateBounceAction : ABallAction
{
	private readonly SpringBlock m_Spring;
	private readonly bool m_Small;

	public SpringAnimateBounceAction(SpringBlock spring, bool small)
	{
		m_Spring = spring;
		m_Small = small;
	}

	public override void Start()
	{
		if (m_Small)
		{
			m_Spring.PlaySmallBounce();
		}
		else
		{
			m_Spring.PlayBounce();
		}
	}
}

public class SmallBounceMoveAction : ABallMoveAction
{
	public SmallBounceMoveAction(ABlock block, Ball ball) : base(block, ball, 0.15f)
	{
	}
}

/// <summary> Moves onto a hole, then puts the ball on its reset block (CurrentLogicBlock when built). </summary>
public abstract class AResetMoveAction : ABallMoveAction
{
	private readonly ABlock m_ResetBlock;

	protected AResetMoveAction(ABlock hole, Ball ball) : base(hole, ball, 0.5f)
	{
		m_ResetBlock = ball.CurrentLogicBlock;
	}

	protected override void HandleUpdate(float t)
	{
		base.HandleUpdate(t);
		if (t >= 1f)
		{
			m_Ball.Transform.localPosition = m_ResetBlock.BallPosition;
		}
	}
}

/// <summary> Splashes, then brings the ball back to its reset block. </summary>
public class WaterResetMoveAction : AResetMoveAction
{
	private readonly WaterBlock m_Water;

	public WaterResetMoveAction(WaterBlock water, Ball ball) : base(water, ball)
	{
		m_Water = water;
	}

	public override void Start()
	{
		base.Start();
		m_Water.PlayRippleParticles();
		GolfManager.PlaySFX(ESFXType.WaterSplash);
	}
}

public class BallBlinkAction : ABallAction
{
	private readonly Ball m_Ball;

	protected override float Duration { get { return 0.5f; } }

	public BallBlinkAction(Ball ball)
	{
		m_Ball = ball;
	}

	protected override void HandleUpdate(float t)
	{
		m_Ball.SetVisible(t >= 1f || (int)(t * 6f) % 2 == 1);
	}
}

public class SetBallShadowVisibilityAction : ABallAction
{
	private readonly Ball m_Ball;
	private readonly bool m_Visible;

	public SetBallShadowVisibilityAction(Ball ball, bool visible)
	{
		m_Ball = ball;
		m_Visible = visible;
	}

	public override void Start()
	{
		m_Ball.SetShadowVisible(m_Visible);
	}
}

/// <summary> Falls into the void, then brings the ball back to its reset block. </summary>
public class VoidResetMoveAction : AResetMoveAction
{
	private readonly VoidBlock m_Void;

	public VoidResetMoveAction(VoidBlock voidBlock, Ball ball) : base(voidBlock, ball)
	{
		m_Void = voidBlock;
	}

	public override void Start()
	{
		base.Start();
		m_Void.PlayVoidParticles();
	}

	protected override void HandleUpdate(float t)
	{
		base.HandleUpdate(t);
		if (t >= 1f)
		{
			m_Ball.SetShadowVisible(true);
		}
	}
}

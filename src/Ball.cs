using System.Collections.Generic;
using UnityEngine;
using LSTools;

/// <summary> The golf ball: resolves a shot on the grid at once, then plays its queued actions. </summary>
public class Ball : CachedMonoBehaviour
{
	#region SerializeFields

	[SerializeField]
	private BallAimVisual m_AimVisual = null;

	[SerializeField]
	private SpriteRenderer m_Renderer = null;

	[SerializeField]
	private GameObject m_Shadow = null;

	[SerializeField]
	private ParticleSystem m_Trail = null;

	#endregion

	#region Fields

	private readonly Queue<ABallAction> m_Actions = new Queue<ABallAction>();
	private ABallAction m_CurrentAction = null;
	private bool m_IsPlaying = false;

	#endregion

	#region Properties

	public BallAimVisual AimVisual { get { return m_AimVisual; } }

	public ABlock CurrentLogicBlock { get; set; }
	public ABlock StartMoveBlock { get; private set; }
	public ABlock LastSafeBlock { get; set; }

	public bool InAir { get; set; }
	public int Air { get; set; }
	public int Roll { get; set; }

	public bool IsOutOfBounds { get; private set; }

	#endregion

	#region Events

	public readonly AEvent OnActionQueueFinished = new AEvent();

	#endregion

	#region UnityMsgs

	/// <summary> Plays the queue; fires OnActionQueueFinished once when it empties. </summary>
	private void Update()
	{
		float dt = Time.deltaTime;
		while (m_IsPlaying)
		{
			if (m_CurrentAction == null)
			{
				if (m_Actions.Count == 0)
				{
					m_IsPlaying = false;
					OnActionQueueFinished.Invoke();
					return;
				}

				m_CurrentAction = m_Actions.Dequeue();
				m_CurrentAction.Start();
			}

			if (!m_CurrentAction.Update(dt))
			{
				return;
			}

			m_CurrentAction = null;
			dt = 0f;
		}
	}

	#endregion

	#region Functions

	/// <summary> Moves the ball by the rules of play; the actions it queues show the move. </summary>
	public void Launch(Card card, EDirection dir)
	{
		StartMoveBlock = CurrentLogicBlock;
		Air = card.Air;
		Roll = card.Roll;
		InAir = Air > 0;
		m_IsPlaying = true;

		while (Air > 0 || Roll > 0)
		{
			ABlock next = CurrentLogicBlock.Level.GetNeighbour(CurrentLogicBlock, dir);
			if (next == null)
			{
				SetOutOfBounds(true);
				break;
			}

			if (!InAir && !CurrentLogicBlock.CheckElevationDifference(next, dir))
			{
				Roll = 0;
				break;
			}

			CurrentLogicBlock.Exit(this);
			if (Air <= 0 && Roll <= 0)
			{
				break;
			}

			if (InAir)
			{
				Air--;
			}
			else
			{
				Roll--;
			}

			CurrentLogicBlock = next;
			next.Enter(this);

			InAir = Air > 0;
		}
	}

	/// <summary> Stops a playing queue; false when nothing plays. </summary>
	public bool CancelExecution()
	{
		if (!m_IsPlaying)
		{
			return false;
		}

		ClearActions();
		return true;
	}

	public void ForcePosition(ABlock block, bool resetState)
	{
		ClearActions();
		CurrentLogicBlock = block;
		Transform.localPosition = block.BallPosition;
		InAir = false;
		AbsorbMove();
		LastSafeBlock = block;
	}

	public void SetOutOfBounds(bool outOfBounds)
	{
		IsOutOfBounds = outOfBounds;
	}

	public void ClearActiveTrails()
	{
		if (m_Trail != null)
		{
			m_Trail.Clear();
		}
	}

	public void AddAction(ABallAction action)
	{
		m_Actions.Enqueue(action);
		m_IsPlaying = true;
	}

	/// <summary> The ball stops where it is: no air or roll left. </summary>
	public void AbsorbMove()
	{
		Air = 0;
		Roll = 0;
	}

	public void SetVisible(bool visible)
	{
		if (m_Renderer != null)
		{
			m_Renderer.enabled = visible;
		}
	}

	public void SetShadowVisible(bool visible)
	{
		if (m_Shadow != null)
		{
			m_Shadow.SetActive(visible);
		}
	}

	public void Uninitialize()
	{
		ClearActions();
	}

	/// <summary> Drops the queue and shows the ball as an interrupted action may have left it hidden. </summary>
	private void ClearActions()
	{
		m_Actions.Clear();
		m_CurrentAction = null;
		m_IsPlaying = false;
		SetVisible(true);
		SetShadowVisible(true);
	}

	#endregion
}

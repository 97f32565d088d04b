/*
 * Lets the player pick a card from the hand and an aim direction, then raises OnFinished with both
 * when a launch is requested. On entry it binds the touch panel's direction and launch events, the
 * hand's card clicks and the top panel's undo click. Each update also polls the Rewired player for
 * direction, card cycling, undo and launch. If no card is held on entry, the first sorted card is
 * chosen, and each selection updates the touch marker's validity. Leaving clears the card and sets
 * the direction to None.
 */
using UnityEngine;
using LSTools;
using System.Collections.Generic;
using Rewired;
using System;


public class PlaySelectState : AGameState
{
	#region Properties
	private Card m_CurrentCard;
	/// <summary>
	/// Starts at NE, but HandleLeave sets it to None, so later entries begin with no direction.
	/// </summary>
	private EDirection m_CurrentDirection = EDirection.NE;
	#endregion
	
	#region Fields
	private LevelManager m_LevelMgr;
	private UIHandPanel m_HandPanel;
	private UIGameTouchPanel m_TouchPanel;
	#endregion
	
	#region Events
	public readonly AEvent<Card, EDirection> OnFinished = new AEvent<Card, EDirection>();
	public readonly AEvent OnUndoRequested = new AEvent();
	#endregion
	
	#region Initialization/Termination
	public PlaySelectState() : base(EGameStateID.PlaySelect)
	{
	}
	#endregion
	
	#region Update
	protected override void HandleEnter(AState prevState)
	{
		GameUIManager ui = GolfManager.Instance.Game.UI;
		m_HandPanel = ui.HandPanel;
		// On the first entry m_LevelMgr is still null here, so only the direction is stored. On
		// later entries the aim visual is updated but kept hidden because canLaunch is false.
		HandleDirectionSelected(m_CurrentDirection, false);

		m_TouchPanel = ui.TouchPanel;
		m_Binder.Bind<EDirection, bool>(m_TouchPanel.OnDirectionChanged, HandleDirectionSelected);
		m_Binder.Bind(m_TouchPanel.OnAimStarted, HandleAimStarted);
		m_Binder.Bind(m_TouchPanel.OnLaunchRequested, HandleLaunchRequested);

		m_Binder.Bind<Card>(m_HandPanel.OnCardClicked, HandleCardClicked);

		m_Binder.Bind(ui.TopPanel.OnUndoClicked, HandleUndoClicked);


		//auto select
		m_LevelMgr = GolfManager.Instance.Game.LevelMgr;
		// Auto-selects the first sorted card and plays no click sound only when no move has been
		// made yet in the level.
		if (m_LevelMgr != null && m_CurrentCard == null)
		{
			HandleCardClicked(0, m_LevelMgr.TotalMoveCountInLevel == 0);
		}
		
		if (m_TouchPanel != null)
			m_TouchPanel.SetMarkerValid(m_CurrentCard != null);
    }

	protected override void HandleUpdate()
	{
		base.HandleUpdate();
		UpdateInput();
    }
	
	protected override void HandleLeave(AState nextState)
	{
		m_CurrentCard = null;
		m_CurrentDirection = EDirection.None;
		base.HandleLeave(nextState);
	}
	#endregion
	
	#region Input
	private void UpdateInput()
	{
		ControllerType controllerType = InputManager.GetLastActiveControllerType();
		if (controllerType != ControllerType.Custom)
		{
			Player player = InputManager.GetRewiredPlayer();
			UpdateDirectionInput(player, controllerType);
			UpdateCardInput(player);
			UpdateUndoInput(player);
			UpdateExecuteInput(player);
		}
	}
	
	private void UpdateDirectionInput(Player player, ControllerType type)
	{
		if (player != null)
		{
			// A joystick applies the stick reading on every update. Other controllers change
			// direction only on a press, with up, right, down and left giving NW, NE, SE and SW.
			if (type == ControllerType.Joystick)
			{
				EDirection input = InputManager.GetLStickDirection();
				HandleDirectionSelected(input);
			}
			else
			{
				if (player.GetButtonDown(InputManager.ACT_UP))
				{
					HandleDirectionSelected(EDirection.NW);
				}
				else if (player.GetButtonDown(InputManager.ACT_RIGHT))
				{
					HandleDirectionSelected(EDirection.NE);
				}
				else if (player.GetButtonDown(InputManager.ACT_DOWN))
				{
					HandleDirectionSelected(EDirection.SE);
				}
				else if (player.GetButtonDown(InputManager.ACT_LEFT))
				{
					HandleDirectionSelected(EDirection.SW);
				}
			}
		}
	}
	
	private void UpdateCardInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_LB))
				ChangeCardSelection(-1);
			else if (player.GetButtonDown(InputManager.ACT_RB))
				ChangeCardSelection(1);
		}
    }

	private void ChangeCardSelection(int offset)
	{
		// With nothing selected, either shoulder button silently picks the first card.
		if (m_CurrentCard == null)
		{
			HandleCardClicked(0, true);
		}
		else
		{
			if (m_HandPanel != null)
			{
				List<Card> cards = m_HandPanel.SortedCards;
				// Wraps around the hand. With 3 cards, offset -1 from index 0 gives -1 and wraps
				// to 2, and +1 from index 2 gives 3 and wraps to 0. A card missing from the list
				// gives IndexOf -1, so +1 picks 0 and -1 wraps to the last card.
				int index = cards.IndexOf(m_CurrentCard) + offset;
				if (index < 0)
					index = cards.Count - 1;
				else if (index >= cards.Count)
					index = 0;
				
				HandleCardClicked(index, false);
			}
		}
	}
	
	private void UpdateUndoInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_B) || player.GetButtonDown(InputManager.ACT_UNDO))
				HandleUndoClicked();
		}
	}
	
	private void UpdateExecuteInput(Player player)
	{
		if (player != null)
		{
			if (player.GetButtonDown(InputManager.ACT_A))
				HandleLaunchRequested();
		}
	}
	#endregion
	
	#region Misc
	private void CheckCardAutoSelect()
	{
		if (m_LevelMgr != null)
		{
			if (m_LevelMgr.CurrentCards.Count == 1 || CheckIfHandCardsAreIdentical())
				HandleCardClicked(0, false);
		}
	}

	/// <summary>
	/// All hand cards must compare equal to the first under CompareDefault; an empty hand gives
	/// false and any null card ends the match.
	/// </summary>
	private bool CheckIfHandCardsAreIdentical()
	{
		if (m_LevelMgr != null)
		{
			List<Card> cards = m_LevelMgr.CurrentCards;
			if (cards.Count <= 0)
				return false;

			Card baseCard = cards[0];
			for (int i = 1; i < cards.Count; ++i)
			{
				Card card = cards[i];
				if (baseCard == null || card == null || Card.CardSorter.CompareDefault(baseCard, card) != 0)
				{
					return false;
				}
			}
		}

		return true;
	}
	#endregion
	
	#region Callbacks
	/// <summary>
	/// An index outside the sorted list, including 0 on an empty hand, is ignored.
	/// </summary>
	private void HandleCardClicked(int i, bool skipSFX)
	{
		if (m_HandPanel != null)
		{
			List<Card> cards = m_HandPanel.SortedCards;
			if (cards != null && i >= 0 && i < cards.Count)
				HandleCardClicked(cards[i], skipSFX);
		}
	}
	
	private void HandleCardClicked(Card card)
	{
		HandleCardClicked(card, false);
	}

	//will re-click already clicked card
	public void HandleCardClicked(Card card, bool skipSFX)
	{
		// Only a newly chosen card is passed to the hand panel. Clicking the current card again
		// just refreshes the marker below.
		if (card != m_CurrentCard)
		{
			m_CurrentCard   = card;
			m_HandPanel.SelectCard(m_CurrentCard, skipSFX);
		}
		
		if (m_TouchPanel != null)
			m_TouchPanel.SetMarkerValid(m_CurrentCard != null);
    }

	private void HandleDirectionSelected(EDirection dir, bool canLaunch = true)
	{
		m_CurrentDirection = dir;
		
		if (m_LevelMgr != null)
		{
			BallAimVisual visual = m_LevelMgr.CurrentLevel.Ball.AimVisual;
			if (visual != null)
			{
				visual.SetDirection(m_CurrentDirection);
				// The aim visual shows only when launching is allowed and a direction is set.
				visual.SetVisible(canLaunch && !(dir == EDirection.None));
			}
		}
	}
	
	private void HandleUndoClicked()
	{
		OnUndoRequested.Invoke();
	}

	private void HandleAimStarted()
	{
        
    }
	
	private void HandleLaunchRequested()
	{
		// Both a card and a direction are needed to launch. Without either, the hand flashes
		// invalid and the state stays active.
		if (m_CurrentCard != null && m_CurrentDirection != EDirection.None)
		{
			OnFinished.Invoke(m_CurrentCard, m_CurrentDirection);
            VibrationManager.Impact(TapticPlugin.ImpactFeedback.Medium);
        }
		else
		{
			m_HandPanel.FlashInvalid();
		}
	}
    #endregion
}

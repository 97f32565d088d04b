/*
 * Loads a level from its level data: the grid text is parsed into block data with a void border,
 * one block is instantiated per cell from the block list, a second pass runs once every block is
 * placed, then the ball is spawned and a fresh undo stack is started before the card hand is built
 * from the card string. The cards, the executing card and the undo entries are shared state.
 * Callers change them through AddCard, RemoveCard, SetCurrentExecutedCard, AddUndo and
 * UndoLastMove, each of which raises its matching event. UnloadLevel destroys the blocks and ball
 * and removes every card before raising OnLevelUnloaded. Debug console commands are added on
 * initialization and removed on uninitialization.
 */
using LSTools;
using ProceduralLevel.PowerConsole;
using ProceduralLevel.PowerConsole.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class LevelManager : AModule
{
	[SerializeField] private LevelList m_LevelList;
	[SerializeField] private BlockList m_BlockList;
    [SerializeField] private LevelSelectData m_LevelSelectData;

    [Space]
	[SerializeField] private Ball m_BallPrefab;
	[SerializeField] private ABlock m_VoidBlockPrefab;

    /// <summary>
    /// Counts reloads since the last LoadLevel that was not a reload, and is reported as
    /// restart_count.
    /// </summary>
    private int m_LevelRestartCount = 0;

	public readonly AEvent<Level> OnLevelLoaded = new AEvent<Level>();
	public readonly AEvent OnLevelUnloaded = new AEvent();
	public readonly AEvent<Card> OnCardAdded = new AEvent<Card>();
	public readonly AEvent<Card, bool> OnCardRemoved = new AEvent<Card, bool>();
	public readonly AEvent<Card> OnCurrentExecutedCardSet = new AEvent<Card>();
	public readonly AEvent<UndoData> OnUndoPerformed = new AEvent<UndoData>();
	public readonly AEvent OnUndoStackUpdated = new AEvent();


	/// <summary>
	/// The ID the next generated card receives; GenerateCards resets it to 0 and increments it once
	/// per card.
	/// </summary>
	public int LastAddedCardID = 0;

	public LevelList LevelList => m_LevelList;
	public BlockList BlockList => m_BlockList;
	public LevelSelectData LevelSelectData => m_LevelSelectData;

    public Level CurrentLevel { get; private set; }

	public Card CurrentExecutedCard { get; private set; }
	public List<Card> CurrentCards { get; private set; }

	public Stack<UndoData> CurrentUndoStack { get; private set; }

	public float LevelLoadTimeStamp { get; private set; }
	public int TotalMoveCountInLevel { get; private set; }

	private const char NEW_LINE_DELIMITER = '\n';
	private const char COLUMN_DELIMITER = ';';
	private const char ITEM_DELIMITER = ',';

	public const int DEFAULT_CARD_POS = -1;

	private LoadLevelCommand m_LoadLevelCommand;
	private ListLevelsCommand m_ListLevelsCommand;
	private MoveBallCommand m_MoveBallCommand;
	private AddCardCommand m_AddCardCommand;

	protected override void HandleInitialization()
	{
		// Created here so that ClearCards and AddCard have a list before any level has been
		// loaded.
		CurrentCards = new List<Card>();
		InitializeDebug();
	}

	protected override void HandleUninitialization()
	{
		UninitializeDebug();
        // Passing false means this unload is not counted as a restart and uses the deferred
        // Destroy.
        UnloadLevel(false, false);
    }

	/// <summary>
	/// With null data nothing is generated, yet OnLevelLoaded still fires with whatever
	/// CurrentLevel holds (null after an unload). On a reload the restart count and timestamp are
	/// kept, so analytics cover every attempt.
	/// </summary>
	public void LoadLevel(LevelData data, bool isReloading)
	{
        if (data != null)
        {
			GenerateLevel(data);
			GenerateCards(data.Cards);
		}

        if (!isReloading)
        {
		    m_LevelRestartCount = 0;
            LevelLoadTimeStamp = Time.time;
        }

		OnLevelLoaded.Invoke(CurrentLevel);
	}

	public void UnloadLevel(bool isReloading, bool forceUnload = false)
	{
		if (isReloading)
		{
		    // The restart is counted before clearing, so a reload followed by LoadLevel(data,
		    // true) reports the attempt in GetCurrentLevelAnalyticsData.
		    m_LevelRestartCount ++;
		}

        ClearLevel(forceUnload);
        ClearCards(true);
        OnLevelUnloaded.Invoke();
	}

    public void SetCurrentLevelCompleted()
    {
        if (CurrentLevel != null)
        {
			CurrentLevel.SetCompleted(true);
        }
    }

	public void AddCard(Card card)
	{
		// A card already in the hand is ignored and raises no event, so UndoLastMove can safely
		// return a card that is still present.
		if (!CurrentCards.Contains(card))
		{
			CurrentCards.Add(card);
            OnCardAdded.Invoke(card);
		}
	}

    public void RemoveCard(Card card, bool force = false)
    {
		// The executed card is unset before removal, so OnCardRemoved listeners already see no
		// executed card pointing at the removed one.
		if (CurrentExecutedCard == card)
		{
			CurrentExecutedCard = null;
			OnCurrentExecutedCardSet.Invoke(CurrentExecutedCard);
		}

		if (CurrentCards.Remove(card))
        {
			OnCardRemoved.Invoke(card, force);
		}
    }

	public void ClearCards(bool force)
	{
		if (CurrentCards != null)
		{
			// Works on a copy because RemoveCard shrinks CurrentCards; walking the live list while
			// removing would skip entries.
			var cards = new Card[CurrentCards.Count];
			CurrentCards.CopyTo(cards);
			for (int i = 0; i < cards.Length; i++)
			{
				var card = cards[i];
				RemoveCard(card, force);
			}
		}

        // Set directly without an event, because RemoveCard has already raised
        // OnCurrentExecutedCardSet if the executed card was in the hand.
        CurrentExecutedCard = null;
	}

	public void SetCurrentExecutedCard(Card card)
	{
        CurrentExecutedCard = card;
        OnCurrentExecutedCardSet.Invoke(CurrentExecutedCard);
    }

	/// <summary>
	/// TotalMoveCountInLevel only grows, while the stack shrinks on undo; after 3 moves and 1 undo
	/// the analytics give moves 2 and moves_total 3.
	/// </summary>
	public void AddUndo(UndoData undo)
	{
		TotalMoveCountInLevel ++;
		CurrentUndoStack.Push(undo);
        OnUndoStackUpdated.Invoke();
	}

	public void UndoLastMove()
	{
        // Expects a loaded level, since CurrentLevel.Ball is read; an empty stack only plays the
        // invalid-button sound.
        if (CurrentUndoStack.Count > 0)
		{
            var ball = CurrentLevel.Ball;

            var undo = CurrentUndoStack.Pop();
		    // Restoring the move puts the ball back, clears its out-of-bounds flag and trails,
		    // resets the level, and returns the card played to the hand.
		    ball.ForcePosition(undo.PrevPosition, true);
            ball.SetOutOfBounds(false);
		    ball.ClearActiveTrails();
		    CurrentLevel.Reset();
		    AddCard(undo.Card); 
		    OnUndoStackUpdated.Invoke();
		    OnUndoPerformed.Invoke(undo);
            GolfManager.PlaySFX(ESFXType.Undo);
        }
        else
        {
            GolfManager.PlaySFX(ESFXType.ButtonInvalid);
        }
    }

    public LevelData GetPrevLevel()
    {
        LevelData data = null;
        if (m_LevelSelectData != null)
        {
            // Expects a loaded level whenever select data is assigned, because CurrentLevel.Data
            // is read.
            data = m_LevelSelectData.GetPrevLevel(CurrentLevel.Data);
        }
        return data;
    }

    public LevelData GetNextLevel()
    {
        LevelData data = null;
        if (m_LevelSelectData != null)
        {
            data = m_LevelSelectData.GetNextLevel(CurrentLevel.Data);
        }
        return data;
    }

    public LevelData GetNextBaseLevel()
    {
        LevelData data = null;
        if (m_LevelSelectData != null)
        {
            data = m_LevelSelectData.GetNextBaseLevel(CurrentLevel.Data);
        }
        return data;
    }

    public WorldData GetNextWorld(WorldData data)
    {
        WorldData worldData = null;
        if (m_LevelSelectData != null)
        {
            // A null argument means the current level's world; the result is null when that world
            // is last or is not listed.
            if (data == null && CurrentLevel != null)
            {
                data = m_LevelSelectData.GetWorld(CurrentLevel.Data);
            }
            worldData = m_LevelSelectData.GetNextWorld(data);
        }
        return worldData;
    }

    private void GenerateLevel(LevelData levelData)
	{
		var rawBlockData = ParseLevelData(levelData.Level);

		CurrentLevel = new Level
		{
			Blocks = new ABlock[rawBlockData.GetLength(0), rawBlockData.GetLength(1)]
        };

        CurrentLevel.Initialize(levelData);

        for (int y = 0; y < CurrentLevel.YSize; y++)
		{
			for (int x = 0; x < CurrentLevel.XSize; x++)
			{
				var data = rawBlockData[x, y];
				// The block data type is an index into m_BlockList, which picks the prefab for the
				// cell.
				var prefab = m_BlockList[data.Type];
				var block = Instantiate(prefab, Transform);
				block.Initialize(data, CurrentLevel);
				CurrentLevel.SetBlock(block, x, y);
			}
		}

		// Runs as a separate pass, so every block is already set in CurrentLevel before any
		// SecondInitialization call.
		for (int y = 0; y < CurrentLevel.YSize; y++)
		{
			for (int x = 0; x < CurrentLevel.XSize; x++)
			{
				ABlock block = CurrentLevel.Blocks[x, y];
				block.SecondInitialization();
			}
		}

		var ball = Instantiate(m_BallPrefab, Transform);
		CurrentLevel.SetBall(ball);

		// Each generated level gets its own undo stack and a move count of zero.
		CurrentUndoStack = new Stack<UndoData>();
        TotalMoveCountInLevel = 0;
	}

	/// <summary>
	/// The layout is "air,roll;air,roll;...". A missing field stays 0, and an item that is not
	/// a number makes int.Parse throw. IDs count up from 0 in the order the cards are listed.
	/// </summary>
	private void GenerateCards(string cardData)
	{
		LastAddedCardID = 0;
		CurrentCards = new List<Card>();

		// Empty entries are dropped, so a trailing ';' or ';;' produces no card.
		var cardsSplit = cardData.Split(COLUMN_DELIMITER, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < cardsSplit.Length; i++)
		{
            int air = 0;
            int roll = 0;
			var split = cardsSplit[i].Split(ITEM_DELIMITER);
			if (split.Length > 0)
			{
				air = int.Parse(split[0]);
			}
			if (split.Length > 1)
            {
                roll = int.Parse(split[1]);
            }
			// Example: "2,1;0,3" yields Card(0, 2, 1) and Card(1, 0, 3), leaving LastAddedCardID
			// at 2.
			var card = new Card(LastAddedCardID++, air, roll);
			AddCard(card);
		}
	}

	private BlockData[,] ParseLevelData(string levelData)
	{
		// Blank lines are dropped, so a trailing newline adds no row.
		var rows = levelData
			.Split(NEW_LINE_DELIMITER)
			.Where(s => !string.IsNullOrEmpty(s))
			.ToList();

		// The width is the first row's cell count plus one void column on each side; for 3 rows of
		// 4 cells this gives rowLength 6, and with two void rows colLength 5. At least one
		// non-empty row is required.
		int rowLength = rows[0].Split(COLUMN_DELIMITER).Length + 2;

        // The void type is the void prefab's index in the block list written as text; IndexOf
        // gives -1 if the prefab is not listed.
        string voidBlockType = m_BlockList.Blocks.IndexOf(m_VoidBlockPrefab).ToString();
		
		StringBuilder sb = new StringBuilder();
		// Each void border cell carries the void type and -6 as its second item.
		sb.Append(voidBlockType).Append(ITEM_DELIMITER).Append(-6);
		sb.Append(COLUMN_DELIMITER);
		string voidElement = sb.ToString();

        sb.Remove(0, sb.Length);

		// The void row ends in ';', so splitting it gives rowLength + 1 fields; with the two cells
		// added below that is rowLength + 3, and the clamp trims it back to rowLength.
		for (int i = 0; i < rowLength; i++)
		{
			sb.Append(voidElement);
		}

		string voidRow = sb.ToString();

		rows.Insert(0, voidRow);
		rows.Add(voidRow);

		int colLength = rows.Count;

		var data = new BlockData[rowLength, colLength];
		for (int y = 0; y < colLength; y++)
		{
            var cols = rows[y].Split(COLUMN_DELIMITER).ToList();
            // Side padding cells carry only the type, without the -6 item used in the void rows.
            cols.Insert(0, voidBlockType);
            cols.Add(voidBlockType);
            int length = cols.Count;
            // Longer rows are cut to rowLength; shorter rows leave their last array cells
            // unassigned.
            length = length < rowLength ? length : rowLength;

			for (int x = 0; x < length; x++)
			{
				var split = cols[x].Split(ITEM_DELIMITER);

				var blockData = new BlockData(x, y, split);
				data[x, y] = blockData;
			}
		}

		return data;
	}

	private void ClearLevel(bool forceClear = false)
	{
        // Each block and the ball are uninitialized before destruction; forceClear uses
        // DestroyImmediate so objects go at once instead of at the end of the frame.
        if (CurrentLevel != null)
		{
			for (int y = 0; y < CurrentLevel.YSize; y++)
			{
				for (int x = 0; x < CurrentLevel.XSize; x++)
				{
					var block = CurrentLevel.Blocks[x, y];
					if (block != null)
					{
						block.Uninitialize();

						if (!forceClear)
						{
							Destroy(block.gameObject);
						}
						else
						{
							DestroyImmediate(block.gameObject);
						}
					}
				}
			}

            var ball = CurrentLevel.Ball;
            if (ball != null)
            {
                ball.Uninitialize();

                if (!forceClear)
                {
                    Destroy(ball.gameObject);
                }
                else
                {
                    DestroyImmediate(ball.gameObject);
                }
            }
        }

        // The level reference is dropped even when it was already null; the undo stack is emptied
        // but kept.
        CurrentLevel = null;

		if (CurrentUndoStack != null)
			CurrentUndoStack.Clear();
	}

    public Dictionary<string, object> GetCurrentLevelAnalyticsData()
    {
        // Needs a level to have been generated once so CurrentUndoStack exists; time counts from
        // the last non-reload load.
        float elapsedSeconds = Time.time - LevelLoadTimeStamp;

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("seconds_played", elapsedSeconds);
        dict.Add("moves", CurrentUndoStack.Count);
        dict.Add("moves_total", TotalMoveCountInLevel);
        dict.Add("restart_count", m_LevelRestartCount);

        return dict;
    }

	private void InitializeDebug()
	{
		var console = GolfManager.Instance.Game.ConsoleView.Console;

		// Without a console no commands are created, and UninitializeDebug then finds all four
		// fields null.
		if (console != null)
		{
			m_LoadLevelCommand = new LoadLevelCommand(console);
			console.AddCommand(m_LoadLevelCommand);

			m_ListLevelsCommand = new ListLevelsCommand(console);
			console.AddCommand(m_ListLevelsCommand);

			m_MoveBallCommand = new MoveBallCommand(console);
			console.AddCommand(m_MoveBallCommand);

			m_AddCardCommand = new AddCardCommand(console);
			console.AddCommand(m_AddCardCommand);
		}
	}

	private void UninitializeDebug()
	{
		// Each command is removed from the console it was created with, and its field is nulled so
		// a second call does nothing.
		if (m_LoadLevelCommand != null)
		{
			m_LoadLevelCommand.Console.RemoveCommand(m_LoadLevelCommand);
			m_LoadLevelCommand = null;
		}

        if (m_ListLevelsCommand != null)
        {
            m_ListLevelsCommand.Console.RemoveCommand(m_ListLevelsCommand);
            m_ListLevelsCommand = null;
        }

        if (m_MoveBallCommand != null)
        {
            m_MoveBallCommand.Console.RemoveCommand(m_MoveBallCommand);
            m_MoveBallCommand = null;
        }

        if (m_AddCardCommand != null)
        {
            m_AddCardCommand.Console.RemoveCommand(m_AddCardCommand);
            m_AddCardCommand = null;
        }
    }
}

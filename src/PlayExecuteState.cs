/*
 * Carries out one chosen card move. The card and direction come in through SetAction before entry;
 * on entry the aim visual is hidden, an undo record is stored and the ball is launched. When the
 * ball's action queue finishes, the card is removed and OnFinished is raised. Undo, from the top
 * panel or the B or undo actions, takes effect only if the ball accepts cancelling. In that case
 * the card is removed with the true flag and OnUndoRequested is raised.
 */
using UnityEngine;
using LSTools;
using Rewired;

public class PlayExecuteState : AGameState
{
    #region Fields
    private Card m_Card;
    private EDirection m_Direction;
    private Ball m_Ball;
    private LevelManager m_LevelMgr;
    private UITopPanel m_TopPanel;
    #endregion

    #region Events
    public readonly AEvent OnFinished = new AEvent();
    public readonly AEvent OnUndoRequested = new AEvent();
    #endregion

    #region Initialization/Termination
    public PlayExecuteState() : base(EGameStateID.PlayExecute)
    {

    }
    #endregion

    #region Update
    protected override void HandleEnter(AState prevState)
    {
        // The level manager is fetched once and kept, while the ball is read again from the
        // current level on every entry.
        if (m_LevelMgr == null)
            m_LevelMgr = GolfManager.Instance.Game.LevelMgr;
        m_Ball = m_LevelMgr.CurrentLevel.Ball;

        GameUIManager ui = GolfManager.Instance.Game.UI;
        if (ui != null)
        {
            m_TopPanel = ui.TopPanel;
            if (m_TopPanel != null)
                m_Binder.Bind(m_TopPanel.OnUndoClicked, HandleUndoClicked);

            UIGameTouchPanel touchPanel = ui.TouchPanel;
            // The touch marker is set invalid while the move plays.
            if (touchPanel != null)
                touchPanel.SetMarkerValid(false);
        }

        Execute();
    }

    protected override void HandleUpdate()
    {
        base.HandleUpdate();
        UpdateInput();
    }

    protected override void HandleLeave(AState nextState)
    {
        m_Card = null;
        m_Direction = EDirection.None;
        if (m_TopPanel != null)
            m_Binder.Unbind(m_TopPanel.OnUndoClicked, HandleUndoClicked);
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
            UpdateUndoInput(player);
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
    #endregion

    #region Misc
    public void SetAction(Card card, EDirection dir) { m_Card = card; m_Direction = dir; }

    private void Execute()
    {
        BallAimVisual visual = m_Ball.AimVisual;
        if (visual != null)
            visual.SetVisible(false);

        // The record pairs the ball's block before launch with the card, so it is built before
        // Launch runs.
        UndoData undoData = new UndoData(m_Ball.CurrentLogicBlock, m_Card);
        m_LevelMgr.SetCurrentExecutedCard(m_Card);
        m_LevelMgr.AddUndo(undoData);

        // Bound before Launch, so a queue that finishes during the call still reaches
        // HandleAnimationFinished.
        m_Binder.Bind(m_Ball.OnActionQueueFinished, HandleAnimationFinished);
        m_Ball.Launch(m_Card, m_Direction);
    }
    #endregion

    #region Callbacks
    private void HandleAnimationFinished()
    {
        // Unbinding first keeps a later queue finish from removing a card again.
        m_Binder.Unbind(m_Ball.OnActionQueueFinished, HandleAnimationFinished);
        m_LevelMgr.RemoveCard(m_Card);
        OnFinished.Invoke();
    }

    private void HandleUndoClicked()
    {
        // When CancelExecution returns false, the undo press does nothing and the move plays on.
        if (m_Ball.CancelExecution())
        {
            m_LevelMgr.RemoveCard(m_Card, true);
            OnUndoRequested.Invoke();
        }
    }
	#endregion
}

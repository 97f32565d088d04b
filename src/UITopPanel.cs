/*
 * Forwards the back, restart and undo buttons as argument-free events for game states to bind. The
 * buttons hold no game logic here, and all three must be assigned, since Initialize binds them
 * without checks.
 */
using SolneVel;
using UnityEngine;

public class UITopPanel : AUIPanel
{
    public readonly AEvent              OnBackClicked = new AEvent();
    public readonly AEvent              OnRestartClicked = new AEvent();
    public readonly AEvent              OnUndoClicked = new AEvent();

    [SerializeField]
    private UIButton                    m_BackButton = null;

    [SerializeField]
    private UIButton                    m_RestartButton = null;

    [SerializeField]
    private UIButton                    m_UndoButton = null;

    public override void Initialize()
    {
        base.Initialize();

        m_Binder.Bind<UIButton>(m_BackButton.OnClick, button => OnBackClicked.Invoke());
        m_Binder.Bind<UIButton>(m_RestartButton.OnClick, button => OnRestartClicked.Invoke());
        m_Binder.Bind<UIButton>(m_UndoButton.OnClick, button => OnUndoClicked.Invoke());
    }
}

/*
 * Confirmation panel with two buttons: Initialize binds Yes clicks to OnYesRequested and No clicks
 * to OnNoRequested, and every HandleShow makes the Yes button the event system's selected object.
 */
using SolneVel;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIYesNoPanel : AUIPanel
{
    public readonly AEvent              OnYesRequested = new AEvent();
    public readonly AEvent              OnNoRequested = new AEvent();

    [SerializeField]
    private UIButton                    m_YesButton = null;

    [SerializeField]
    private UIButton                    m_NoButton = null;

    protected override bool             m_InitializeVisible => false;

    public override void Initialize()
    {
        base.Initialize();

        m_Binder.Bind<UIButton>(m_YesButton.OnClick, button => OnYesRequested.Invoke());
        m_Binder.Bind<UIButton>(m_NoButton.OnClick, button => OnNoRequested.Invoke());
    }

    protected override void HandleShow()
    {
        base.HandleShow();

        // With no current event system, the panel shows with nothing selected.
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(m_YesButton.gameObject);
        }
    }
}

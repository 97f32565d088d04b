/*
 * Starts hidden, and its clear save button raises OnClearSaveRequested.
 */
using SolneVel;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMenuOptionsPanel : AUIPanel
{
    public readonly AEvent              OnClearSaveRequested = new AEvent();

    [SerializeField]
    private UIButton                    m_ClearSaveButton = null;

    protected override bool             m_InitializeVisible => false;

    public override void Initialize()
    {
        base.Initialize();

        m_Binder.Bind<UIButton>(m_ClearSaveButton.OnClick, button => OnClearSaveRequested.Invoke());
    }

    public void ResetSelectionToClearSave()
    {
        // Without a current EventSystem the selection is left unchanged; otherwise gamepad
        // navigation resumes from the clear save button.
        if (EventSystem.current != null)
        {
            EventSystem.current.SetSelectedGameObject(m_ClearSaveButton.gameObject);
        }
    }
}

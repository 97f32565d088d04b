/*
 * Shows a yes/no panel and turns the player's answer into OnYesRequested or OnNoRequested for the
 * owning flow. Panel clicks, the A and B actions, and Escape all feed the same two handlers, and
 * each handler plays a click sound before raising its event. Input is ignored on the first update
 * after entering.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

using LSTools;

/// <summary>
/// Prompts the player to confirm clearing campaign progress
/// </summary>
public class MenuClearSaveState : AGameState
{
    private UIYesNoPanel m_Panel;

    public readonly AEvent OnYesRequested = new AEvent();
    public readonly AEvent OnNoRequested = new AEvent();

    private bool m_OneFrameInputWaitFinished;
    public MenuClearSaveState() : base(EGameStateID.MenuClearSave)
    {

    }

    protected override void HandleEnter(AState prevState)
    {
        // Reset on every entry, so the skip applies to the first frame of every visit and not only
        // the first one.
        m_OneFrameInputWaitFinished = false;

        m_Panel = GolfManager.Instance.Menu.UI.ClearSavePanel;

        if(m_Panel != null)
        {
            m_Binder.Bind(m_Panel.OnYesRequested, HandleYesRequested);
            m_Binder.Bind(m_Panel.OnNoRequested, HandleNoRequested);

            m_Panel.Show();
        }
        else
        {
            // With no panel to show, the prompt answers No at once, so the owner can move on
            // without getting stuck here.
            OnNoRequested.Invoke();
        }
    }

    protected override void HandleUpdate()
    {
        base.HandleUpdate();

        // The first update after entry skips input. A button press still reported on the entry
        // frame is therefore not taken as an answer.
        if(m_OneFrameInputWaitFinished)
        {
            UpdateInput();
        }

        m_OneFrameInputWaitFinished = true;
    }

    protected override void HandleLeave(AState nextState)
    {
        if(m_Panel != null)
        {
            m_Panel.Hide();
        }

        base.HandleLeave(nextState);
    }

    private void UpdateInput()
    {
        // The A and B actions count only when the last controller was not a joystick. A is checked
        // first, so it wins if both are pressed.
        if(InputManager.GetLastActiveControllerType() != ControllerType.Joystick)
        {
            Player player = InputManager.GetRewiredPlayer();

            if(player != null)
            {
                if(player.GetButtonDown(InputManager.ACT_A))
                {
                    HandleYesRequested();
                }
                else if(player.GetButtonDown(InputManager.ACT_B))
                {
                    HandleNoRequested();
                }
            }
        }        

        // Escape is checked apart from the controller test and always answers No.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            HandleNoRequested();
        }
    }

    private void HandleYesRequested()
    {
        GolfManager.PlaySFX(ESFXType.ButtonClick);

        OnYesRequested.Invoke();
    }

    private void HandleNoRequested()
    {
        GolfManager.PlaySFX(ESFXType.ButtonClick);

        OnNoRequested.Invoke();
    }
}

/*
 * Shows the info popup panel and reports Back to the owning flow through OnBackRequested. Back
 * comes from the panel's back button or the Escape key, with Escape ignored on the first update
 * after entering. The store button opens a store page chosen by platform and does not leave the
 * state.
 */
using LSTools;
using UnityEngine;

public class MenuInbentoState : AGameState
{
    private const string PLAYSTORE_URL = "market://details?id=com.example.puzzlegame";
    private const string APPSTORE_URL = "itms-apps://itunes.apple.com/app/id0000000000";

    private UIInbentoPanel m_Panel;
    private bool m_OneFrameInputWaitFinished;

    public readonly AEvent OnBackRequested = new AEvent();

    public MenuInbentoState() : base(EGameStateID.MenuInbento)
    {
    }

    protected override void HandleEnter(AState prevState)
    {
        // Reset on every entry, so Escape is ignored on the first update of each visit.
        m_OneFrameInputWaitFinished = false;

        m_Panel = GolfManager.Instance.Menu.UI.InbentoPanel;

        m_Binder.Bind(m_Panel.OnBackRequested, HandleBackRequested);
        m_Binder.Bind(m_Panel.OnStoreRequested, HandleStoreRequested);

        m_Panel.Show();
    }

    protected override void HandleUpdate()
    {
        base.HandleUpdate();

        //Outside of game window workaround
        if(m_OneFrameInputWaitFinished)
        {
            UpdateInput();
        }

        m_OneFrameInputWaitFinished = true;
    }

    protected override void HandleLeave(AState nextState)
    {
        // Hides the panel that the last HandleEnter resolved.
        m_Panel.Hide();

        base.HandleLeave(nextState);
    }

    private void UpdateInput()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            HandleBackRequested();
        }
    }

    private void HandleBackRequested()
    {
        GolfManager.PlaySFX(ESFXType.ButtonClick);

        OnBackRequested.Invoke();
    }

    private void HandleStoreRequested()
    {
        GolfManager.PlaySFX(ESFXType.ButtonClick);
        // iPhone players get the iOS store address, and every other platform gets the other
        // address.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? APPSTORE_URL : PLAYSTORE_URL);
    }
}

using SolneVel;
using UnityEngine;

public abstract class AUIMainMenuPanel : AUIPanel
{
    public readonly AEvent              OnLevelSelectRequested = new AEvent();
    public readonly AEvent              OnOptionsRequested = new AEvent();
    public readonly AEvent              OnCreditsRequested = new AEvent();
    public readonly AEvent              OnInbentoPopupRequested = new AEvent();

    [SerializeField]
    private UIMainMenuSideButton        m_ButtonTemplate = null;

    [SerializeField]
    protected RectTransform             m_ButtonDir = null;

    [Space]
    [SerializeField]
    private UIMainMenuSideButtonData    m_LevelSelectData = null;

    [SerializeField]
    private UIMainMenuSideButtonData    m_OptionsData = null;

    [SerializeField]
    private UIMainMenuSideButtonData    m_CreditsData = null;

    [SerializeField]
    private UIMainMenuSideButtonData    m_InbentoData = null;

    private UIMainMenuSideButton        m_LevelSelectButton;
    private UIMainMenuSideButton        m_OptionsButton;

    public override void Initialize()
    {
        base.Initialize();

        m_ButtonTemplate.gameObject.SetActive(false);
        InitializeButtons();
    }

    protected virtual void InitializeButtons()
    {
        m_LevelSelectButton = InstantiateButton(m_LevelSelectData, OnLevelSelectRequested.Invoke);
        m_OptionsButton = InstantiateButton(m_OptionsData, OnOptionsRequested.Invoke);
        InstantiateButton(m_CreditsData, OnCreditsRequested.Invoke);
        InstantiateButton(m_InbentoData, OnInbentoPopupRequested.Invoke);
    }

    protected UIMainMenuSideButton InstantiateButton(UIMainMenuSideButtonData data, System.Action onClick)
    {
        UIMainMenuSideButton button = Instantiate(m_ButtonTemplate, m_ButtonDir);
        button.Initialize();
        button.SetData(data);
        button.gameObject.name = data.name;
        m_Binder.Bind<UIButton>(button.OnClick, clicked =>
        {
            GolfManager.PlaySFX(ESFXType.ButtonClick);
            onClick();
        });
        button.gameObject.SetActive(true);
        return button;
    }

    public void SetLevelSelectButtonVisible()
    {
        m_LevelSelectButton.gameObject.SetActive(true);
        m_OptionsButton.gameObject.SetActive(false);
    }

    public void SetOptionsButtonVisible()
    {
        m_LevelSelectButton.gameObject.SetActive(false);
        m_OptionsButton.gameObject.SetActive(true);
    }
}

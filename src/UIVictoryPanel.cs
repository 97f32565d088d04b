/*
 * Starts hidden and forwards its Next and Level Select buttons as events, which PlayVictoryState
 * binds on enter. Both buttons must be assigned.
 */
using SolneVel;
using UnityEngine;

public class UIVictoryPanel : AUIPanel
{
    public readonly AEvent              OnNextClicked = new AEvent();
    public readonly AEvent              OnLevelSelectClicked = new AEvent();

    [SerializeField]
    private UIButton                    m_NextButton = null;

    [SerializeField]
    private UIButton                    m_LevelSelectButton = null;

    protected override bool             m_InitializeVisible => false;

    public override void Initialize()
    {
        base.Initialize();

        m_Binder.Bind<UIButton>(m_NextButton.OnClick, button => OnNextClicked.Invoke());
        m_Binder.Bind<UIButton>(m_LevelSelectButton.OnClick, button => OnLevelSelectClicked.Invoke());
    }
}

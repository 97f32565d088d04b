/*
 * Starts hidden and forwards its back and store buttons as argument-free events. Both buttons must
 * be assigned, since Initialize binds them without checks.
 */
using SolneVel;
using UnityEngine;

public class UIInbentoPanel : AUIPanel
{
    public readonly AEvent              OnBackRequested = new AEvent();
    public readonly AEvent              OnStoreRequested = new AEvent();

    [SerializeField]
    private UIButton                    m_BackButton = null;

    [SerializeField]
    private UIButton                    m_StoreButton = null;

    protected override bool             m_InitializeVisible => false;

    public override void Initialize()
    {
        base.Initialize();

        m_Binder.Bind<UIButton>(m_BackButton.OnClick, button => OnBackRequested.Invoke());
        m_Binder.Bind<UIButton>(m_StoreButton.OnClick, button => OnStoreRequested.Invoke());
    }
}

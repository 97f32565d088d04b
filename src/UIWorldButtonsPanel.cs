/*
 * Builds one button per world from a hidden template and highlights the current world by scale. A
 * world button click goes through RequestWorld, which updates CurrentWorld and the highlight and
 * may raise OnWorldRequested. The prev and next buttons only raise events, leaving the choice of
 * world to listeners.
 */
using System.Collections.Generic;
using SolneVel;
using UnityEngine;

public class UIWorldButtonsPanel : AUIBehaviour
{
    public readonly AEvent<WorldData>   OnWorldRequested = new AEvent<WorldData>();
    public readonly AEvent              OnPrevWorldRequested = new AEvent();
    public readonly AEvent              OnNextWorldRequested = new AEvent();

    public WorldData                    CurrentWorld { get; private set; }

    [SerializeField]
    private UIGolfButton                m_ButtonTemplate = null;

    [SerializeField]
    private RectTransform               m_ButtonDir = null;

    [SerializeField]
    private UIButton                    m_PrevButton = null;

    [SerializeField]
    private UIButton                    m_NextButton = null;

    private readonly Dictionary<UIButton, WorldData>    m_Buttons = new Dictionary<UIButton, WorldData>();
    /// <summary>
    /// Its own binder, as AUIBehaviour has none. Uninitialize releases the world buttons and the
    /// arrow buttons alike.
    /// </summary>
    private readonly AEventBinder       m_Binder = new AEventBinder();

    private const float                 HIGHLIGHT_SCALE = 1.2f;

    public override void Initialize()
    {
        base.Initialize();

        m_ButtonTemplate.gameObject.SetActive(false);
        m_Binder.Bind<UIButton>(m_PrevButton.OnClick, button => OnPrevWorldRequested.Invoke());
        m_Binder.Bind<UIButton>(m_NextButton.OnClick, button => OnNextWorldRequested.Invoke());
    }

    public override void Uninitialize()
    {
        m_Binder.Unbind();
        base.Uninitialize();
    }

    public void LoadWorlds(LevelSelectData data)
    {
        for (int i = 0; i < data.Worlds.Count; i++)
        {
            WorldData world = data.Worlds[i];
            // Null entries get no button.
            if (world != null)
            {
                UIGolfButton button = Instantiate(m_ButtonTemplate, m_ButtonDir);
                button.gameObject.name = world.Name;
                button.Initialize();
                m_Binder.Bind<UIButton>(button.OnClick, HandleWorldButtonClicked);
                button.gameObject.SetActive(true);
                m_Buttons[button] = world;
            }
        }
    }

    public void RequestWorld(WorldData world, bool callback)
    {
        CurrentWorld = world;
        foreach (KeyValuePair<UIButton, WorldData> pair in m_Buttons)
        {
            // The matching button grows to 1.2, and the others return to 1.
            pair.Key.Transform.localScale = Vector3.one * (pair.Value == world ? HIGHLIGHT_SCALE : 1f);
        }

        // With callback false, a caller can sync the highlight without raising OnWorldRequested.
        if (callback)
        {
            OnWorldRequested.Invoke(world);
        }
    }

    private void HandleWorldButtonClicked(UIButton button)
    {
        GolfManager.PlaySFX(ESFXType.ButtonClick);
        // The button is always a key here, since only buttons made by LoadWorlds bind this
        // handler.
        RequestWorld(m_Buttons[button], true);
    }
}

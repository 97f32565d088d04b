/*
 * Builds one clickable button per level of a world from a hidden template and keeps the buttons in
 * a map keyed by level. It re-raises the buttons' select, hover and request events as its own
 * events. LoadWorldLevels first tears down the previous set. It then clones the template under the
 * button parent, binds three handlers per clone through a shared binder and registers each clone.
 * Initialize must run before loading, so the template itself stays hidden while its clones are
 * switched on. Select and hover play a sound and re-raise the event only when the sender is a
 * level button.
 */
using System.Collections.Generic;
using SolneVel;
using UnityEngine;

public class UILevelButtonsPanel : AUICarouselElement
{
    public readonly AEvent<UILevelButton> OnLevelButtonSelected = new AEvent<UILevelButton>();
    public readonly AEvent<UILevelButton> OnLevelButtonHovered = new AEvent<UILevelButton>();
    public readonly AEvent<LevelData> OnLevelRequested = new AEvent<LevelData>();

    /// <summary>
    /// Keyed by level asset. A level listed twice in one world makes Add throw, because Dictionary
    /// rejects duplicate keys.
    /// </summary>
    private Dictionary<LevelData, UILevelButton> m_ActiveButtons = new Dictionary<LevelData,UILevelButton>();
    private readonly AEventBinder             m_Binder = new AEventBinder();

    [SerializeField]
    private UILevelButton m_ButtonTemplate = null;
    
    [SerializeField]
    private RectTransform m_ButtonDir = null;

    private void OnDestroy()
    {
        m_Binder.Unbind();
    }

    public override void Initialize()
    {
        base.Initialize();

        m_ButtonTemplate.gameObject.SetActive(false);
    }

    public void LoadWorldLevels(LevelSelectData selectData, WorldData worldData)
    {
        // Clearing first means a second call replaces the buttons of the previous world rather
        // than adding to them.
        ClearList();

        if (worldData != null)
        {
            for (int i = 0; i < worldData.Levels.Count; i++)
            {
                LevelData curr = worldData.Levels[i];
                if (curr != null)
                {
                    var newButton = Instantiate(m_ButtonTemplate, m_ButtonDir);

                    newButton.Initialize();
                    newButton.SetLevel(curr);

                    m_Binder.Bind<UIButton>(newButton.OnSelected, HandleLevelButtonSelected);
                    m_Binder.Bind<UIButton>(newButton.OnEnter, HandleLevelButtonHovered);
                    m_Binder.Bind<LevelData>(newButton.OnLevelRequested, HandleLevelRequested);
                    newButton.gameObject.SetActive(true);
                    m_ActiveButtons.Add(curr, newButton);
                }
            }
        }
    }

    public UILevelButton GetLevelButton(LevelData level)
    {
        if (m_ActiveButtons.ContainsKey(level))
            return m_ActiveButtons[level];
        else
            return null;
    }

    private void ClearList()
    {
        foreach (UILevelButton lb in m_ActiveButtons.Values)
        {
            Destroy(lb.gameObject);
        }
        m_ActiveButtons.Clear();
        // Unbinding drops every handler this binder holds. In this class those are only the
        // handlers of the buttons just destroyed.
        m_Binder.Unbind();
    }

    private void HandleLevelButtonSelected(UIButton button)
    {
        UILevelButton levelButton = button as UILevelButton;
        if (levelButton != null)
        {
            // The sound is skipped while any touch is down, so touch presses stay silent while the
            // event still fires.
            if (InputManager.GetTouchCount() == 0)
            {
                GolfManager.PlaySFX(ESFXType.ButtonSelect);
            }
            OnLevelButtonSelected.Invoke(levelButton);
        }
    }

    private void HandleLevelButtonHovered(UIButton button)
    {
        UILevelButton levelButton = button as UILevelButton;
        if (levelButton != null)
        {
            if (InputManager.GetTouchCount() == 0)
            {
                GolfManager.PlaySFX(ESFXType.ButtonSelect);
            }
            OnLevelButtonHovered.Invoke(levelButton);
        }
    }
    

    /// <summary>
    /// Unlike select and hover, a level request always plays its click sound, whatever the touch
    /// state.
    /// </summary>
    private void HandleLevelRequested(LevelData data)
    {
        GolfManager.PlaySFX(ESFXType.LevelButtonClick);
        OnLevelRequested.Invoke(data);
    }
}

/*
 * Drives the world and level selection screen. It spawns one level-button panel per world into a
 * carousel and keeps the carousel position, the world selector and the selected level button in
 * step. Initialize builds everything, selects the first world, then jumps to the world and level
 * last played according to the save. Only after that does it snap the carousel and start listening
 * to drags. Selection can come from clicks, hovers, next or previous world requests and carousel
 * drags; most paths end in RequestWorld on the world selector and an update of
 * SelectedLevelButton. Level requests from every panel are forwarded through OnLevelRequested.
 */
using System.Collections.Generic;
using SolneVel;
using UnityEngine;

public class UILevelSelectPanel : AUIPanel
{
    public readonly AEvent<LevelData>   OnLevelRequested = new AEvent<LevelData>();

    /// <summary>
    /// The last button selected or hovered, null until one is. It is the base for row-aligned world
    /// switching and for restoring navigation focus.
    /// </summary>
    public UILevelButton                SelectedLevelButton { get; private set; }

    [SerializeField]
    private LevelSelectData             m_Data = null;

    /// <summary>
    /// Written with the indexer, so a world listed twice keeps only its last panel in this map
    /// while both panels sit in the carousel.
    /// </summary>
    private Dictionary<WorldData, UILevelButtonsPanel>  m_Panels = new Dictionary<WorldData, UILevelButtonsPanel>();

    [Space]
    [SerializeField]
    protected UILevelCompletionCounter  m_Counter = null;

    [SerializeField]
    private UIWorldButtonsPanel         m_WorldSelectPanel = null;

    [SerializeField]
    private UICarousel                  m_WorldCarousel = null;

    [SerializeField]
    private UILevelButtonsPanel         m_LevelButtonsPanelTemplate = null;

    protected override bool             m_InitializeVisible
    {
        get
        {
            return false;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // The template is hidden in Awake so that only the copies SpawnLevelButtonsPanel activates
        // are ever shown.
        m_LevelButtonsPanelTemplate.gameObject.SetActive(false);
    }

    public override void Initialize()
    {
        base.Initialize();

        if (m_Counter != null)
        {
            m_Counter.Initialize();
        }

        if (m_WorldSelectPanel != null)
        {
            m_Binder.Bind<WorldData>(m_WorldSelectPanel.OnWorldRequested, HandleWorldRequested);
            m_Binder.Bind(m_WorldSelectPanel.OnPrevWorldRequested, HandlePrevWorldRequested);
            m_Binder.Bind(m_WorldSelectPanel.OnNextWorldRequested, HandleNextWorldRequested);
            m_WorldSelectPanel.Initialize();
            m_WorldSelectPanel.LoadWorlds(m_Data);
        }

        for (int i = 0; i < m_Data.Worlds.Count; i++)
        {
            SpawnLevelButtonsPanel(m_Data.Worlds[i]);
        }

        if (m_WorldSelectPanel != null && m_Data.Worlds.Count > 0)
        {
            // The first world is selected before the last-played lookup. It therefore stays
            // selected whenever no saved level resolves to a world in the list.
            m_WorldSelectPanel.RequestWorld(m_Data.Worlds[0], true);
        }

        {
            // The saved last-played value is resolved to a level asset as a display name.
            LevelData lastPlayedLevel = m_Data.GetLevelFromDisplayName(GolfManager.Instance.Save.LastPlayedLevel);
            if (lastPlayedLevel != null && m_WorldSelectPanel != null)
            {
                WorldData parentWorld = lastPlayedLevel.ParentWorld;
                if (parentWorld != null && m_Data.Worlds.Contains(parentWorld))
                {
                    {
                        m_WorldSelectPanel.RequestWorld(parentWorld, true);
                        SelectLevelButton(lastPlayedLevel);
                    }
                }
            }
        }

        if (m_WorldCarousel != null)
        {
            // Forcing the carousel onto its target skips any movement toward the world chosen
            // above. The drag listeners are bound only after this jump.
            m_WorldCarousel.ForcePosition(m_WorldCarousel.TargetPosition);
            m_Binder.Bind<float>(m_WorldCarousel.OnDragPositionUpdated, HandleDragPositionUpdated);
            m_Binder.Bind(m_WorldCarousel.OnDragFinished, HandleDragFinished);
        }
    }

    public override void Uninitialize()
    {
        // Unlike in Initialize, these two calls have no null check, so both references must be
        // assigned.
        m_WorldCarousel.Uninitialize();
        m_WorldSelectPanel.Uninitialize();
        if (m_Counter != null)
        {
            m_Counter.Uninitialize();
        }
        base.Uninitialize();
    }

    protected override void HandleShow()
    {
        base.HandleShow();

        // Each time the panel is shown, UI focus returns to the last selected level button.
        ResetNavigation();
    }

    public UILevelButton GetLevelButton(LevelData level)
    {
        foreach (WorldData key in m_Panels.Keys)
        {
            // Finds the world by list membership rather than by level.ParentWorld. The first map
            // entry whose level list contains the level wins.
            if (key.Levels.Contains(level))
            {
                UILevelButtonsPanel panel = m_Panels[key];
                if (panel != null)
                {
                    return panel.GetLevelButton(level);
                }
            }
        }
        return null;
    }

    private void SpawnLevelButtonsPanel(WorldData worldData)
    {
        if (worldData != null)
        {
            UILevelButtonsPanel newPanel = Instantiate<UILevelButtonsPanel>(m_LevelButtonsPanelTemplate);
            newPanel.Initialize();
            newPanel.LoadWorldLevels(m_Data, worldData);
            m_Binder.Bind<LevelData>(newPanel.OnLevelRequested, HandleLevelRequested);
            m_Binder.Bind<UILevelButton>(newPanel.OnLevelButtonSelected, HandleLevelButtonSelected);
            m_Binder.Bind<UILevelButton>(newPanel.OnLevelButtonHovered, HandleLevelButtonHovered);
            m_WorldCarousel.AddElement(newPanel);
            newPanel.gameObject.SetActive(true);
            m_Panels[worldData] = newPanel;
        }
    }

    public void SelectNextWorld(bool resetSelection)
    {
        int currentLevelButtonIndex = GetSelectedLevelButtonIndex();
        // SelectWorldOffset already requests the new world. A return of -1 means no valid world
        // lay in that direction, and only the invalid sound plays.
        int newWorldIndex = SelectWorldOffset(1);
        if (newWorldIndex >= 0 && newWorldIndex < m_Data.Worlds.Count)
        {
            WorldData newWorldData = m_Data.Worlds[newWorldIndex];
            if (newWorldData != null)
            {
                // Levels are laid out three per row, so the next world gets the first button of
                // the same row. Selected index 7 gives row 2 and index 6. With nothing selected
                // the index is -1, FloorToInt(-0.33) is -1, idx is -3 and no level is picked.
                int curRow = Mathf.FloorToInt(currentLevelButtonIndex / 3f);
                int idx = curRow * 3;
                if (idx >= 0 && newWorldData.Levels.Count > idx)
                {
                    SelectLevelButton(newWorldData.Levels[idx]);
                }

                if (resetSelection)
                {
                    ResetNavigation();
                }
            }

            GolfManager.PlaySFX(ESFXType.ButtonClick);
        }
        else
        {
            GolfManager.PlaySFX(ESFXType.ButtonInvalid);
        }
    }

    public void SelectPrevWorld(bool resetSelection)
    {
        int currentLevelButtonIndex = GetSelectedLevelButtonIndex();
        int newWorldIndex = SelectWorldOffset(-1);
        if (newWorldIndex >= 0 && newWorldIndex < m_Data.Worlds.Count)
        {
            WorldData newWorldData = m_Data.Worlds[newWorldIndex];
            if (newWorldData != null)
            {
                int curRow = Mathf.FloorToInt(currentLevelButtonIndex / 3f);
                // Moving back lands on the last button of the same row: index 7 gives row 2 and
                // index 8. With no selection idx is -1 and is skipped. A target world whose row is
                // shorter fails the Count check, and the old selection is kept.
                int idx = curRow * 3 + 2;
                if (idx >= 0 && newWorldData.Levels.Count > idx)
                {
                    SelectLevelButton(newWorldData.Levels[idx]);
                }

                if (resetSelection)
                {
                    ResetNavigation();
                }
            }

            GolfManager.PlaySFX(ESFXType.ButtonClick);
        }
        else
        {
            GolfManager.PlaySFX(ESFXType.ButtonInvalid);
        }
    }

    /// <summary>
    /// Returns the selected level's position within its own parent world. Returns -1 when there is
    /// no selection, no level on the button or no parent world.
    /// </summary>
    private int GetSelectedLevelButtonIndex()
    {
        if (SelectedLevelButton != null)
        {
            LevelData selectedLevelData = SelectedLevelButton.Level;
            if (selectedLevelData != null)
            {
                WorldData selectedWorldData = selectedLevelData.ParentWorld;

                if (selectedWorldData != null)
                {
                    return selectedWorldData.Levels.IndexOf(selectedLevelData);
                }
            }
        }
        return -1;
    }

    public void ResetNavigation()
    {
        if (SelectedLevelButton != null)
        {
            if (UnityEngine.EventSystems.EventSystem.current != null)
            {
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(SelectedLevelButton.gameObject);
            }
        }
    }

    public void ClearNavigation()
    {
        if (UnityEngine.EventSystems.EventSystem.current != null)
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private int SelectWorldOffset(int offset)
    {
        // The carousel position is a float with one unit per world. Adding 1 and rounding moves
        // one world: 1.4 plus 1 rounds to world 2.
        float newPosition = m_WorldCarousel.Position;
        newPosition += offset;
        return SelectWorldFromPos(newPosition, true);
    }

    private int SelectWorldFromPos(float newPos, bool callback)
    {
        // Rounding maps a drag position such as 2.6 to world 3. A position that rounds outside the
        // world list, or onto a null world, returns -1 and requests nothing.
        int world = Mathf.RoundToInt(newPos);
        if (world >= 0 && world < m_Data.Worlds.Count)
        {
            WorldData newWorldData = m_Data.Worlds[world];
            if (newWorldData != null)
            {
                m_WorldSelectPanel.RequestWorld(newWorldData, callback);
                return world;
            }
        }
        return -1;
    }

    private void SelectLevelButton(LevelData level)
    {
        // GetLevelButton may return null, and in that case the selection is cleared.
        HandleLevelButtonSelected(GetLevelButton(level));
    }

    private void HandleLevelButtonSelected(UILevelButton button)
    {
        // Stored before the world check, so a null button clears the selection and moves nothing.
        SelectedLevelButton = button;

        var world = button != null ? button.Level.ParentWorld : null;
        if (world != null)
        {
            int idx = m_Data.Worlds.IndexOf(world);
            // Only a change of world moves the carousel. The int index is compared with the float
            // position, so a carousel resting between worlds also counts as a change. The callback
            // flag is passed as false here, unlike in SelectWorldOffset.
            if (idx >= 0 && idx != m_WorldCarousel.Position)
            {
                SelectWorldFromPos(idx, false);
                m_WorldCarousel.SetTargetPosition(idx);
            }
        }
    }

    private void HandleLevelButtonHovered(UILevelButton button)
    {
        // Hovering changes which button navigation returns to, without moving the carousel or the
        // world selector.
        SelectedLevelButton = button;
    }

    private void HandleDragPositionUpdated(float newPos)
    {
        // During a drag the selector follows whichever world the position rounds to, with the
        // callback flag off.
        SelectWorldFromPos(newPos, false);
    }

    private void HandleDragFinished()
    {
        VibrationManager.Selection();
    }

    private void HandleWorldRequested(WorldData worldData)
    {
        int idx = m_Data.Worlds.IndexOf(worldData);
        // If the world is not in the list, IndexOf gives -1 and that value is passed to the
        // carousel unchanged.
        m_WorldCarousel.SetTargetPosition(idx);

        var controllerType = Rewired.ReInput.controllers.GetLastActiveControllerType();
        if (worldData.Levels.Count > 0 && (controllerType != Rewired.ControllerType.Joystick || controllerType != Rewired.ControllerType.Keyboard))
        {
            var levelData = worldData.Levels[0];
            SelectLevelButton(levelData);
        }
    }

    private void HandlePrevWorldRequested()
    {
        SelectPrevWorld(false);
    }

    private void HandleNextWorldRequested()
    {
        SelectNextWorld(false);
    }

    private void RequestWorldOffset(int offset)
    {
        WorldData currentWorld = m_WorldSelectPanel.CurrentWorld;
        int currentWorldIdx = m_Data.Worlds.IndexOf(currentWorld);
        int newWorldIdx = Mathf.Clamp(currentWorldIdx + offset, 0, m_Data.Worlds.Count - 1);
    }

    private void HandleLevelRequested(LevelData data)
    {
        OnLevelRequested.Invoke(data);
    }
}

/*
 * A level select button showing a level's display name and completion mark. A click or submit
 * raises OnLevelRequested with its level.
 */
using TMPro;
using UnityEngine;

public class UILevelButton : UIGolfButton
{
    public readonly AEvent<LevelData>   OnLevelRequested = new AEvent<LevelData>();

    public LevelData                    Level { get; private set; }

    [SerializeField]
    private TMP_Text                    m_Label = null;

    [SerializeField]
    private GameObject                  m_CompletedMark = null;

    public void SetLevel(LevelData level)
    {
        Level = level;
        // The object takes the level asset's name.
        gameObject.name = level.name;

        if (m_Label != null)
        {
            m_Label.text = level.GetDisplayName();
        }

        if (m_CompletedMark != null)
        {
            m_CompletedMark.SetActive(level.IsCompleted());
        }
    }

    protected override void HandleClick()
    {
        // OnClick is raised before OnLevelRequested.
        base.HandleClick();
        OnLevelRequested.Invoke(Level);
    }
}

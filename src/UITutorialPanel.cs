/*
 * Shows at most one localized tutorial window at a time, cloned from a hidden template under the
 * panel, plus an undo hint panel.
 */
using Assets.SimpleLocalization;
using SolneVel;
using UnityEngine;

public class UITutorialPanel : AUIPanel
{
    [SerializeField]
    private LocalizedTMP_Text           m_WindowTemplate = null;

    [SerializeField]
    private GameObject                  m_UndoPanel = null;

    private LocalizedTMP_Text           m_CurrentWindow;

    public override void Initialize()
    {
        base.Initialize();

        m_WindowTemplate.gameObject.SetActive(false);
        SetUndoPanelVisibility(false);
    }

    public void RequestWindowSpawn(string key)
    {
        // The previous window is always removed first, so a null or empty key just clears it.
        DespawnCurrentWindow();

        if (!string.IsNullOrEmpty(key))
        {
            m_CurrentWindow = Instantiate(m_WindowTemplate, Transform);
            m_CurrentWindow.SetKey(key);
            m_CurrentWindow.gameObject.SetActive(true);
        }
    }

    public void DespawnCurrentWindow()
    {
        if (m_CurrentWindow != null)
        {
            Destroy(m_CurrentWindow.gameObject);
            m_CurrentWindow = null;
        }
    }

    public void SetUndoPanelVisibility(bool visible)
    {
        // m_UndoPanel must be assigned, since Initialize already calls this.
        m_UndoPanel.SetActive(visible);
    }
}

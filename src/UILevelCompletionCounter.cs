/*
 * Counts every level in every world of the level-select data, and how many of them the save marks
 * as completed. It writes both numbers into two text labels once, during Initialize. Null worlds
 * and null levels are skipped and never counted. Nothing is written when the save manager or the
 * select data is missing.
 */
using SolneVel;
using TMPro;
using UnityEngine;

public class UILevelCompletionCounter : AUIBehaviour
{
    [SerializeField]
    private LevelSelectData m_SelectData = null;

    [SerializeField]
    private LevelData m_CreditsLevel = null;

    [Space]
    [SerializeField]
    private TMP_Text m_CompletedLabel = null;

    [SerializeField]
    private TMP_Text m_TotalLabel = null;

    public override void Initialize()
    {
        base.Initialize();
        UpdateLevelCompletionCounter();
    }

    private void UpdateLevelCompletionCounter()
    {
        SaveManager saveManager = GolfManager.Instance.Save;
        if (saveManager != null && m_SelectData != null)
        {
            int totalLevels = 0;
            int completedLevels = 0;

            for (int a = 0; a < m_SelectData.Worlds.Count; a++)
            {
                var world = m_SelectData.Worlds[a];
                if (world != null)
                {
                    for (int b = 0; b < world.Levels.Count; b++)
                    {
                        var level = world.Levels[b];
                        if (level != null)
                        {
                            totalLevels++;
                            if (saveManager.IsLevelCompleted(level))
                            {
                                completedLevels++;
                            }
                        }
                    }
                }
            }

            // The credits level joins the total only once it is completed or every other level is.
            // With 30 levels and 28 completed, the labels read 28 and 30. With all 30 completed
            // but the credits level not, they read 30 and 31. After the credits level they read 31
            // and 31.
            if (m_CreditsLevel != null)
            {
                if (saveManager.IsLevelCompleted(m_CreditsLevel))
                {
                    totalLevels++;
                    completedLevels++;
                }
                else
                {
                    if (totalLevels == completedLevels)
                    {
                        totalLevels++;
                    }
                }
            }

            if (m_CompletedLabel)
            {
                m_CompletedLabel.text = completedLevels.ToString();
            }

            if (m_TotalLabel)
            {
                m_TotalLabel.text = totalLevels.ToString();
            }
        }
    }
}

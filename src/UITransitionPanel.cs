/*
 * Plays a circle that grows over 0.6 seconds to cover the screen when showing, or shrinks away
 * when hiding, then raises OnFinished once. The caller shows the panel first, and a hiding
 * transition hides it again at the end.
 */
using SolneVel;
using UnityEngine;
using UnityEngine.UI;

public class UITransitionPanel : AUIPanel
{
    public readonly AEvent              OnFinished = new AEvent();

    [SerializeField]
    private Image                       m_Circle = null;

    private float                       m_Time;
    private bool                        m_IsRunning;
    private bool                        m_IsShowing;

    private const float                 DURATION = 0.6f;
    private const float                 MAX_SCALE = 40f;

    protected override bool             m_InitializeVisible => false;

    public void StartTransition(Vector3 pos, Color col, bool isShowing)
    {
        m_IsShowing = isShowing;
        m_Time = 0f;
        m_IsRunning = true;
        // Position is in world space; CreditsUIManager passes the origin.
        m_Circle.transform.position = pos;
        SetColor(col);
        // Applied at once, so the first frame already has scale 0 when showing or 40 when hiding.
        UpdateCircle(0f);
    }

    public void SetColor(Color col)
    {
        m_Circle.color = col;
    }

    protected override void Update()
    {
        base.Update();

        if (m_IsRunning)
        {
            m_Time += Time.deltaTime;
            // At 0.15 seconds t is 0.25, giving scale 10 when showing and 30 when hiding.
            float t = Mathf.Clamp01(m_Time / DURATION);
            UpdateCircle(t);

            if (t >= 1f)
            {
                m_IsRunning = false;
                if (!m_IsShowing)
                {
                    // Hidden before OnFinished, so listeners find the panel already hidden.
                    Hide(false, true);
                }
                OnFinished.Invoke();
            }
        }
    }

    private void UpdateCircle(float t)
    {
        m_Circle.transform.localScale = Vector3.one * (MAX_SCALE * (m_IsShowing ? t : 1f - t));
    }
}

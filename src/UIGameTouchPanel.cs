/*
 * Turns a touch drag into one of four diagonal aim directions. A press starts aiming, each drag
 * reports a changed direction, and release requests a launch only if a direction is held.
 */
using SolneVel;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGameTouchPanel : AUIPanel, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public readonly AEvent<EDirection, bool>    OnDirectionChanged = new AEvent<EDirection, bool>();
    public readonly AEvent              OnAimStarted = new AEvent();
    public readonly AEvent              OnLaunchRequested = new AEvent();

    [SerializeField]
    private GameObject                  m_Marker = null;

    private EDirection                  m_Direction = EDirection.None;

    private const float                 DEAD_ZONE = 30f;

    public void SetMarkerValid(bool valid)
    {
        if (m_Marker != null)
        {
            m_Marker.SetActive(valid);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_Direction = EDirection.None;
        OnAimStarted.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Measured from the press point, not from the previous frame.
        Vector2 delta = eventData.position - eventData.pressPosition;
        EDirection dir = EDirection.None;
        // A delta of (40, -10) is about 41 long and gives SE, while (20, 10) is about 22 and stays
        // None. A zero component counts as positive, so (0, 30) gives NE.
        if (delta.magnitude >= DEAD_ZONE)
        {
            if (delta.x >= 0f)
            {
                dir = delta.y >= 0f ? EDirection.NE : EDirection.SE;
            }
            else
            {
                dir = delta.y >= 0f ? EDirection.NW : EDirection.SW;
            }
        }

        // Events fire only on change; dragging back inside the dead zone reports None.
        if (dir != m_Direction)
        {
            m_Direction = dir;
            OnDirectionChanged.Invoke(dir, true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Releasing inside the dead zone ends without a launch.
        if (m_Direction != EDirection.None)
        {
            m_Direction = EDirection.None;
            OnLaunchRequested.Invoke();
        }
    }
}

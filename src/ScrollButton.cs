using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 滑动按钮: a press released at least ScrollDistance away from where it went down reports the
/// drag's main direction; a shorter one is a click.
/// </summary>
public class ScrollButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
    }

    public class ScrollEvent : UnityEvent<Direction>
    {
    }

    public class ClickedEvent : UnityEvent<PointerEventData>
    {
    }

    public ScrollEvent scrollEvent = new ScrollEvent();
    public ClickedEvent clickedEvent = new ClickedEvent();

    // in screen pixels
    public float ScrollDistance = 30;

    private Vector2 m_pressPosition;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressPosition = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector2 delta = eventData.position - m_pressPosition;
        if (delta.magnitude < ScrollDistance)
        {
            clickedEvent.Invoke(eventData);
        }
        // The longer axis of the drag wins; screen y grows upward.
        else if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
        {
            scrollEvent.Invoke(delta.x > 0 ? Direction.Right : Direction.Left);
        }
        else
        {
            scrollEvent.Invoke(delta.y > 0 ? Direction.Up : Direction.Down);
        }
    }
}

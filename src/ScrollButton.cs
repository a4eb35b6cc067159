using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollButton : MonoBehaviour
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
}

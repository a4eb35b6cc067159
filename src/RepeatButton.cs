using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 连发按钮: fires OnRepeat when pressed and then every RepeatInterval seconds while held, with the
/// count so far in this press and the button itself.
/// </summary>
public class RepeatButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public class RepeatEvent : UnityEvent<int, object>
    {
    }

    public float RepeatInterval = 0.1f;

    public RepeatEvent OnRepeat = new RepeatEvent();

    private bool m_pressed = false;
    private int m_repeatCount;
    private float m_sinceLastRepeat;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressed = true;
        m_repeatCount = 0;
        m_sinceLastRepeat = 0;
        repeat();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_pressed = false;
    }

    void Update()
    {
        if (!m_pressed)
        {
            return;
        }

        m_sinceLastRepeat += Time.deltaTime;
        // The interval is taken off rather than the time cleared, so frames that overshoot it do
        // not slow the rate down.
        if (m_sinceLastRepeat >= RepeatInterval)
        {
            m_sinceLastRepeat -= RepeatInterval;
            repeat();
        }
    }

    private void repeat()
    {
        m_repeatCount++;
        OnRepeat.Invoke(m_repeatCount, this);
    }
}

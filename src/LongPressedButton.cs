using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 长按按钮: held for LongPressTime seconds it fires OnLongPressed once; released before that it
/// fires onClick instead.
/// </summary>
public class LongPressedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float LongPressTime = 1.0f;

    public UnityEvent OnLongPressed = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();

    private bool m_pressed = false;
    private float m_pressedTime;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressed = true;
        m_pressedTime = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A long press has already cleared m_pressed, so its release is no click.
        if (m_pressed)
        {
            m_pressed = false;
            onClick.Invoke();
        }
    }

    void Update()
    {
        if (!m_pressed)
        {
            return;
        }

        m_pressedTime += Time.deltaTime;
        if (m_pressedTime >= LongPressTime)
        {
            m_pressed = false;
            OnLongPressed.Invoke();
        }
    }
}

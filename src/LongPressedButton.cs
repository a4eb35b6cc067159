using UnityEngine;
using UnityEngine.Events;

public class LongPressedButton : MonoBehaviour
{
    public UnityEvent OnLongPressed = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();
}

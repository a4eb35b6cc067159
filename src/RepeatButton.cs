using UnityEngine;
using UnityEngine.Events;

public class RepeatButton : MonoBehaviour
{
    public class RepeatEvent : UnityEvent<int, object>
    {
    }

    public RepeatEvent OnRepeat = new RepeatEvent();
}

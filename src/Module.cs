/// <summary>
/// A named module that subscribes its own events when its manager registers it.
/// </summary>
public interface Module : EventObserver
{
    string getName();
    void subscribeEvents(EventSystem eventSystem);
}

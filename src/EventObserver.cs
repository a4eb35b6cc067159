/// <summary>
/// Receives the events it subscribed to on the EventSystem.
/// </summary>
public interface EventObserver
{
    void handleEvent(EventObject eventObject);
}

/// <summary>
/// A client state that StateContainer activates by name.
/// </summary>
public interface State
{
    void onEnter();
    void onExit();
    string getName();
}

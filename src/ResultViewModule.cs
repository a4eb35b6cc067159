using UnityEngine;
using ViewModuleExtention;

/// <summary>
/// Placeholder until its issue writes the view.
/// </summary>
public class ResultViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    public GameObject onCreate()
    {
        return Instantiate(Resources.Load("UI/UIResult")) as GameObject;
    }

    public void onOpen()
    {
    }

    public void onClose()
    {
    }

    public string getName()
    {
        return ViewModules.ResultViewModule;
    }

    public void subscribeEvents(EventSystem eventSystem)
    {
    }

    public void handleEvent(EventObject eventObject)
    {
    }
}

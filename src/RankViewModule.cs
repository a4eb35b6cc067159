using UnityEngine;
using ViewModuleExtention;

/// <summary>
/// Placeholder until its issue writes the view.
/// </summary>
public class RankViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    public GameObject onCreate()
    {
        return Instantiate(Resources.Load("UI/UIRank")) as GameObject;
    }

    public void onOpen()
    {
    }

    public void onClose()
    {
    }

    public string getName()
    {
        return ViewModules.RankViewModule;
    }

    public void subscribeEvents(EventSystem eventSystem)
    {
    }

    public void handleEvent(EventObject eventObject)
    {
    }
}

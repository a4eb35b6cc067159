/*
 * While this state is active, the playing view is open and the state listens for GameOver.
 * Entering opens the view and subscribes; leaving closes it and unsubscribes, as a pair. On
 * GameOver it dispatches a FinalScore event carrying 23.
 */
using UnityEngine;
using ViewModuleExtention;

public class PlayingState : EventObserver, State
{
    public void onEnter()
    {
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModules.PlayingViewModule);
        Singleton<EventSystem>.getSingleton().subscribeEvent((int)GameEvents.GameOver, this);
    }

    public void onExit()
    {
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModules.PlayingViewModule);
        Singleton<EventSystem>.getSingleton().unsubscribeEvent((int)GameEvents.GameOver, this);
    }

    public string getName()
    {
        return ClientStates.PlayingSate;
    }

    public void handleEvent(EventObject eventObject)
    {
        int id = eventObject.m_eventId;
        // Any other event id is ignored.
        if (id != (int)GameEvents.GameOver)
            return;
        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(EventType.FinalScore, 23));
    }
}

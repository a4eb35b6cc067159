/*
 * Named state machine over RegisterAble, keyed by each state's getName(). Registering a second
 * state with the same name replaces the first.
 */
using UnityEngine;

public class StateContainer : RegisterAble<string, State>
{
    private State m_currentState = null;

    public State CurrentState
    {
        get
        {
            return m_currentState;
        }
    }

    public void activeState(string stateName)
    {
        State state = getByKey(stateName);
        // An unknown name changes nothing. Activating the current state again runs its onExit and
        // then its onEnter.
        if (state != null)
        {
            if (m_currentState != null)
            {
                Debug.Log(m_currentState.getName() + ": onExit");
                m_currentState.onExit();
            }
            m_currentState = state;

            Debug.Log(state.getName() + ": onEnter");
            state.onEnter();
        }
    }
    public void registerState(State state)
    {
        register(state.getName(), state);
    }
    /// <summary>
    /// Removing the active state does not clear CurrentState.
    /// </summary>
    public void unregisterState(State state)
    {
        unregister(state.getName());
    }

    public void unregisterStateByName(string stateName)
    {
        unregister(stateName);
    }

    public State getState(string stateName)
    {
        return getByKey(stateName);
    }
}

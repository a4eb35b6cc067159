/*
 * Pairs an event id, which EventSystem uses to choose observers, with an untyped payload.
 */
using BehaviourTree;
using UnityEngine;
public class EventObject 
{
	public int m_eventId;
	public object m_eventData;

	public EventObject(int eventId , object eventData)
	{
		m_eventId = eventId;
		m_eventData = eventData;
	}
}

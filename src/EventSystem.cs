/*
 * Maps each event id to a list of observers. Subscribing creates the list on first use, and
 * dispatching calls handleEvent on every observer in that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventSystem : RegisterAble<int, List<EventObserver>>
{
	public EventSystem()
	{
	}
	
	public void subscribeEvent(int eventId, EventObserver eventObserver)
	{
		List<EventObserver> eventObservers = getByKey (eventId);
		if (eventObservers == null)
		{
			eventObservers = new List<EventObserver>();
			register (eventId, eventObservers);
		}
		// Duplicates are allowed, so an observer subscribed twice is called twice per event, and
		// unsubscribeEvent removes only one of its entries.
		eventObservers.Add (eventObserver);
	}
	
	public void unsubscribeEvent(int eventId, EventObserver eventObserver)
	{
		List<EventObserver> eventObservers = getByKey (eventId);
		if (eventObservers != null)
		{
			eventObservers.Remove(eventObserver);
		}
	}

	public void unregisterByEventObserver(EventObserver eventObserver)
	{
		foreach (var pair in m_registed) 
		{
			List<int> idxTobeRemove = new List<int>();
			for(int i = 0; i < pair.Value.Count; ++i)
			{
				if (pair.Value[i] == eventObserver)
					idxTobeRemove.Add(i);
			}
			// Removing from the highest index down keeps the earlier indices valid: matches at 1
			// and 3 are removed as 3, then 1.
			for(int i = idxTobeRemove.Count -1; i >= 0; --i)
			{
				pair.Value.RemoveAt(idxTobeRemove[i]);
			}
		}
	}

	public void dispatchEvent(EventObject eventObject)
	{
		List<EventObserver> eventObservers = getByKey (eventObject.m_eventId);
		if (eventObservers != null)
		{
			// Handlers run from a copy, so they may subscribe or unsubscribe during dispatch; such
			// changes take effect from the next event.
			List<EventObserver> executeQueue = new List<EventObserver>();
			foreach (EventObserver eventObserver in eventObservers) 
			{
				executeQueue.Add(eventObserver);
			}
			foreach (EventObserver eventObserver in executeQueue) 
			{
				eventObserver.handleEvent(eventObject);
			}
		}
	}
}

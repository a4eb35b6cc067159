/*
 * Holds the current run's score and derives the active difficulty row from it. A TotalRestart
 * event resets the score to 0, and a ChangeYourScore event replaces it with the event's int
 * payload. CurrentDifficult looks the row up from the score on each read.
 */
using System.Collections.Generic;

public class PlayDataModule : EventObserver, DataModule, Module
{
	public int Score;

	public LocalModels.Bean.Difficult_Difficult CurrentDifficult
	{
		get
		{
			List<LocalModels.Bean.Difficult_Difficult> allElements = Singleton<LocalModels.LocalModelManager>.getSingleton().GetDifficult_DifficultModelInstance().GetAllElements();
			// FindLast takes the last matching row in list order: with rows at thresholds 0, 100
			// and 300 and a Score of 150, it returns the 100 row; with a Score below every
			// threshold, it returns null.
			return allElements.FindLast(p => p.Score <= Score);
		}
	}

	private void reset()
	{
		Score = 0;
	}

	public string getName()
	{
		return DataModules.PlayDataModule;
	}

	public void subscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(EventType.TotalRestart, this);
		eventSystem.subscribeEvent(EventType.ChangeYourScore, this);
	}

	public void handleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
		case EventType.TotalRestart:
			reset();
			break;
		case EventType.ChangeYourScore:
		{
			// The unboxing cast throws InvalidCastException unless the payload is a boxed int.
			Score = (int)eventObject.m_eventData;
			break;
		}
		}
	}
}

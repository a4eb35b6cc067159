/*
 * Test client that sends ten score-list messages with random user data, one per request, and logs
 * when GCScoreList replies arrive.
 */
using Probuff;
using System;
using UnityEngine;
public class HttpClientTest : HttpClient
{
	protected int userId;

	/// <summary>
	/// Each instance takes the next value of the shared static counter, starting at 0.
	/// </summary>
	protected int testId = ms_testId++;
	protected static int ms_testId;
	protected int testCount = 10;
	/// <summary>
	/// Static, so the GCScoreList listener is subscribed once, however many instances start.
	/// </summary>
	protected static bool m_init = false;
	protected void Start()
	{
		if (m_init == false)
		{
			Singleton<EventSystem>.getSingleton().subscribeEvent(MessageIDs.GCScoreList, new HttpClientTest.ResponseListener());
            m_init = true;
		}
	}
	protected override void Update()
	{
		base.Update();
		if (m_sending == false)
		{
			// base.Update runs first, so a message queued in the previous frame has already
			// started a send and set m_sending before this check. A new message is queued only
			// after the previous reply is handled, which gives ten requests of one message each.
			if (testCount-- > 0)
			{
				CGScoreList cgScoreList = new CGScoreList();
				System.Random random = new System.Random();
				int randomValue = random.Next(1, 1000000);
				Debug.Log(randomValue);
				cgScoreList.userUUID = "TestNew" + randomValue;
				cgScoreList.userScore = random.Next(1, 1000000);
				cgScoreList.userName = "Test" + random.Next(1, 1000000);
				// CGScoreList is sent, and replies arrive as GCScoreList events through the listener.
				sendMessage(MessageIDs.CGScoreList, cgScoreList);
			}
		}
	}
	protected class ResponseListener : EventObserver
	{
		#region EventObserver Members
		public void handleEvent(EventObject eventObject)
		{
			switch (eventObject.m_eventId)
			{
			case MessageIDs.GCScoreList:
				Debug.Log("ok");
				break;
			}
		}
		#endregion
	}
}

using Probuff;
using System;
using UnityEngine;
/// <summary>
/// Sends up to testCount score messages, at most one per frame while no send is in progress.
/// </summary>
public class HttpClientTest : HttpClient
{
	protected int userId;

	protected int testId = ms_testId++;
	protected static int ms_testId;
	protected int testCount = 10;
	/// <summary>
	/// Static, so the listener for event 8 is subscribed once, however many instances start.
	/// </summary>
	protected static bool m_init = false;
	protected void Start()
	{
		if (m_init == false)
		{
			Singleton<EventSystem>.getSingleton().subscribeEvent(8, new HttpClientTest.ResponseListener());
            m_init = true;
		}
	}
	protected override void Update()
	{
		base.Update();
		if (m_sending == false)
		{
			CGScoreList cgScoreList;
			System.Random random;
			int randomValue;
				if (testCount-- > 0)
				{
					cgScoreList = new CGScoreList();
					// A new Random is made each frame; instances made close together can give the
					// same values.
					random = new System.Random();
					randomValue = random.Next(1, 1000000);
					Debug.Log(randomValue);
					cgScoreList.userUUID = "TestNew" + randomValue;
					cgScoreList.userScore = random.Next(1, 1000000);
					cgScoreList.userName = "Test" + random.Next(1, 1000000);
					// Message 7 is sent, and replies arrive as event id 8 through the listener.
					sendMessage(7, cgScoreList);
				}
		}
	}
	protected class ResponseListener : EventObserver
	{
		#region EventTool.EventObserver Members
		public void handleEvent(EventObject eventObject)
		{
			switch (eventObject.m_eventId)
			{
			case 8:
				GCRegisterResult gcRegisterResult = eventObject.m_eventData as GCRegisterResult;
				Debug.Log("ok");
				break;
			}
		}
		#endregion
	}
}

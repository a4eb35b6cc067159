using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModuleExtention;

/// <summary>
/// The run: a score and a countdown over the world of the run, which is part of the prefab, so
/// every run starts fresh and closing the view removes it.
/// </summary>
public class PlayingViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    private Text m_textScore;
    private Text m_textCountDown;
    private EnabledAfterTime m_enabledAfterTime;
    public GameObject onCreate()
    {
        GameObject root = Instantiate(Resources.Load("UI/UIPlaying")) as GameObject;
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(root);
        m_textScore = allGameObject["TextScore"].GetComponent<Text>();
        m_textCountDown = allGameObject["TextCountDown"].GetComponent<Text>();
        m_enabledAfterTime = allGameObject["EnabledAfterTime"].GetComponent<EnabledAfterTime>();
        return root;
    }

    public void onOpen()
    {
        // The score starts from 0, and the car and the traffic wait for the countdown.
        Singleton<EventSystem>.getSingleton().dispatchEvent(new EventObject(EventType.TotalRestart, null));
        m_enabledAfterTime.startWork(m_textCountDown);
    }

    public void onClose()
    {

    }

    public string getName()
    {
        return ViewModules.PlayingViewModule;
    }

    public void subscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventType.TotalRestart, this);
        eventSystem.subscribeEvent(EventType.ChangeYourScore, this);
    }

    public void handleEvent(EventObject eventObject)
    {
        // PlayDataModule subscribed first, so it has already taken the new score.
        if (m_textScore != null)
        {
            PlayDataModule playDataModule = Singleton<DataModuleManager>.getSingleton().getDataModule<PlayDataModule>(DataModules.PlayDataModule);
            m_textScore.text = playDataModule.Score.ToString();
        }
    }
}

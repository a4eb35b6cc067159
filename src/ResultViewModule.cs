using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModuleExtention;

/// <summary>
/// The result of a run: its score and an OK button back to the menu. The world holds still while
/// it is open.
/// </summary>
public class ResultViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    private Text m_textScore;
    public GameObject onCreate()
    {
        GameObject root = Instantiate(Resources.Load("UI/UIResult")) as GameObject;
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(root);
        m_textScore = allGameObject["TextScore"].GetComponent<Text>();

        ViewTools.subscribeButtonEvent(allGameObject["ButtonOk"], onButtonOkClicked, true);
        return root;
    }

    public void onOpen()
    {
        // With time stopped no physics step runs, so the score no longer grows.
        Time.timeScale = 0;
        PlayDataModule playDataModule = Singleton<DataModuleManager>.getSingleton().getDataModule<PlayDataModule>(DataModules.PlayDataModule);
        m_textScore.text = playDataModule.Score.ToString();
        if (GameConfig.ShowInterAd)
        {
            MonoSingleton<AdManager>.getSingleton().Ad.showInterstitial();
        }
    }

    public void onClose()
    {
        Time.timeScale = 1;
    }

    private void onButtonOkClicked()
    {
        Singleton<ViewModuleManager>.getSingleton().closeView(getName());
        // Leaving the playing state closes the playing view and its world.
        Singleton<GameApp>.getSingleton().activeState(ClientStates.MainMenuSteate);
    }

    public string getName()
    {
        return ViewModules.ResultViewModule;
    }

    public void subscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventType.FinalScore, this);
    }

    public void handleEvent(EventObject eventObject)
    {
        // The crash event repeats while the cars overlap, but the view opens once per run.
        ViewModuleManager viewModuleManager = Singleton<ViewModuleManager>.getSingleton();
        if (!viewModuleManager.isOpened(getName()))
        {
            viewModuleManager.openView(getName());
        }
    }
}

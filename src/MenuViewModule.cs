/*
 * Builds the main menu from the UI/UIMenu prefab and wires its two buttons: Start asks GameApp to
 * enter the playing state, and Rank has ViewModuleManager open the rank view. It subscribes to no
 * events and ignores any it receives.
 */
using UnityEngine;
using System.Collections.Generic;
using ViewModuleExtention;

/// <summary>
/// The main menu: Start begins a run, Rank opens the rank list.
/// </summary>
public class MenuViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    public GameObject onCreate()
    {
        GameObject root = Instantiate(Resources.Load("UI/UIMenu")) as GameObject;
        // Buttons are looked up by object name, so a prefab without ButtonStart or ButtonRank
        // makes the indexer throw KeyNotFoundException.
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(root);

        ViewTools.subscribeButtonEvent(allGameObject["ButtonStart"], onButtonStartClicked, true);
        ViewTools.subscribeButtonEvent(allGameObject["ButtonRank"], onButtonRankClicked, true);
        return root;
    }

    public void onOpen()
    {

    }

    public void onClose()
    {

    }

    private void onButtonStartClicked()
    {
        Singleton<GameApp>.getSingleton().activeState(ClientStates.PlayingSate);
    }

    private void onButtonRankClicked()
    {
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModules.RankViewModule);
    }

    public string getName()
    {
        return ViewModules.MenuViewModule;
    }
    public void subscribeEvents(EventSystem eventSystem)
    {
    }

    public void handleEvent(EventObject eventObject)
    {
    }
}

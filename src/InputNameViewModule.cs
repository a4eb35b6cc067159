/*
 * Shows a name-entry dialog. onCreate builds the UI from a prefab and wires its OK button.
 * Pressing OK with non-empty text stores the name in GameApp's player score, saves it and closes
 * this view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModuleExtention;

public class InputNameViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    private InputField m_textName;
    public GameObject onCreate()
    {
        GameObject root = Instantiate(Resources.Load("UI/UIInputName")) as GameObject;
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(root);
        // The prefab must contain objects named TextName and ButtonOk, because a missing name
        // makes the dictionary lookup throw.
        m_textName = allGameObject["TextName"].GetComponent<InputField>();

        ViewTools.subscribeButtonEvent(allGameObject["ButtonOk"], onButtonOkClicked, true);
        return root;
    }

    public void onOpen()
    {

    }

    public void onClose()
    {

    }

    private void onButtonOkClicked()
    {
        // Empty input is ignored and the dialog stays open.
        if (string.IsNullOrEmpty(m_textName.text))
        {
            return;
        }
        Probuff.PlayerScore playerData = Singleton<GameApp>.getSingleton().PlayerScore;
        Debug.Log(playerData.userName);
        Debug.Log(m_textName.text);
        playerData.userName = m_textName.text;
        Singleton<GameApp>.getSingleton().saveUserData();
        // Closes under the name returned by getName, the same name MainMenuState opens it with.
        Singleton<ViewModuleManager>.getSingleton().closeView(getName());
    }

    public string getName()
    {
        return ViewModules.InputNameViewModule;
    }
    public void subscribeEvents(EventSystem eventSystem)
    {
    }

    public void handleEvent(EventObject eventObject)
    {
    }
}

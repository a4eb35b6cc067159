/*
 * Entering opens the main menu and, when the saved player name is null or empty, also opens the
 * name-entry dialog on top. Leaving closes only the menu; the dialog is closed by its own OK
 * button.
 */
using UnityEngine;
using ViewModuleExtention;
using Probuff;

public class MainMenuState : State
{
	public void onEnter()
	{
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModules.MenuViewModule);

        PlayerScore playerScore = Singleton<GameApp>.getSingleton().PlayerScore;
        if (string.IsNullOrEmpty(playerScore.userName))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModules.InputNameViewModule);
        }
	}

	public void onExit()
	{
		Singleton<ViewModuleManager>.getSingleton().closeView(ViewModules.MenuViewModule);
	}

	public string getName()
	{
		return ClientStates.MainMenuSteate;
	}
}

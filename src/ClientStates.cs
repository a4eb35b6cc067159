/*
 * Names the two client states, which MainMenuState and PlayingState return from getName.
 */
using UnityEngine;

public class ClientStates
{
	static public readonly string MainMenuSteate	= "MainMenuSteate";
	static public readonly string PlayingSate		= "PlayingSate";
}

/*
 * Switches between the main and escape menus, keeping MenuState in step with whether escapeMenu is
 * active. escapeMenu must be assigned before either call.
 */
using UnityEngine;

public class MenuTransitions : MonoBehaviour
{
	public GameObject escapeMenu;

	public void GoToEscape()
	{
		MenuState.CurrentMenuState = MenuState.TABGMenuState.Escape;
		escapeMenu.SetActive(true);
	}

	public void GoToMain()
	{
		MenuState.CurrentMenuState = MenuState.TABGMenuState.Main;
		escapeMenu.SetActive(false);
	}
}

/*
 * Switches the in-game menu on Escape or a SetEscape request: Main and Options go to Escape, and
 * Escape goes back to Main.
 */
using UnityEngine;

public class InGameMenuTransitions : MonoBehaviour
{
    MenuTransitions transitions;

    private void Start()
    {
        transitions = GetComponent<MenuTransitions>();
    }

    bool escapeRequested;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || escapeRequested)
        {
            // Returning before escapeRequested is cleared keeps a pending request, which then runs
            // once the minimap closes.
            if (Landfall.Network.MapHandler.isMiniMap)
                return;

            // In any other menu state the request is cleared and nothing happens.
            escapeRequested = false;
            if (MenuState.CurrentMenuState == MenuState.TABGMenuState.Main)
            {
                transitions.GoToEscape();
                return;
            }
            if (MenuState.CurrentMenuState == MenuState.TABGMenuState.Options)
            {
                transitions.GoToEscape();
                return;
            }
            if (MenuState.CurrentMenuState == MenuState.TABGMenuState.Escape)
            {
                Debug.Log("Escape!");
                transitions.GoToMain();
                return;
            }
        }
    }

    public void SetEscape()
    {
        escapeRequested = true;
    }
}

/*
 * Forwards StartMainMenu calls to the assigned LoadManager's ActivateMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndIntro : MonoBehaviour {

    public LoadManager loadManager;

    public void StartMainMenu()
    {
        loadManager.ActivateMenu();
    }
}

/*
 * Turns off automatic keyboard and gamepad navigation for this object's Button when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNavigationOff : MonoBehaviour {

    Button ElementButton;
    Navigation customNav = new Navigation();

    void Start()
    {
        ElementButton = GetComponent<Button>();

        customNav.mode = UnityEngine.UI.Navigation.Mode.None;
        ElementButton.navigation = customNav;
    }
}

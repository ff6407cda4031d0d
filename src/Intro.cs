/*
 * Shows localized loading text, then switches to skip text and lets the first new touch reveal the
 * game object and destroy the intro. ActivateMenu also clears AndroidBackButton.intro before the
 * swap.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{

    public static Intro current;

    public GameObject game;
    private bool activateControl;
    /// <summary>
    /// Private and never assigned, so the Invoke in Start uses a delay of 0.
    /// </summary>
    private float startTimer;
    public UnityEngine.UI.Text _text;

    private void Awake()
    {
        current = this;
    }

    void Start()
    {
        _text.font = LanguageManager.current.mainFont;
        _text.text = LanguageManager.current.IntroLoadingText;
        Invoke("ActivateControl", startTimer);
    }

    void ActivateControl()
    {
        if (LoadTimeCheck.current != null)
        {
            LoadTimeCheck.current.PrintTimeFromStart("Intro: ");
        }

        _text.text = LanguageManager.current.IntroSkipText;
        activateControl = true;
    }

    public void StartMainMenu()
    {
        ActivateMenu();
    }

    public void ActivateMenu()
    {
        AndroidBackButton.intro = false;
        game.SetActive(true);
        Destroy(gameObject);
    }

    void Update()
    {
        // Only a Began phase on the first touch counts, so a finger held down from before
        // activation does not skip.
        if (activateControl && Input.touchCount>0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    ActivateMenu();
                    break;
               
            }
        }
    }
}

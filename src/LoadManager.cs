/*
 * Loads the scene named Game in one of three ways: at once, after startTimer seconds, or
 * additively in the background. The background path swaps the active scene and unloads the current
 * one once the new scene is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadManager : MonoBehaviour {

    public bool asynchLoad = false;
    public float startTimer = 0.0f;

    private bool activateControl = false;

    private string levelname = "Game";

    void Start()
    {
        if (!asynchLoad)
        {
            if (startTimer != 0)
            {
                Invoke("Activate", startTimer);
            }
            else
            {
                Activate();
            }
        }
        else
        {
            StartCoroutine("loadNextScene");
        }


    }

    IEnumerator loadNextScene()
    {
        AsyncOperation _async = new AsyncOperation();
        _async = SceneManager.LoadSceneAsync(levelname, LoadSceneMode.Additive);
        _async.allowSceneActivation = false;
        // With allowSceneActivation false, progress holds at 0.9 until activation is allowed, so
        // this waits for everything except activation.
        while (_async.progress < 0.9f)
        {
            yield return null;
        }
        _async.allowSceneActivation = true;
        while (!_async.isDone) { yield return null; }
        Scene nextScene = SceneManager.GetSceneByName(levelname);
        // The old scene is unloaded by name only after the new one is confirmed valid, and
        // SetActiveScene then targets the new scene.
        if (nextScene.IsValid())
        {
            SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
            SceneManager.SetActiveScene(nextScene);
        }
    }

    void Activate()
    {
        // Cancels any pending invokes on this component before the single load.
        CancelInvoke();
        SceneManager.LoadScene("Game");
    }

    public void ActivateMenu()
    {
        activateControl = false;
    }

    void Update()
    {
        if (activateControl && Input.touchCount > 0)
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

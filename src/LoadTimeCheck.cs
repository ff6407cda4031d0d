/*
 * Keeps one persistent text readout of time since startup, to which other code appends labelled
 * timestamps through PrintTimeFromStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadTimeCheck : MonoBehaviour {

    public static LoadTimeCheck current;

    private float timer = 0.0f;

    public GUIText gText;

    private float timeNow;

    private void Awake()
    {
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }
    // Use this for initialization
    void Start () {
        gText.text = "Started realstartup: " + Time.realtimeSinceStartup;
    }
	
    public void PrintTimeFromStart(string ev)
    {
        // realtimeSinceStartup is real time unaffected by timeScale, and lines accumulate without
        // limit.
        gText.text += "\n" + ev + " realstartup: " + Time.realtimeSinceStartup;
    }

	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
    }
}

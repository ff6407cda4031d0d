/*
 * Instantiates window prefabs loaded from Resources by name under a canvas transform, which Start
 * finds by the MainCanvas tag and SetCanvas can replace.
 */
using UnityEngine;

public class WindowsManager : MonoBehaviour {

    public static WindowsManager current;

    public Transform content;


    private void Awake()
    {
        current = this;
    }

    private void Start()
    {
        content = GameObject.FindGameObjectWithTag("MainCanvas").transform;
    }


    /// <summary>
    /// Shows the window.
    /// </summary>
    /// <param name="nm">Nm.</param>
    public void ShowWindow(string nm)
    {
        Debug.Log("ShowWindow");
        GameObject obj = (GameObject)Instantiate(Resources.Load(nm));
        // Passing false keeps the prefab's local position, rotation and scale under the canvas.
        obj.transform.SetParent(content, false);
    }

    public void SetCanvas(Transform t)
    {
        content = t;
    }
}

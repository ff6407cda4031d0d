/*
 * When Select is invoked, waits for the frame end plus one second and clears the event system's
 * selection. One frame later it selects this object's button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SetSelectedButton : MonoBehaviour {

	EventSystem myEventSystem;
	Button _but;

	void OnEnable()
	{
	}


	void Start()
	{
		_but = GetComponent<Button> ();

		myEventSystem = GuiManager.current.GetEventSystem ();
	}

	void Select()
	{
		StartCoroutine ("Go");
	}

	IEnumerator Go()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(1f);
		myEventSystem.SetSelectedGameObject(null);
		yield return null;
		myEventSystem.SetSelectedGameObject(_but.gameObject);
	}
}

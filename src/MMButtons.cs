/*
 * Staggers button activation. Each enable starts every button non-interactable, then a coroutine
 * enables them one at a time in array order, 0.1 s apart, so four buttons are all live after about
 * 0.4 s. A button inactive in the hierarchy at its turn stays disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MMButtons : MonoBehaviour {

	public static MMButtons current;

	public Button[] _buttons;
	int pos = 0;
	float delta = 0.1f;
	bool continueCoroutine = true;

	void OnDisable() {
		for(int a = 0; a < _buttons.Length; a++) {
			_buttons[a].interactable = false;
		}
	}

	void OnEnable() {
		pos = 0;
		continueCoroutine = true;
		StartCoroutine (WaitActivate());
	}

	void Awake () {
		current = this;
		for(int a = 0; a < _buttons.Length; a++) {
			_buttons[a].interactable = false;
		}
	}

	IEnumerator WaitActivate () {
		while(continueCoroutine) {
		yield return new WaitForSeconds(delta);
			if(_buttons[pos].gameObject.activeInHierarchy) {
				_buttons[pos].interactable = true;
			}
			if(pos < _buttons.Length - 1) {
				pos++;
			}else{
				continueCoroutine = false;
				StopCoroutine (WaitActivate());
			}
		}
	}


}

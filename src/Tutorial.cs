using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first run's hints. Each "TutorialTrigger" the player reaches shows the next
/// LanguageManager.howToPlay sprite for hintTime seconds and frees the input, which the first start
/// leaves blocked; the last hint ends the tutorial through SpawnScript.TutorialDone.
/// </summary>
public class Tutorial : MonoBehaviour {

	public static Tutorial current;

	public Image hint;
	public float hintTime = 3f;

	int step;
	float hideTime;

	void Awake() {
		current = this;
	}

	public void Reset() {
		step = 0;
		hideTime = 0;
		hint.gameObject.SetActive (false);
	}

	public void ShowNextHint() {
		if (GameManager.current.tutorial != 0) {
			return;
		}

		InputControl.current.Reset ();

		Sprite[] hints = LanguageManager.current.howToPlay;
		if (step < hints.Length) {
			hint.sprite = hints[step];
			hint.gameObject.SetActive (true);
			hideTime = Time.time + hintTime;
		}
		step++;

		if (step >= hints.Length) {
			SpawnScript.current.TutorialDone ();
		}
	}

	void Update() {
		if (hideTime > 0 && Time.time >= hideTime) {
			hideTime = 0;
			hint.gameObject.SetActive (false);
		}
	}
}

using UnityEngine;

/// <summary>
/// The shop's carousel. The models of obj stand in a row along x, spacing apart, around their
/// parent; the row slides until the current item is in the middle. While control is enabled a
/// swipe that starts inside rect moves the current item by one: to the left for the next one.
/// </summary>
public class Example3DObjects : MonoBehaviour {

	public Transform[] obj;
	public float spacing = 3f;
	public float slideSpeed = 10f;

	int currentValue;
	bool control;
	bool pressed;
	Vector2 touchStart;
	Rect rect;

	public void AddArray(int size) {
		obj = new Transform[size];
	}

	public void Create() {
		SetNewRect ();
		for (int i = 0; i < obj.Length; i++) {
			if (obj[i] != null) {
				obj[i].localPosition = GetPlace (i);
			}
		}
	}

	public void SetCurrentValue(int val) {
		currentValue = Mathf.Clamp (val, 0, obj.Length - 1);
	}

	public int GetCurrentValue() {
		return currentValue;
	}

	public void ControlEnable(bool enable) {
		control = enable;
		pressed = false;
	}

	/// <summary>
	/// Swipes count in the middle of the screen, between the top and bottom button rows.
	/// </summary>
	public void SetNewRect() {
		rect = new Rect (0, Screen.height * 0.2f, Screen.width, Screen.height * 0.6f);
	}

	Vector3 GetPlace(int i) {
		return new Vector3 ((i - currentValue) * spacing, 0, 0);
	}

	void Update() {
		if (control && Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			switch (touch.phase) {
			case TouchPhase.Began:
				pressed = rect.Contains (touch.position);
				touchStart = touch.position;
				break;
			case TouchPhase.Moved:
			case TouchPhase.Ended:
				float dx = touch.position.x - touchStart.x;
				if (pressed && Mathf.Abs (dx) > rect.width * 0.05f) {
					pressed = false;
					SetCurrentValue (dx < 0 ? currentValue + 1 : currentValue - 1);
				}
				break;
			}
		}

		for (int i = 0; i < obj.Length; i++) {
			if (obj[i] != null) {
				obj[i].localPosition = Vector3.Lerp (obj[i].localPosition, GetPlace (i), slideSpeed * Time.deltaTime);
			}
		}
	}
}

/*
 * Turns single-finger horizontal swipes into left or right moves on PlayerController.current.
 * Input starts blocked in Awake and is ignored until Reset clears that flag and the pause flag.
 * Update reads only the first touch: Began records its start point, and once horizontal travel
 * from that point exceeds a DPI-based threshold it fires one move and disarms until a new touch
 * begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputControl : MonoBehaviour {
    public static InputControl current;
    public Camera _cam;
    public Transform player;
    public bool gamePaused;
    bool pressed;
    Vector2 lastPosition;
    Vector2 direction;
    public bool blockControl;
	float distance;
	public Text currentDpi;
    public Text currentDistance;
    public Text swipeLenght;

    void Awake(){
		current = this;
		// Reset must be called before any swipe is recognised.
		blockControl = true;
	}

	// Use this for initialization
	void Start () {
        Input.multiTouchEnabled = false;
		currentDpi.text = Screen.dpi.ToString();

        if (Screen.dpi != 0)
        {
            // Threshold in pixels scales with screen density: 326 dpi gives 3.26 pixels; a dpi of
            // 0 means it is unknown, so 2 pixels is used instead.
            distance = Screen.dpi / 100;
        }
		else
		{
			distance = 2;
		}
		currentDistance.text = distance.ToString();
	}

	public void Reset()
	{
        blockControl= false;
        pressed = false;
        gamePaused = false;
	}
	// Update is called once per frame
	void Update () {
        if (blockControl)
            return;

		if (gamePaused){
			return;
		}

		if( Input.touchCount > 0 ){
			var Touch = Input.GetTouch(0);
			switch ( Touch.phase ){
				case TouchPhase.Began:
				// Ignores a Began while a touch is already armed, so the original start point is
				// kept.
				if (!pressed)
				{
					// first touch
					lastPosition = Touch.position;
					direction = Vector2.zero;
					pressed = true;
				}
				break;
				case TouchPhase.Moved:
				if (pressed)
				{
					// Measured from the touch start, not the previous frame, so slow drags
					// accumulate until they pass the threshold.
					direction = Touch.position - lastPosition;
					swipeLenght.text =direction.x.ToString();
					if (Mathf.Abs(direction.x) > distance)
					{
						 swipeLenght.text =direction.x.ToString();
						if (direction.x > 0)
						{
							// Disarming before the move means one swipe triggers at most one move;
							// further Moved events do nothing until the touch ends and a new one
							// begins.
							pressed = false;
							// right direction
							PlayerController.current.PlayerMoveRight();
						}
						else
						{
							// left direction
							pressed = false;
							PlayerController.current.PlayerMoveLeft();
						}
					}
				}
				break;
				case TouchPhase.Ended :
				case TouchPhase.Canceled :
				pressed = false;
				break;

			}
		}

	}



	void HandleTouch(int touchFingerId, Vector2 touch, TouchPhase touchPhase)
	{
		switch (touchPhase)
		{
		case TouchPhase.Began:
			if (!pressed)
			{
				// first touch
				pressed = true;
			}
			break;
		case TouchPhase.Moved:
			if (pressed)
			{

			}
			break;
		case TouchPhase.Ended :
			break;

		}
	}

}

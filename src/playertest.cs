/*
 * Turns keyboard or pad input into Animator triggers while the screen has no touches, left input
 * setting the left trigger and right input the right one. HandleTouch, given a finger id and
 * phase, moves the player left for finger 0 and right for finger 1 when a touch begins.
 */
using UnityEngine;

public class playertest : MonoBehaviour
{

    public Animator anim;

    // Use this for initialization
    void Start() {
    }


    void Update() {

        if (Input.touchCount == 0)
        {
            //keybord input
            float h = Input.GetAxisRaw("Horizontal");

            // While the axis is held negative the trigger is set every frame; the X button sets it
            // only on the frame it goes down.
            if (Input.GetButtonDown("X") || h < 0)
            {
                anim.SetTrigger("left");
            }

            if (Input.GetButtonDown("B") || h > 0)
            {
                anim.SetTrigger("right");
            }

            if (!Input.GetButtonUp("X") && h == 0)
            {
            }

            if (!Input.GetButtonUp("B") && h == 0)
            {
            }
        }
    }



    void HandleTouch(int touchFingerId, Vector2 touchPosition, TouchPhase touchPhase)
    {
        switch (touchPhase)
        {
            case TouchPhase.Began:

                if (touchFingerId == 0)
                {
                        PlayerController.current.PlayerMoveLeft();
                }

                if (touchFingerId == 1)
                {
                        PlayerController.current.PlayerMoveRight();
                }
                break;
            case TouchPhase.Moved:

                break;

            case TouchPhase.Ended:

                break;
        }
    }

}

/*
 * Unity component that only stores public type, sprite, time, speed and startSound values and has
 * no behaviour.
 */
using UnityEngine;

public class Data : MonoBehaviour {

	public int type = 0;
	public int sprite = 0;
	public float time;
	public float speed;
	public int startSound;
}

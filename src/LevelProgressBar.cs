/*
 * Fills a bar horizontally with the player's forward travel since Reset. Reset records the
 * starting Z position and the level length, then polls Activate every half second, setting the
 * bar's X scale to the fraction travelled.
 */
using UnityEngine;

public class LevelProgressBar : MonoBehaviour {

	public static LevelProgressBar current;

	public Transform bar;

	private float levelLenght = 0f;
	private float step = 0f;
	private float playerPos = 0f;
	private float lastLevelLenght = 0f;
	
	private float repeat = 0.5f;
	
	private Vector3 startScaleVal = new Vector3(0, 1, 1);
	private Vector3 currentScaleVal = new Vector3(0, 1, 1);

	
	void Awake () {
		current = this;
	}
	
	void Start () {
	}
	
	public void Reset()
	{
	
		CancelInvoke();
		bar.localScale = startScaleVal;
		currentScaleVal = startScaleVal;

		lastLevelLenght = PlayerController.current.GetPlayerZPosition();
		levelLenght = 24 * SpawnScript.current.GetLadderSize ();
		// With a ladder size of 5, the length is 120 and the step is 1.2; 60 units travelled gives
		// f = 50 and an X scale of 0.5.
		step = levelLenght/100;

		
		InvokeRepeating("Activate",0f,repeat);
	}
	
	public void StopBar()
	{
	}
	
	private void Activate()
	{
		playerPos = PlayerController.current.GetPlayerZPosition()-lastLevelLenght;
		float f = playerPos / step;
		
		// The scale stops at 1, which ends the polling; a player moving backwards can shrink the bar.
		if (currentScaleVal.x < 1) {
		currentScaleVal.x = Mathf.Min(f/100, 1);
		bar.localScale = currentScaleVal;
		}else{
			CancelInvoke();
		}
	}
}

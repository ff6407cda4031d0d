/*
 * Shows a randomized world score derived from the saved hiScore. It is set once at start and again
 * through SetScore, but only when online.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldScoreCounter : MonoBehaviour {

	public static WorldScoreCounter current;

	public Text worldText;
	public int worldScore;
	int hiScore;
	int minRnd = -8;
	int maxRnd = 30;
	int minRange = 40;
	int maxRange = 50;	

	int minRnd1 = -35;
	int maxRnd1 = 45;
	int minRange1 = 80;
	int maxRange1 = 1000;


	void Awake () {
		current = this;
	}

	void Start() {
		hiScore = GameManager.current.hiScore;

		// A hiScore up to 50 shows 40 to 49, 51 to 79 adds -8 to 29, 80 to 999 adds -35 to 44, and
		// 1000 or more shows 1000 to 1999. Integer Random.Range excludes its maximum.
		if(hiScore <= maxRange) {
			worldText.text = CalculateWorldScore(0).ToString ();
		}else if(maxRange < hiScore && hiScore < minRange1) {
			worldText.text = CalculateWorldScore(1).ToString ();
		}else if(minRange1 <= hiScore && hiScore < maxRange1) {
			worldText.text = CalculateWorldScore(2).ToString ();
		}else{
			worldText.text = CalculateWorldScore(1000).ToString ();
		}
	}


	public void SetScore() {
		// Offline, the previous text stays unchanged.
		if(!GameManager.current.InternetStatusOn()) {
			return;
		}
		hiScore = GameManager.current.hiScore;

		if(hiScore <= maxRange) {
			worldText.text = CalculateWorldScore(0).ToString ();
		}else if(maxRange < hiScore && hiScore < minRange1) {
			worldText.text = CalculateWorldScore(1).ToString ();
		}else if(minRange1 <= hiScore && hiScore < maxRange1) {
			worldText.text = CalculateWorldScore(2).ToString ();
		}else{
			worldText.text = CalculateWorldScore(1000).ToString ();
		}
	}


	int CalculateWorldScore(int checkPoint) {
		int val = 0;
		switch (checkPoint) {
		case 0:
			worldScore = Random.Range(minRange, maxRange);
			break;
		case 1:
			val = Random.Range(minRnd, maxRnd);
			// Also overwrites the local hiScore copy with the offset value. For example, 60 plus
			// -8 gives 52.
			worldScore = hiScore = hiScore + val;
			break;
		case 2:
			val = Random.Range(minRnd1, maxRnd1);
			worldScore = hiScore = hiScore + val;
			break;
		default:
			worldScore = Random.Range (1000, 2000);
			break;
		}	

		// A value equal to the real hiScore is raised by 3, so the two never show the same number.
		if(worldScore == GameManager.current.hiScore) {
			worldScore += 3;
		}

		return worldScore;
	}

}

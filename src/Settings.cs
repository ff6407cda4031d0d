/*
 * A settings singleton that survives scene loads: it can wipe all PlayerPrefs in Awake, turns off
 * vsync for a 120 fps target, and computes the physical screen diagonal.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{

	public static Settings current;
	public bool deleteSave = false;
	public static float cameraLandscapeSize =8f;




	/// <summary>
	/// Converts pixels to inches with Screen.dpi: 1080x1920 at 440 dpi gives about 2.45 by 4.36
	/// inches, a 5.0 inch diagonal.
	/// </summary>
	public static float DeviceDiagonalSizeInInches ()
	{
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		float diagonalInches = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));

		return diagonalInches;
	}

	void Awake ()
	{
		if (current == null) {
			current = this;
			DontDestroyOnLoad (gameObject);

		} else {

			Destroy (gameObject);

		}

		// Runs for duplicates too, so any instance with deleteSave set clears every saved key,
		// including ones other singletons read in their Awake.
		if (deleteSave) {
			PlayerPrefs.DeleteAll ();
		}
	}



	void Start ()
	{
        // Vsync is off so that targetFrameRate applies; 120 is a request the device may not reach.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 120;
	}

}

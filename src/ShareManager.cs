/*
 * Writes the assigned texture once as a PNG into the app's persistent data folder. Share then
 * sends that file together with a score message through NativeShare, and also records the share
 * achievement.
 */
using UnityEngine;
using System.IO;

public class ShareManager : MonoBehaviour {



	public NativeShare nativeShare;
	public Texture2D img;
	public Camera cam;





	string ScreenshotName = "dahydeadsharescreenshot.png";
	string shareText;

	string filename;



	// Use this for initialization
	void Start () {
		
		filename = Application.persistentDataPath + "/" + ScreenshotName;

		// The file is written only when it is missing, so a later change to img does not replace a
		// PNG already on disk.
		if (!File.Exists(filename)) {


			byte[] bytes = img.EncodeToPNG();
			File.WriteAllBytes(filename, bytes);
			Debug.Log("Took screenshot to: " + filename);
		}



	}
	




	




	public void Share()
	{

		if (DeltaDNAManager.current != null) {

			DeltaDNAManager.share ();
		
		}


		// The message is the first localized part, then the high score, then the second localized
		// part, then the rate URL.
		shareText = LanguageManager.current.shareText1 + GameManager.current.hiScore  + LanguageManager.current.shareText2 + GlobalVariable.rateURL;
			
		Debug.Log (shareText);

		AchievementManager.current.SetProgressToAchievement ("Social Butterfly", 1f);

		nativeShare.ShareScreenshotWithText(shareText, filename);

	}











}

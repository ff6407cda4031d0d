/*
 * Static tuning values shared by the game, plus one persisted value: the position in the free-gift
 * wait table. LoadGlobalVariable reads that position from PlayerPrefs, SaveGlobalVariable advances
 * it, and GetFreeGiftWaitTimer returns the wait for the current position.
 */
using System;
public class GlobalVariable {

	public static string ClientVersion = "0.9(127)";

	public static string PackageName = "com.ixrizo.zombiescat";

	public static string HeyzapKey = "YOUR_HEYZAP_KEY";
	public static string AndroidPublicKey = "YOUR_ANDROID_PUBLIC_KEY";

	public static int AddCoins = 0;
	public static int PrizeMachineCost = 100;
	public static int[] FreeGift = new int[] {20, 30, 40, 50, 60, 70, 80, 90, 100};
	public static int[] DialyRewardList = new int[] {0, 20, 30, 40, 50, 60, 70, 80, 90, 100};
	public static int[] FreeGiftWaitTimer = new int[] {0,6, 30, 360};
	/// <summary>
	/// Index into FreeGiftWaitTimer. It is -1 until LoadGlobalVariable runs, and 0 on a fresh
	/// install.
	/// </summary>
	private static int FreeGiftWaitTimerPos = -1;
	public static int RewardedVideoWaitTimer = 3;
	public static int DailyRewardWaitTimer = 1440; //минуты
	public static int DailyRewardResetTimer = 2880; //минуты
	public static int PlayerGiftWaitTimer = 5;


	/// <summary>
	/// GameManager cycles its game-over counter from 1 up to this value.
	/// </summary>
	public static int FreePlayerGamoverCount = 10; //Кол-во гамоверов при которых случается фри плеер
	public static int FreePlayerRewardCoins = 250;
	public static int ContinuePayValue = 20;
	public static int SaveProgressPayValue = 20;
	public static int SkipLevelAndSavePayValue = 100;
	public static int EventRewardedVideoValue = 30;

	public static int[] RateUsGameoverCounts = new int[] {100, 300, 500}; //Кол-во гамоверов для рейта

	public static string mailSubject = "Zombies Chasing My Cat";
	public static string mailRecipient = "support@ixrizo.example";
	public static string rateURL = "https://play.google.com/store/apps/details?id=com.ixrizo.zombiescat";

	public static int RewardedVideoGamoverCountMax = 3;
	public static int InterstantialGamoverCountMax = 5;

	public static void LoadGlobalVariable() {
		if (UnityEngine.PlayerPrefs.HasKey ("FreeGiftWaitTimerPos")) {
			FreeGiftWaitTimerPos = UnityEngine.PlayerPrefs.GetInt ("FreeGiftWaitTimerPos");
		} else {
			FreeGiftWaitTimerPos = 0;
		}
	}

	public static void SaveGlobalVariable(string key) {
		switch (key) {
		case "FreeGift":
			// Advances at most to the last index, and positions 0, 1, 2 and 3 give waits 0, 6, 30
			// and 360. Once the position is at 3, the method returns without saving.
			if(FreeGiftWaitTimerPos < FreeGiftWaitTimer.Length -1) {
				FreeGiftWaitTimerPos++;
				UnityEngine.PlayerPrefs.SetInt ("FreeGiftWaitTimerPos", FreeGiftWaitTimerPos);
			}else{
				return;
			}
			break;
		default:
			UnityEngine.Debug.Log ("Wrong keyword");
			break;
		}
		UnityEngine.PlayerPrefs.Save ();		
	}




	public static int GetFreeGiftWaitTimer() {
		try {
			// An out-of-range position, such as -1 before loading, throws here, and the catch then
			// returns the last wait, 360.
			return FreeGiftWaitTimer [FreeGiftWaitTimerPos];
		} catch (System.Exception) {
			return FreeGiftWaitTimer [FreeGiftWaitTimer.Length - 1];
		}
	}

}

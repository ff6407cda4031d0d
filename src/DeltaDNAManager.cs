/*
 * Sends analytics events to the deltaDNA SDK and receives two remotely tunable settings. A single
 * instance survives scene loads. In Start it restores checkpointFrequency (default 2) and
 * bannerAdsFlag (default "DISABLED") from PlayerPrefs, starts the SDK and runs StartEvents.
 * StartEvents records gameStarted, requests the onGameStart engagement and polls once a second for
 * AppsFlyer attribution. The engagement reply can overwrite both settings, which are then saved
 * and logged as adsFreqSet. Each public static method builds one named event from its arguments
 * and records it, so it relies on the SDK having been started.
 */
using UnityEngine;
using DeltaDNA;
using System.Collections.Generic;
using System;

public class DeltaDNAManager : MonoBehaviour 
{

	public static DeltaDNAManager current;
	/// <summary>
	/// Read by other code as a static; holds the remote value, the saved value or 2, in that order
	/// of preference.
	/// </summary>
	public static int checkpointFrequency;
	public static string bannerAdsFlag;
	/// <summary>
	/// Becomes true once gameStarted has been recorded; the engagement methods return early until
	/// then.
	/// </summary>
	private bool IsDDNAInitalized = false;
	private string androidRegistrationID = "Empty";
	private string thumbAdvID = "Empty";
	
	private void Awake()
	{
		// The first instance wins and persists; copies created by later scene loads destroy
		// themselves.
		if (current == null)
		{
			current = this;
			DontDestroyOnLoad (gameObject);
		} else
		{
			Destroy(gameObject);
		}
	}

	private void Start()
	{
		if(PlayerPrefs.HasKey("checkpointFrequency"))
		{
			checkpointFrequency = PlayerPrefs.GetInt("checkpointFrequency");
		} else 
		{
			checkpointFrequency = 2;
		}
		
		if(PlayerPrefs.HasKey("bannerAdsFlag"))
		{
			bannerAdsFlag = PlayerPrefs.GetString("bannerAdsFlag");
		} else 
		{
			bannerAdsFlag = "DISABLED";
		}
		
		DDNA.Instance.ClientVersion = GlobalVariable.ClientVersion;
		// Turns off the SDK's automatic gameStarted event, because StartEvents records its own
		// with extra parameters.
		DDNA.Instance.Settings.OnInitSendGameStartedEvent = false;
		DDNA.Instance.StartSDK("YOUR_ENVIRONMENT_KEY", "https://collect.ddna.example/collect/api", "https://engage.ddna.example");
		
		StartEvents ();	
	}

	public void SetDNANotifications()
	{
	}

	private void StartEvents()
	{
		// Fetches the Google advertising ID through JNI from the current Unity activity, so this
		// path needs the Android player and the Google Play services classes.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass cls = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
		var adInfo = cls.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", jo);
		var thumbAdvIDr = adInfo.Call<String>("getId"); 
		thumbAdvID = thumbAdvIDr.ToString();

		GameEvent ev = new GameEvent("gameStarted")
			.AddParam("totalUnlockedCharacters", Characters.current.GetTotalUnlockedCharacters())
				.AddParam("clientVersion", GlobalVariable.ClientVersion)
				.AddParam("androidRegistrationID", androidRegistrationID)
				.AddParam("thumbAdvID", thumbAdvID);
		DDNA.Instance.RecordEvent(ev);

		IsDDNAInitalized = true;

		EngageOnGameStart ();
		
		InvokeRepeating ("GetAppsFlyerAtrr", 1f, 1f); // Application starts so quick that we need periodic trying to catch AppsFlyer attribution
	}

	private void GetAppsFlyerAtrr ()
	{
		if (AppsFlyerManager.current == null)
		{
			// CancelInvoke with no argument stops every pending Invoke on this behaviour, which
			// ends the poll when no AppsFlyer manager exists.
			CancelInvoke();
			return;
		}
		
		if (AppsFlyerManager.current.appsFlyerAttrLoaded) // take it once one time
		{
			// Stops the poll before sending, so the attribution event is recorded only once.
			CancelInvoke();
			appsFlyerAttribution ();
		}
	}

	public static void freeCoinsAwarded (int amount, int balance, string nm)
	{
		GameEvent ev = new GameEvent("freeCoinsAwarded")
			.AddParam("rewardedCoinsAmount", amount)
				.AddParam("giftName", nm)
				.AddParam("coinsBalance", balance);
		DDNA.Instance.RecordEvent(ev);
	}
	
	public static void levelUp (string level, int balance)
	{
		Debug.Log ("DeltaDNAManager::levelUp " + level);
		GameEvent ev = new GameEvent("levelUp")
			.AddParam("levelUpName", level)
				.AddParam("thumbUserDaysInGame", DayInGame.FullDayInGame)
				.AddParam("coinsBalance", balance)
				.AddParam("clientVersion", GlobalVariable.ClientVersion);
		DDNA.Instance.RecordEvent(ev);		
	}

	public static void notificationOpened()
	{
		DDNA.Instance.RecordEvent("notificationOpened");
	}
	
	
	/// <summary>
	/// Sends fixed zeros for the jewel, wood and reward amounts. It uploads right away; besides
	/// DNAUpload, this is the only method here that calls Upload.
	/// </summary>
	public static void rateUs(int balance)
	{
		GameEvent ev = new GameEvent("rateUs")
			.AddParam("goldBalance", balance)
				.AddParam("jewelsBalance", 0)
				.AddParam("rewardName", "COINS")
				.AddParam("rewardedGoldAmount", 0)
				.AddParam("rewardedJewelsAmount", 0)
				.AddParam("woodBalance", 0);
		DDNA.Instance.RecordEvent(ev);
		DDNA.Instance.Upload();
	}
	
	public static void setCheckpoint (string level, int balance, string itemNm)
	{
		Debug.Log ("DeltaDNAManager::setCheckpoint " + level);
		GameEvent ev = new GameEvent("setCheckpoint")
			.AddParam("levelUpName", level)
				.AddParam("thumbUserDaysInGame", DayInGame.FullDayInGame)
				.AddParam("coinsBalance", balance)
				.AddParam("itemName", itemNm)
				.AddParam("clientVersion", GlobalVariable.ClientVersion);
		DDNA.Instance.RecordEvent(ev);
	}

	public static void skipLevel (string level, int balance)
	{
		Debug.Log ("DeltaDNAManager::skipLevel " + level);
		GameEvent ev = new GameEvent("skipLevel")
			.AddParam("levelUpName", level)
				.AddParam("thumbUserDaysInGame", DayInGame.FullDayInGame)
				.AddParam("clientVersion", GlobalVariable.ClientVersion)
				.AddParam("coinsBalance", balance);
		DDNA.Instance.RecordEvent(ev);
	}
	
	public static void transaction(string itemID, string transactionReceipt, string itemlocalizedTitle, string isoCurrencyCode, int localizedPrice, string transactionID, string server )
	{
		string debugLog = string.Empty;
		
		// Only the item ID, price and transaction ID go to the log; the receipt goes to the SDK
		// but is not printed.
		debugLog += itemID + "localizedPrice: " + localizedPrice + " transactionID " + transactionID + "\n"; 
		
		Debug.Log(debugLog);
		
		// Records the purchase as one unit of itemID received, and as localizedPrice in
		// isoCurrencyCode spent.
		GameEvent ev = new GameEvent("transaction")
			.AddParam("transactionName", itemID)
				.AddParam("transactionType", "PURCHASE")
				.AddParam("transactionServer", server)
				.AddParam("transactionReceipt", transactionReceipt)
				.AddParam("transactionID", transactionID)
				.AddParam("productsReceived", new Product().AddItem(itemID, itemlocalizedTitle, 1))
				.AddParam("productsSpent", new Product().SetRealCurrency(isoCurrencyCode, localizedPrice));
		DDNA.Instance.RecordEvent(ev);
	}
	
	
	public static void videoRewardAwarded (string itmname, string rwname, int coinsamount, int day, int balance, int ul)
	{
		GameEvent ev = new GameEvent("videoRewardAwarded")
			.AddParam("itemName", itmname)
				.AddParam("rewardName", rwname)
				.AddParam("rewardedCoinsAmount", coinsamount)
				.AddParam("thumbUserDaysInGame", day)
				.AddParam("userLevel", ul)
				.AddParam("coinsBalance", balance);
		DDNA.Instance.RecordEvent(ev);
	}
	
	public static void winPrize (string itmname, int total)
	{
		GameEvent ev = new GameEvent("winPrize")
			.AddParam("itemName", itmname)
				.AddParam("totalUnlockedCharacters", total);
		DDNA.Instance.RecordEvent(ev);
	}

	public static void share ()
	{
		GameEvent ev = new GameEvent("share")
			.AddParam("thumbUserDaysInGame", DayInGame.FullDayInGame);
		DDNA.Instance.RecordEvent(ev);
	}
	
	public static void appsFlyerAttribution ()
	{
		// GetAppsFlyerAtrr calls this only after appsFlyerAttrLoaded is true; a direct call has no
		// such check.
		AppsFlyerAttr appsFlyerAttr = AppsFlyerManager.current.GetAppsFlyerAttr();
		
		GameEvent ev = new GameEvent("appsFlyerAttribution")
			.AddParam("acquisitionChannel", appsFlyerAttr.af_acquisitionChannel)
				.AddParam("afAttrMediaSource", appsFlyerAttr.af_media_source)
				.AddParam("afAttrStatus", appsFlyerAttr.af_status)
				.AddParam("afAttrCampaign", appsFlyerAttr.af_campaign)
				.AddParam("afAttrIsFacebook", appsFlyerAttr.afAttrIsFacebook)
				.AddParam("afAttrAdgroupName", appsFlyerAttr.afAttrAdgroupName)
				.AddParam("afAttrAdgroupID", appsFlyerAttr.afAttrAdgroupID)
				.AddParam("afAttrCampaignID", appsFlyerAttr.afAttrCampaignID)
				.AddParam("afAttrAdsetName", appsFlyerAttr.afAttrAdsetName)
				.AddParam("afAttrAdsetID", appsFlyerAttr.afAttrAdsetID)
				.AddParam("afAttrAdID", appsFlyerAttr.afAttrAdID);
		DDNA.Instance.RecordEvent(ev);
	}
	
	#region Engagement
	
	private void EngageOnGameStart()
	{
		if (IsDDNAInitalized == false)
		{
			return;
		}

		Engagement engagement = new Engagement("onGameStart");
		// The callback runs when the SDK answers. A null response, or one without parameters,
		// leaves both settings unchanged.
		DDNA.Instance.RequestEngagement (engagement, response => {	
			
			bool dataChanged = false;
						
			if(response != null && response.ContainsKey("parameters")) 
			{
				Dictionary<string, object> dict = (Dictionary<string, object>)response["parameters"]; 

				if(dict.ContainsKey("checkpointFrequency"))
				{
					// Convert.ToInt32 accepts the boxed number whatever numeric type it arrived
					// as. Example: with 2 stored and 3 received, checkpointFrequency becomes 3, is
					// written to PlayerPrefs and marks a change.
					int checkpointFreq = Convert.ToInt32(dict["checkpointFrequency"]);
					if(checkpointFrequency != checkpointFreq)
					{
						checkpointFrequency = checkpointFreq;
						dataChanged = true;
						PlayerPrefs.SetInt("checkpointFrequency", checkpointFrequency);
					}
				}
				
				if(dict.ContainsKey("bannerAdsFlag"))
				{
					string bannerAdsF = Convert.ToString(dict["bannerAdsFlag"]);
					
					Debug.Log("bannerAdsFlag " + bannerAdsF);
					if(bannerAdsFlag != bannerAdsF)
					{
						bannerAdsFlag = bannerAdsF;
						dataChanged = true;
						PlayerPrefs.SetString("bannerAdsFlag", bannerAdsFlag);
					}
				}

				// One Save and one adsFreqSet event cover both settings, and only when at least
				// one of them changed.
				if (dataChanged == true)
				{
					PlayerPrefs.Save();
				
					RecordAdsFrequency();
				}
				
			}}
		);
	}
	
	private void RecordAdsFrequency()
	{
		if (IsDDNAInitalized == false)
		{
			return;
		}		
		
		GameEvent ev = new GameEvent("adsFreqSet")
			.AddParam("bannerAdsFlag", bannerAdsFlag)
				.AddParam("checkpointFrequency", checkpointFrequency);
		DDNA.Instance.RecordEvent(ev);
	}
	
	#endregion

	/// <summary>
	/// Asks the SDK to send the queued events now.
	/// </summary>
	public static void DNAUpload()
	{
		
		DDNA.Instance.Upload ();
		Debug.Log ("DNAUpload");
		
	}
	
}

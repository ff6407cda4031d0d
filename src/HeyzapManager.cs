/*
 * Wraps the Heyzap ad SDK for rewarded videos and a bottom banner. One instance persists across
 * scenes. Start starts the SDK, registers the display listener and fetches the first rewarded ad.
 * The listener turns the SDK's result strings into calls on AdsManager.current: a completed view
 * grants the reward, while an incomplete view or a failure both go to RewardedVideoFiledReward.
 */
using UnityEngine;
using Heyzap;

public class HeyzapManager : MonoBehaviour 
{
	public static HeyzapManager current; 
	private HZBannerShowOptions showOptions;
	
	
	/// <summary>
	/// States other than the three checked here are ignored.
	/// </summary>
	HZIncentivizedAd.AdDisplayListener listener =  delegate (string adState, string adTag) 
	{
		if (adState.Equals("incentivized_result_incomplete")) 
		{
            Debug.Log("did not watch");		
			AdsManager.current.RewardedVideoFiledReward();
		}
		if (adState.Equals ("incentivized_result_complete")) 
		{
			Debug.Log ("Give reward");
			AdsManager.current.RewardedVideoGiveReward();
		}		
		
		if (adState.Equals("failed")) 
		{
             Debug.Log("Filed");
			AdsManager.current.RewardedVideoFiledReward();			
		}
	};

	private void Awake()
	{
		if (current == null)
		{
			current = this;
			DontDestroyOnLoad (gameObject);
		} else
		{
			Destroy(gameObject);
		}
	}
	
	void Start ()
	{
		Debug.Log("HeyzapStart");
		
		HeyzapAds.Start (GlobalVariable.HeyzapKey, HeyzapAds.FLAG_NO_OPTIONS);
		HZIncentivizedAd.SetDisplayListener (listener);
		HZIncentivizedAd.Fetch ();

		HZSetBannerOptions();
		
		HeyzapAds.HideDebugLogs();
		HeyzapAds.HideThirdPartyDebugLogs();
	}
	
	public void StartTestSuit()
	{
		HeyzapAds.ShowMediationTestSuite();
	}
	
	public static void HZIncentivizedAdFetch()
	{
		HZIncentivizedAd.Fetch();
	}
	
	public bool HZIncentivizedAdAvalible()
	{
		if (HZIncentivizedAd.IsAvailable())
		{
			return true;
		}
		
		Debug.Log ("My message: HZIncentivizedAd_NOT_Avalible");
		
		return false;
	}
	
	public void HZIncentivizedAdShow()
	{
		
		
		// When no ad is ready, nothing is shown; a fetch starts instead, so a later call can
		// succeed.
		if (HZIncentivizedAd.IsAvailable ())
		{
			HZIncentivizedAd.Show();
		} 
		else
		{
			HZIncentivizedAd.Fetch();
		}
	}
	
	public void HZSetBannerOptions()
	{
		showOptions = new HZBannerShowOptions();
		showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
	}
	
	public void HZShowBanner ()
	{
		// Uses the options that HZSetBannerOptions built in Start.
		HZBannerAd.ShowWithOptions(showOptions);
		
	}
	
	
	public void HZBannerHide ()
	{
		HZBannerAd.Hide();
	}
	
	
	public void HZBannerDestroy ()
	{
		HZBannerAd.Destroy ();
	}
}

/*
 * Controls banner and rewarded-video ads, and keeps ad pacing state between sessions. Banner work
 * is gated by a purchase check in Storage and by DeltaDNAManager.bannerAdsFlag. StartAds and
 * DestroyAds toggle adsStarted, which the orientation handler reads before rebuilding the banner.
 * A rewarded video runs in two steps: RewardedVideoShow records the reward point and pauses audio
 * and GUI, then RewardedVideoGiveReward or RewardedVideoFiledReward resumes the game for that
 * point. The last gift-video time and a game-over counter are kept in PlayerPrefs, loaded in Start
 * and written back as soon as they change.
 */
using UnityEngine;
using System;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Where a rewarded video was requested; kept in VRpoint so the later reward or failure
    /// callback knows which flow to resume.
    /// </summary>
    public enum VideoRewardPoint
    {
        Continue,
        Save,
        Gift
    };

    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened instance is the one
    /// other classes reach.
    /// </summary>
    public static AdsManager current;

    public bool SimulateAdsInEditor = false;

    /// <summary>
    /// Position in a cycle that IncGamoverValues advances from 1 up to interstantialGamoverCountMax
    /// and then wraps; persisted under a PlayerPrefs key of the same name.
    /// </summary>
    int interstantialGamoverCount = 0;
    int interstantialGamoverCountMax;

    /// <summary>
    /// Time of the last gift video; EventRewardedVideoAvalible compares it with
    /// GlobalVariable.RewardedVideoWaitTimer.
    /// </summary>
    DateTime lastRewardedVideoTimer;
    /// <summary>
    /// True from StartAds until DestroyAds; while false the orientation handler returns at once.
    /// </summary>
    bool adsStarted;

    VideoRewardPoint VRpoint = VideoRewardPoint.Continue;

    void Awake()
    {
        current = this;
    }

    void OnEnable()
    {
        // Subscribes only under the same conditions that OnDisable checks, so the removal there
        // matches this addition.
        if ((!Storage.IfItemPurchased("com.dorverel.zcmc.noads")) && DeltaDNAManager.current != null)
        {
            if (DeltaDNAManager.bannerAdsFlag == "ENABLED")
            {
                DeviceChange.OnOrientationChange += MyOrientationChangeCode;
            }
        }
    }
    void OnDisable()
    {
        if ((!Storage.IfItemPurchased("com.dorverel.zcmc.noads")) && DeltaDNAManager.current != null)
        {
            if (DeltaDNAManager.bannerAdsFlag == "ENABLED")
            {
                DeviceChange.OnOrientationChange -= MyOrientationChangeCode;
            }
        }
    }

    void MyOrientationChangeCode(DeviceOrientation orientation)
    {
        if (!adsStarted) return;
        // Destroying and then showing again makes the banner be created anew for the new
        // orientation.
        HeyzapManager.current.HZBannerDestroy();
        HeyzapManager.current.HZShowBanner();

        switch (orientation)
        {
            case DeviceOrientation.Portrait:
                break;
            case DeviceOrientation.PortraitUpsideDown:
                break;
            case DeviceOrientation.LandscapeLeft:
                break;
            case DeviceOrientation.LandscapeRight:
                break;
        }
    }

    void Start()
    {
        interstantialGamoverCountMax = GlobalVariable.InterstantialGamoverCountMax;
        if (PlayerPrefs.HasKey("lastRewardedVideoTimer"))
        {
            // The stored value is the string form of DateTime.ToBinary written by SaveEventTimer,
            // so it is parsed back to a long before FromBinary.
            lastRewardedVideoTimer = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lastRewardedVideoTimer")));

        }
        else
        {
            // With no saved value the timer holds the smallest DateTime, meaning no gift video is
            // on record.
            lastRewardedVideoTimer = DateTime.FromBinary(0);
        }

        if (PlayerPrefs.HasKey("interstantialGamoverCount"))
        {
            interstantialGamoverCount = PlayerPrefs.GetInt("interstantialGamoverCount");
        }
        else
        {
            interstantialGamoverCount = 0;
        }

    }

    public bool RewardedVideoAvalible()
    {
        if (HeyzapManager.current != null && HeyzapManager.current.HZIncentivizedAdAvalible())
        {
            return true;
        }
        return false;
    }

    public void StartAds()
    {
        // adsStarted is set whenever the item is not purchased, even when the banner flag keeps
        // the banner hidden.
        if ((!Storage.IfItemPurchased("com.dorverel.zcmc.noads")))
        {
            if (DeltaDNAManager.current != null && DeltaDNAManager.bannerAdsFlag == "ENABLED")
            {
                HeyzapManager.current.HZShowBanner();
            }
            adsStarted = true;
        } 
    }

    public void DestroyAds()
    {
        HeyzapManager.current.HZBannerDestroy();
        adsStarted = false;
    }

    public bool EventRewardedVideoAvalible()
    {
        // Both checks must pass: the wait since the last gift video must have elapsed and an
        // incentivized ad must be available.
        if (CheckTimer.current.Check(lastRewardedVideoTimer, GlobalVariable.RewardedVideoWaitTimer))
        {
            if (RewardedVideoAvalible())
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public void RewardedVideoShow(VideoRewardPoint vr)
    {
        // The choice is stored before the ad starts because the outcome arrives later through
        // RewardedVideoGiveReward or RewardedVideoFiledReward.
        VRpoint = vr;
        AudioManager.current.StopSound();
        MusicManager.current.StopSound();
        GuiManager.current.StopAllCoroutines();
        GuiManager.current.mainGUI.SetActive(false);
        if (HeyzapManager.current != null)
        {
            HeyzapManager.current.HZIncentivizedAdShow();
        }
        else
        {
            // Without an ad manager the failure path runs at once, so the sounds and the game
            // resume instead of staying paused.
            RewardedVideoFiledReward();
        }
    }

    public void RewardedVideoFiledReward()
    { 
        AudioManager.current.PlaySound();
        MusicManager.current.PlaySound();
        GuiManager.current.ContinueGameAfterFiledRewarded(VRpoint);
    }

    public void RewardedVideoGiveReward()
    {
        AudioManager.current.PlaySound();
        MusicManager.current.PlaySound();
        switch (VRpoint)
        {
            case VideoRewardPoint.Continue:                    
                if (DeltaDNAManager.current != null)
                {
                    DeltaDNAManager.videoRewardAwarded("Continue", "REVIVE", 0, DayInGame.FullDayInGame, Storage.GetMoneyBalance(), GameManager.current.currentLevel);
                }
                GuiManager.current.ContinueGameAfterRewarded(VideoRewardPoint.Continue);
                break;
            case VideoRewardPoint.Save:
                if (DeltaDNAManager.current != null)
                {
                    DeltaDNAManager.videoRewardAwarded("Save", "CHECKPOINT", 0, DayInGame.FullDayInGame, Storage.GetMoneyBalance(), GameManager.current.currentLevel);
                }
                GuiManager.current.ContinueGameAfterRewarded(VideoRewardPoint.Save);
                break;
            case VideoRewardPoint.Gift:
                // Only the gift point restarts the wait timer, and it continues through the reward
                // window rather than through GuiManager.
                SaveEventTimer();
                WindowsManager.current.ShowWindow("windows/RewardedVideo");
                break;
        }   
    }

    public void SaveEventTimer()
    {
        lastRewardedVideoTimer = DateTime.Now;
        PlayerPrefs.SetString("lastRewardedVideoTimer", lastRewardedVideoTimer.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public void IncGamoverValues()
    {
        // Example with a maximum of 3: successive calls give 1, 2, 3, 1, 2 and so on; a stored
        // value at or above the maximum becomes 1 on the next call.
        if (interstantialGamoverCount < interstantialGamoverCountMax)
        {
            interstantialGamoverCount += 1;
        }
        else
        {
            interstantialGamoverCount = 1;
        }
        // Saved straight away so the count survives the app being closed.
        PlayerPrefs.SetInt("interstantialGamoverCount", interstantialGamoverCount);
        PlayerPrefs.Save();
    }

}

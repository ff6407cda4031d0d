/*
 * Starts the attribution SDK once per app run and turns the conversion data it reports into an
 * AppsFlyerAttr record. AppsFlyerManager keeps a single instance alive across scenes. Start
 * registers the SDK and requests conversion data, and ParseConverationData copies recognised keys
 * from the JSON text into the shared record before raising appsFlyerAttrLoaded. Other code reads
 * the record through GetAppsFlyerAttr.
 */
using System;
using UnityEngine;

/// <summary>
/// Attribution values that keep "No data" for any key the conversion data does not supply; once
/// parsed, af_status holds only ORGANIC or NON-ORGANIC.
/// </summary>
[Serializable]
public class AppsFlyerAttr
{
    public string af_status = "No data";
    public string af_media_source = "No data";
    public string af_campaign = "No data";
    public string af_acquisitionChannel = "No data";

    /// <summary>
    /// Set from the is_fb key; the fields below carry the ad-group, campaign, ad-set and ad names
    /// and ids.
    /// </summary>
    public bool afAttrIsFacebook = false;
    //fb
    public string afAttrAdgroupName = "No data";
    public string afAttrAdgroupID = "No data";
    public string afAttrCampaignID = "No data";
    public string afAttrAdsetName = "No data";
    public string afAttrAdsetID = "No data";
    public string afAttrAdID = "No data";
}

public class AppsFlyerManager : MonoBehaviour
{

    public static AppsFlyerManager current;
    string devKey = "YOUR_APPSFLYER_DEV_KEY";

    AppsFlyerAttr appsFlyerAttr = new AppsFlyerAttr();
    public bool appsFlyerAttrLoaded = false;

    void Awake()
    {
        // The first instance survives scene loads; any later copy destroys its own GameObject, so
        // the SDK calls in Start are made by one object.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        AppsFlyer.init(devKey); // DevKey
		AppsFlyer.setIsDebug(true);
        AppsFlyer.setAppID(GlobalVariable.PackageName); // set BundleIdentifier as AppID
        // The argument names the GameObject that receives the conversion-data callback, so an
        // object with that name has to exist.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks"); // AppsFlyer Attribution
    }

    public void ParseConverationData(string cd)
    {
        JSONObject json = new JSONObject(cd);

        // keys and list are parallel, so index i pairs a key with its value; null keys are skipped
        // and unknown keys ignored, leaving earlier values in place.
        for (int i = 0; i < json.Count; i++)
        {
            if (json.keys[i] != null)
            {
                string key = json.keys[i];

                switch (key)
                {
                    case "af_status":
                        appsFlyerAttr.af_status = "" + json.list[i];
                        // Any status other than exactly "Organic", including a differently cased
                        // one, becomes NON-ORGANIC.
                        if (appsFlyerAttr.af_status == "Organic")
                        {
                            appsFlyerAttr.af_status = "ORGANIC";
                        }
                        else
                        {
                            appsFlyerAttr.af_status = "NON-ORGANIC";
                        }
                        break;
                    case "media_source":
                        appsFlyerAttr.af_media_source = "" + json.list[i];
                        break;
                    case "campaign":
                        appsFlyerAttr.af_campaign = "" + json.list[i];
                        break;
                    case "media_source/campaign":
                        appsFlyerAttr.af_acquisitionChannel = "" + json.list[i];
                        break;

                    case "is_fb":
                        string is_fb = "" + json.list[i];
                        // Only the exact text "True" sets the flag; any other value clears it.
                        if (is_fb == "True")
                        {
                            appsFlyerAttr.afAttrIsFacebook = true;
                        }
                        else
                        {
                            appsFlyerAttr.afAttrIsFacebook = false;
                        }
                        break;
                    case "adgroup":
                        appsFlyerAttr.afAttrAdgroupName = "" + json.list[i];
                        break;
                    case "adgroup_id":
                        appsFlyerAttr.afAttrAdgroupID = "" + json.list[i];
                        break;
                    case "campaign_id":
                        appsFlyerAttr.afAttrCampaignID = "" + json.list[i];
                        break;
                    case "adset":
                        appsFlyerAttr.afAttrAdsetName = "" + json.list[i];
                        break;
                    case "adset_id":
                        appsFlyerAttr.afAttrAdsetID = "" + json.list[i];
                        break;
                    case "ad_id":
                        appsFlyerAttr.afAttrAdID = "" + json.list[i];
                        break;
                }	
            }        
        }

        print("****AppsFlyer Data: " +
                  "Status: " + appsFlyerAttr.af_status +
                  " Media Source: " + appsFlyerAttr.af_media_source +
                  " Campaign: " + appsFlyerAttr.af_campaign + 
            " af_acquisitionChannel: " + appsFlyerAttr.af_acquisitionChannel);

        // Raised after every parse, even when no key matched, so it marks that data arrived rather
        // than that any field changed.
        appsFlyerAttrLoaded = true;

    }

    public AppsFlyerAttr GetAppsFlyerAttr()
    {
        // Returns the live record rather than a copy, so callers see later parses and any change
        // they make reaches this manager.
        return appsFlyerAttr;
    }
}

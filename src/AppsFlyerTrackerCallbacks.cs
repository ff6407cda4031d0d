using UnityEngine;

/// <summary>
/// The object AppsFlyer.loadConversionData names; the SDK sends it the install's conversion data,
/// which goes on to AppsFlyerManager.
/// </summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour {

	public void didReceiveConversionData(string conversionData) {
		AppsFlyerManager.current.ParseConverationData (conversionData);
	}
}

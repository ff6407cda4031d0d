// Stands in for the AppsFlyer attribution SDK: records its set-up and hands on conversion data that a setting gives it.
// Setting: AppsFlyer.ConversionData (string, JSON): sent by loadConversionData to the named object's
// didReceiveConversionData(string); null sends nothing.
public static class AppsFlyer
{
	public static string ConversionData;
	public static string DevKey { get; private set; }
	public static string AppID { get; private set; }
	public static bool IsDebug { get; private set; }

	public static void init(string devKey) { DevKey = devKey; }
	public static void setAppID(string appID) { AppID = appID; }
	public static void setIsDebug(bool isDebug) { IsDebug = isDebug; }

	public static void loadConversionData(string callbackObject)
	{
		if (ConversionData == null)
			return;
		UnityEngine.GameObject target = UnityEngine.GameObject.Find(callbackObject);
		if (target == null)
			UnityEngine.Debug.Log("AppsFlyer: no object " + callbackObject + " for conversion data");
		else
			target.SendMessage("didReceiveConversionData", ConversionData);
	}
}

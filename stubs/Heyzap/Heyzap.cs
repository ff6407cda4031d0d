// Stands in for the Heyzap ads SDK: a fetched rewarded video is watched at once; banners keep and print their state.
// Setting: HZIncentivizedAd.Result (string): the state Show reports, default "incentivized_result_complete"
// ("incentivized_result_incomplete" or "failed" for the failure paths).
namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) { }
		public static void HideDebugLogs() { }
		public static void HideThirdPartyDebugLogs() { }
		public static void ShowMediationTestSuite() { UnityEngine.Debug.Log("Heyzap: mediation test suite"); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		public static string Result = "incentivized_result_complete";
		static AdDisplayListener listener;
		static bool available;

		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static void Fetch() { available = true; }
		public static bool IsAvailable() { return available; }

		public static void Show()
		{
			if (!available)
				return;
			available = false;
			if (listener != null)
				listener(Result, "default");
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_BOTTOM = "bottom";
		public string Position = POSITION_BOTTOM;
	}

	public static class HZBannerAd
	{
		// "none", "shown at <position>", "hidden" or "destroyed".
		public static string State = "none";

		public static void ShowWithOptions(HZBannerShowOptions options) { Set("shown at " + options.Position); }
		public static void Hide() { Set("hidden"); }
		public static void Destroy() { Set("destroyed"); }

		static void Set(string state)
		{
			State = state;
			UnityEngine.Debug.Log("Heyzap banner " + state);
		}
	}
}

/*
 * Checks what the game sends to the DeltaDNA analytics log: the start event and engagement answer,
 * events raised in play and uploaded on quit, attribution from conversion data, and whole days in
 * game. Each test's constructor passes the base class an engagement answer of frequency 3 with
 * banners ENABLED, plus non-organic Facebook conversion data. Events are read back through
 * Recorded while they are still held, before any upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeltaDNA;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Analytics events, the onGameStart engagement, attribution and the days in game.</summary>
public class AnalyticsTests : GameTest
{
	static Options Engaged(Dictionary<string, object> answer) => new Options { Engagement = answer,
		ConversionData = "{\"af_status\":\"Non-organic\",\"media_source\":\"fb\",\"is_fb\":true}" };

	static Dictionary<string, object> Answer(int frequency, string banner) =>
		new Dictionary<string, object> { ["checkpointFrequency"] = frequency, ["bannerAdsFlag"] = banner };

	public AnalyticsTests() : base(Engaged(Answer(3, "ENABLED"))) { }

	/// <summary>
	/// Reads only the events still held in DDNA.Instance.Events, so anything already uploaded is no
	/// longer counted.
	/// </summary>
	static List<GameEvent> Recorded(string name) => DDNA.Instance.Events.Where(e => e.Name == name).ToList();

	[Fact]
	public void TheStartRecordsGameStartedAndTakesTheEngagementsChanges()
	{
		// Exactly one gameStarted event is expected. A fresh start has no unlocked characters, and
		// its advertising id must parse as a Guid.
		var started = Assert.Single(Recorded("gameStarted")).Parameters;
		Assert.Equal(GlobalVariable.ClientVersion, started["clientVersion"]);
		Assert.Equal(0, started["totalUnlockedCharacters"]);
		Assert.True(Guid.TryParse((string)started["thumbAdvID"], out _));
		var set = Assert.Single(Recorded("adsFreqSet")).Parameters;
		Assert.Equal(("ENABLED", 3), (set["bannerAdsFlag"], set["checkpointFrequency"]));
		// The engagement answer must also be saved to PlayerPrefs, not only reported.
		Assert.Equal((3, "ENABLED"), (PlayerPrefs.GetInt("checkpointFrequency"), PlayerPrefs.GetString("bannerAdsFlag")));
	}

	[Fact]
	public void EventsAreRecordedWhereTheGameRaisesThemAndQuitUploadsThem()
	{
		string s = Run(ToGameOver) + Run("call EventManager.ActivateEvent 0 0", "wait 2", "call RewardedVideo.YesButton",
			"call ShareManager.Share", "call GuiManager.RateUsButton", "call GuiManager.LoadGift 0", "wait 1", "call FreeGift.Activate", "wait 2.5",
			"call LocalPushWindow.YesButton", "call FreeGift.LoadGame", "call Storage.GiveMoney 1000", "call GuiManager.LoadShop 1", "wait 1",
			"call PrizeMachine.Activate", "wait 3", "call Shop.Back", "wait 1");
		// Only the purchase and the calls after it run with Pay set.
		UnityEngine.Purchasing.UnityPurchasing.Pay = true;
		s += Run("call IAPManager.BuyMyItem com.dorverel.zcmc.200coins", "wait 1", "call EventManager.ActivateEvent 5 0",
			"call GuiManager.RestartGame", "wait 35", "call GuiManager.SaveProgressYesButton", "quit");
		// The levelUp names 2 and 3 and the skipLevel name 1 are checked as text inside the upload
		// log.
		foreach (var name in new[] { "videoRewardAwarded", "share", "rateUs", "freeCoinsAwarded", "notificationOpened", "winPrize", "transaction",
			"skipLevel {levelUpName: 1", "levelUp {levelUpName: 2", "levelUp {levelUpName: 3", "setCheckpoint {levelUpName: 3" })
			Assert.Contains("DeltaDNA upload: " + name, s);
		// After the quit, no event is left held.
		Assert.Empty(DDNA.Instance.Events);
	}

	[Fact]
	public void ConversionDataIsRecordedAsAttributionOnceWhenLoaded()
	{
		Assert.True(AppsFlyerManager.current.appsFlyerAttrLoaded);
		// Attribution is loaded at start but not yet recorded. It appears once the five-second
		// wait has run, exactly once.
		Assert.Empty(Recorded("appsFlyerAttribution"));
		Run("wait 5");
		var attr = Assert.Single(Recorded("appsFlyerAttribution")).Parameters;
		// The conversion status "Non-organic" must be recorded as "NON-ORGANIC".
		Assert.Equal(("NON-ORGANIC", "fb", true), (attr["afAttrStatus"], attr["afAttrMediaSource"], attr["afAttrIsFacebook"]));
	}

	[Fact]
	public void DaysInGameCountWholeDaysSinceTheFirstStartAndTheEventsCarryThem()
	{
		Assert.Equal(0, DayInGame.FullDayInGame);
		// The checkpoint is stored as a DateTime.ToBinary string set 3 days 23 hours back. Only
		// whole days count, so the expected value is 3, not 4.
		PlayerPrefs.SetString("FullDayInGameTimeCheckPoint", DateTime.Now.AddDays(-3).AddHours(-23).ToBinary().ToString());
		PlayerPrefs.Save();
		Restart();
		Assert.Equal(3, DayInGame.FullDayInGame);
		Run("call ShareManager.Share");
		Assert.Equal(3, Assert.Single(Recorded("share")).Parameters["thumbUserDaysInGame"]);
	}

	[Fact]
	public void AnEngagementAnswerThatDiffersReplacesTheSavedOneAndAnIdenticalOneChangesNothing()
	{
		// This is the same answer the constructor gave, so nothing differs and no adsFreqSet event
		// is raised.
		Restart(Engaged(Answer(3, "ENABLED")));
		Assert.Empty(Recorded("adsFreqSet"));
		Restart(Engaged(new Dictionary<string, object> { ["checkpointFrequency"] = 0 }));
		var set = Assert.Single(Recorded("adsFreqSet")).Parameters;
		// The answer carries only the frequency, so the banner flag keeps its saved ENABLED.
		Assert.Equal(("ENABLED", 0), (set["bannerAdsFlag"], set["checkpointFrequency"]));
		Restart(Engaged(null));
		Assert.Empty(Recorded("adsFreqSet"));
		// A null answer raises no event and leaves the saved values as they were.
		Assert.Equal((0, "ENABLED"), (DeltaDNAManager.checkpointFrequency, DeltaDNAManager.bannerAdsFlag));
	}

	[Fact]
	public void ParseConverationDataMapsStatusFacebookAndTheNamedFields()
	{
		var af = AppsFlyerManager.current;
		af.ParseConverationData("{\"af_status\":\"Organic\",\"is_fb\":false,\"campaign\":\"c\",\"media_source/campaign\":\"m/c\",\"adgroup\":\"g\","
			+ "\"adgroup_id\":\"1\",\"campaign_id\":\"2\",\"adset\":\"s\",\"adset_id\":\"3\",\"ad_id\":\"4\"}");
		var a = af.GetAppsFlyerAttr();
		// This data has no media_source, yet "fb" is expected, which is the value from the
		// constructor's conversion data. Fields that are absent keep earlier values.
		Assert.Equal(("ORGANIC", false, "fb", "c", "m/c"), (a.af_status, a.afAttrIsFacebook, a.af_media_source, a.af_campaign, a.af_acquisitionChannel));
		Assert.Equal(("g", "1", "2", "s", "3", "4"), (a.afAttrAdgroupName, a.afAttrAdgroupID, a.afAttrCampaignID, a.afAttrAdsetName, a.afAttrAdsetID, a.afAttrAdID));
		af.ParseConverationData("{\"af_status\":\"organic\",\"is_fb\":true}");
		// The same object from before the second parse is read again, so it must be updated in
		// place. Lower-case "organic" is expected to give NON-ORGANIC.
		Assert.Equal(("NON-ORGANIC", true), (a.af_status, a.afAttrIsFacebook));
	}
}

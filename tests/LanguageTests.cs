/*
 * Checks which language LanguageManager settles on at start, from the system language and
 * ForceLanguage, and that the chosen texts reach the intro, the offers, the windows, the daily
 * rows and the shop. A second class checks that turning the screen eases the camera size and shows
 * the banner again.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The language LanguageManager picks at the start and what then shows it.</summary>
public class LanguageTests : GameTest
{
	/// <summary>
	/// Every test in this class begins in Russian.
	/// </summary>
	public LanguageTests() : base(new Options { Language = "Russian" }) { }

	[Fact]
	public void ARussianStartShowsRussianTexts()
	{
		// One string gathers the printout of many screens; CheckRateTimer is called 99 times
		// before RateUS is shown.
		string s = Run("show Intro") + Run(ToGameOver) + Run("show Offers", "call EventScript.Push", "wait 2", "show RewardedVideo",
			"call RewardedVideo.YesButton", "call LocalPush.ScheduleNotification FreeGift", "show Reminder", "call LocalPushWindow.LaterButton",
			"call IAPManager.BuyMyItem com.dorverel.zcmc.noads", "show IAPConnect", "call IAPConnect.NoButton")
			+ Run(Enumerable.Repeat("call StartRate.CheckRateTimer", 99).ToArray())
			+ Run("show RateUS", "call GuiManager.LoadGift 1", "wait 1", "show Day0/Label", "call GuiManager.LoadGame",
				"call GuiManager.LoadShop 0", "wait 1", "show ShopGUI/Name", "call GuiManager.LoadGame", "call GuiManager.LoadShop 3", "wait 1", "show ShopGUI/Name");
		foreach (var text in new[] { "Intro/Text: Загрузка...", "0VideoCoins(Clone)/Text: Бесплатные монеты", "3DailyReward(Clone)/Text: Ежедневный подарок",
			"RewardedVideo(Clone)/Text: Спасибо!  /  Держите 30 монет!", "Reminder(Clone)/Text: Напомнить когда будет", "Reminder(Clone)/Later/Text: Спросить",
			"IAPConnect(Clone)/Text: Подключение к", "RateUS(Clone)/Text: Нравится игра?", "Day0/Label: 1 дней в игре!", "Name: Бегун 1", "Name: 200 монет" })
			Assert.Contains(text, s);
	}

	[Fact]
	public void TheSystemLanguagePicksTheSetChineseKeepsTheScenesAnOtherGetsEnglishAndAForcedOneWins()
	{
		var cases = new (string lang, string force, string loading, string art)[] { ("English", null, "Loading...", "EN"), ("Spanish", null, "Cargando ....", "ES"),
			("German", null, "Ladet...", "DE"), ("French", null, "Chargement...", "FR"), ("Portuguese", null, "Carregando...", "BR"),
			("Italian", null, "Caricamento...", "IT"), ("ChineseSimplified", null, "加载中...", "EN"), ("Japanese", null, "Loading...", "EN"),
			("Japanese", "German", "Ladet...", "DE"), ("Russian", "Italian", "Caricamento...", "IT") };
		// Each case restarts on the same prefs folder with its own system language and forced
		// language.
		foreach (var c in cases)
		{
			Restart(new Options { Language = c.lang, ForceLanguage = c.force });
			var l = LanguageManager.current;
			Assert.Contains("Intro/Text: " + c.loading, Run("show Intro"));
			// Languages without their own art, Chinese and Japanese among them, use the EN level
			// image.
			Assert.Equal("level_" + c.art, l.levelImage.name);
			// The Eng font goes with EN art and with Chinese; every other art uses RusDoich.
			Assert.Equal(c.lang.StartsWith("Chinese") || c.art == "EN" ? "Eng" : "RusDoich", l.mainFont.name);
			// Chinese leaves eventText[0, 1] null, while every other case sets it to an empty
			// string.
			Assert.Equal(c.lang.StartsWith("Chinese") ? null : "", l.eventText[0, 1]);
		}
	}
}

public class OrientationTests : GameTest
{
	/// <summary>
	/// Banner ads are turned on through the engagement values.
	/// </summary>
	public OrientationTests() : base(new Options { Engagement = new Dictionary<string, object> { ["bannerAdsFlag"] = "ENABLED" } }) { }

	[Fact]
	public void ATurnEasesTheCameraOverTwoSecondsAndShowsTheBannerAgain()
	{
		Assert.Contains("Heyzap banner shown", Run(ToGameOver));
		var cam = Camera.main;
		// 11.8 is the portrait size.
		Assert.Equal(11.8f, cam.orthographicSize);
		string turn = Run("rotate 1920 1080", "wait 1");
		// One second into the turn, the size lies between the two end values.
		Assert.InRange(cam.orthographicSize, 8.5f, 11f);
		// The turn destroys the banner and shows it again; \r is stripped before the comparison.
		Assert.Contains("Heyzap banner destroyed\nHeyzap banner shown", turn.Replace("\r", ""));
		Run("wait 1.1");
		// 2.1 s after the turn the size has reached the landscape value of 8.
		Assert.Equal(8f, cam.orthographicSize);
		Assert.Contains("Name: Runner 2", Run("call GuiManager.LoadShop 0", "wait 1", "swipe left", "wait 1", "show ShopGUI/Name"));
		// Turning back eases the size to 11.8 again.
		Run("call GuiManager.LoadGame", "rotate 1080 1920", "wait 2.1");
		Assert.Equal(11.8f, cam.orthographicSize);
	}
}

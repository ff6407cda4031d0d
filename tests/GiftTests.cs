/*
 * Covers the free gift and the daily reward, opened through GuiManager.LoadGift 0 and 1. It checks
 * their coin count-up, the wait times and reward rows that persist in PlayerPrefs across restarts,
 * and the reminder window that decides whether local notifications are scheduled. Notifications
 * are read from the printed lines, and the ids from NotificationIdHandler and the
 * LocalPush.freeGiftId pref. Claim opens one kind of gift, activates it and waits past the
 * count-up.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

/// <summary>The free gift, the daily reward and the local notifications.</summary>
public class GiftTests : GameTest
{
	static GameManager Gm => GameManager.current;
	static LanguageManager Lang => LanguageManager.current;

	/// <summary>
	/// Kind 0 is the free gift and kind 1 the daily reward; the 5.5 s wait outlasts the 100-coin
	/// count-up seen in the first test.
	/// </summary>
	string Claim(int kind) => Run("call GuiManager.LoadGift " + kind, "call FreeGift.Activate", "wait 5.5", "show GiftGUI");

	[Fact]
	public void TheFirstGiftIsTheLargestCountsUpAndItsWaitSurvivesARestart()
	{
		Run("wait 1", "tap", "wait 1");
		// No wait is set before the first gift.
		Assert.Equal(0, GlobalVariable.GetFreeGiftWaitTimer());
		string box = Run("call GuiManager.LoadGift 0", "show GiftGUI");
		Assert.Contains("GiftGUI/Open", box);
		Assert.Contains("Prize/Count: 100", Run("call FreeGift.Activate", "wait 1.5", "show GiftGUI"));
		int counted = int.Parse(Run("wait 1.3", "show GiftGUI/Coins").Split(": ")[1]); // 0.7 s, then a coin a frame
		// Part-way through, the count is 20 to 40 while the balance stays 0, because coins are
		// banked only when the count-up ends.
		Assert.InRange(counted, 20, 40);
		Assert.Equal(0, Storage.GetMoneyBalance());
		string done = Run("wait 3", "show GiftGUI");
		Assert.Contains("GiftGUI/Coins: 100", done);
		Assert.Contains("GiftGUI/Play", done);
		Assert.Equal(100, Storage.GetMoneyBalance());
		Assert.Contains("MainMenu/Play", Run("call LocalPushWindow.LaterButton", "call FreeGift.LoadGame", "show MainMenu"));
		// Claiming sets the next wait to 6.
		Assert.Equal(6, GlobalVariable.GetFreeGiftWaitTimer());
		var given = Gm.lastFreeGift;
		Assert.True(DateTime.Now - given < TimeSpan.FromMinutes(1));

		// Restart reuses the prefs folder, so both the wait and the time of the last gift come
		// back.
		Restart();
		Assert.Equal(6, GlobalVariable.GetFreeGiftWaitTimer());
		Assert.Equal(given, Gm.lastFreeGift);
		Run("wait 1", "tap", "wait 1", "call GuiManager.LoadGift 0");
		// The next prize comes from the GlobalVariable.FreeGift list.
		Assert.Contains(FreeGift.current.coinPrize, GlobalVariable.FreeGift);
	}

	[Fact]
	public void TheDailyRewardShowsTheDaysAndItsOfferTheTimeLeft()
	{
		Run("wait 1", "tap", "wait 1");
		string rows = Run("call GuiManager.LoadGift 1", "show DailyRewards");
		// The rows show days 1 to 5, with 20 coins on day 1 and 60 on day 5.
		Assert.Contains("Day0/Label: 1 " + Lang.dailyReward, rows);
		Assert.Contains("Day0/Coins: 20", rows);
		Assert.Contains("Day4/Label: 5 " + Lang.dailyReward, rows);
		Assert.Contains("Day4/Coins: 60", rows);
		Assert.Contains("GiftGUI/Coins: 20", Claim(1));
		Assert.Equal(20, Storage.GetMoneyBalance());
		Run("call LocalPushWindow.LaterButton", "call FreeGift.LoadGame");

		// 1439.5 minutes is 30 s short of a day, and the timer shows that half minute as 0H 1M.
		Gm.SavePlayerStats("lastDailyGift", DateTime.Now.AddMinutes(-1439.5), 0, 0f);
		Assert.Contains("0H 1M", Run("call GuiManager.RestartGame", "wait 0.5", "call GameManager.GameOver", "wait 1", "show 7DailyRewardTimer"));
		Restart();
		// After the restart the next claim is day 2, worth 30 coins.
		string next = Run("wait 1", "tap", "wait 1", "call GuiManager.LoadGift 1", "show DailyRewards/Day0");
		Assert.Contains("Label: 2 " + Lang.dailyReward, next);
		Assert.Contains("Coins: 30", next);
	}

	[Fact]
	public void RowsPastTheListKeepItsLastValueAndTwoDaysWithoutAClaimStartAgain()
	{
		// 47 h is under two days, so day 8 stands and the rows run from day 8 to day 12.
		Gm.SavePlayerStats("lastDailyGift", DateTime.Now.AddHours(-47), 0, 0f);
		PlayerPrefs.SetInt("dayInGame", 8);
		Restart();
		string rows = Run("wait 1", "tap", "wait 1", "call GuiManager.LoadGift 1", "show DailyRewards");
		Assert.Contains("Day0/Label: 8 ", rows);
		// Every day past the end of the coin list pays the list's last value, 100.
		Assert.Contains("Day1/Coins: 100", rows);
		Assert.Contains("Day4/Label: 12 ", rows);
		Assert.Contains("Day4/Coins: 100", rows);
		Run("call FreeGift.LoadGame");
		// 48.1 h without a claim starts over at day 1 with 20 coins.
		Gm.SavePlayerStats("lastDailyGift", DateTime.Now.AddHours(-48.1), 0, 0f);
		string reset = Run("call GuiManager.LoadGift 1", "show DailyRewards/Day0");
		Assert.Contains("Label: 1 ", reset);
		Assert.Contains("Coins: 20", reset);
	}

	[Fact]
	public void YesSchedulesFortyRemindersTheThirdOnWithTheDayText()
	{
		Run("wait 1", "tap", "wait 1");
		Assert.Contains("Reminder(Clone)/Yes", Claim(0) + Run("show Reminder"));
		// Yes closes the window and schedules 40 free-gift reminders: the first at 6 minutes, then
		// one a day later, then from the third on a week apart, since (267 - 8) / 37 steps = 7
		// days; the third and later use the day text.
		string set = Run("call LocalPushWindow.YesButton", "show Reminder");
		Assert.DoesNotContain("Reminder(Clone)", set);
		Assert.Contains("Notification 1 in 00:06:00: FreeGift - " + Lang.notificationFreeGiftText, set);
		Assert.Contains("Notification 2 in 1.00:06:00: FreeGift - " + Lang.notificationFreeGiftText, set);
		Assert.Contains("Notification 3 in 8.00:06:00: FreeGift - " + Lang.notificationFreeGiftTextDay, set);
		Assert.Contains("Notification 40 in 267.00:06:00: FreeGift - " + Lang.notificationFreeGiftTextDay, set);
		Assert.Equal(40, NotificationIdHandler.GetScheduledNotificaions().Count);
		// Id 41 comes straight after the 40 free-gift ids.
		Assert.Contains("Notification 41 in 1.00:00:00: DailyReward", Claim(1)); // answered: no window
	}

	[Fact]
	public void LaterAsksAgainAndNoStopsSchedulingForGood()
	{
		Run("wait 1", "tap", "wait 1");
		Claim(0);
		// Later schedules nothing, and the window comes back at the next claim.
		Run("call LocalPushWindow.LaterButton");
		Assert.Empty(NotificationIdHandler.GetScheduledNotificaions());
		Assert.Contains("Reminder(Clone)", Claim(1) + Run("show Reminder"));
		// No is stored, so after the restart the claim prints Dont Allow and opens no window.
		Run("call LocalPushWindow.NoButton");
		Restart();
		string none = Run("wait 1", "tap", "wait 1") + Claim(0) + Run("show Reminder");
		Assert.Contains("ScheduleNotification Dont Allow", none);
		Assert.DoesNotContain("Reminder(Clone)", none);
		Assert.Empty(NotificationIdHandler.GetScheduledNotificaions());
	}

	[Fact]
	public void TwoRequestsOpenOneReminderAndLaterDropsBoth()
	{
		Run("wait 1", "tap", "wait 1");
		Claim(0);
		Claim(1);
		// Two claims give a single window.
		Assert.Single(Run("show Reminder").Split('\n'), l => l.EndsWith("Reminder(Clone)/Yes"));
		Run("call LocalPushWindow.LaterButton");
		Assert.DoesNotContain("Reminder(Clone)", Run("show Reminder"));
		// After Later, a fresh request followed by Yes schedules only the daily reward, which
		// shows that Later also dropped the free-gift request.
		LocalPush.current.ScheduleNotification("DailyReward");
		string set = Run("call LocalPushWindow.YesButton");
		Assert.Contains("DailyReward", set);
		Assert.DoesNotContain("FreeGift", set);
	}

	[Fact]
	public void ANewGiftCancelsItsOldIdsKeptAcrossARestartBeforeScheduling()
	{
		Run("wait 1", "tap", "wait 1");
		Claim(0);
		// Ids 1 to 40 are stored and survive the restart.
		Run("call LocalPushWindow.YesButton");
		Restart();
		string again = Run("wait 1", "tap", "wait 1") + Claim(0);
		Assert.Contains("Notification 40 cancelled", again);
		// The new gift cancels the old ids before scheduling from 41 on; its first reminder is 30
		// minutes out, the wait after a second gift.
		Assert.True(again.IndexOf("Notification 1 cancelled") < again.IndexOf("Notification 41 in 00:30:00"));
		// Range(41, 40) gives 41 to 80, and the pref holds them joined by |.
		var ids = Enumerable.Range(41, 40).ToList();
		Assert.Equal(ids, NotificationIdHandler.GetScheduledNotificaions());
		Assert.Equal(string.Join("|", ids), PlayerPrefs.GetString("LocalPush.freeGiftId"));
	}
}

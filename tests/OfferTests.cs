/*
 * Drives the game through scripted commands to the game-over screen and checks which offers the
 * event manager ranks and lays out, together with the counters, timers and rent queue those offers
 * depend on. It also checks the coins and unlocks their actions grant, and when the bottom banner
 * appears and goes. Tests read results in two ways: from the text that Run returns, and from the
 * managers' current instances. Shown reads the ranked list. Rebuilt makes the manager rank it
 * again after a test changes coins, gift dates, timers or levels.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The offers panel, renting a character, the rewarded-video gift, banner ads.</summary>
public class OfferTests : GameTest
{
	// After the first game over, a run more.
	static readonly string[] Again = { "call GuiManager.RestartGame", "swipe right", "wait 9" };

	/// <summary>
	/// Gives the element number of each entry in eventListPriority2, in list order, so tests
	/// compare numbers such as {0, 2, 3} rather than object names.
	/// </summary>
	static int[] Shown() => EventManager.current.eventListPriority2.Select(e => e.eventElement).ToArray();

	/// <summary>
	/// Turning the manager's object off and on again is how these tests get a fresh ranking after
	/// changing state. The result is then read the same way as in Shown.
	/// </summary>
	static int[] Rebuilt()
	{
		EventManager.current.gameObject.SetActive(false);
		EventManager.current.gameObject.SetActive(true);
		return Shown();
	}

	[Fact]
	public void TheGameOverPanelShowsTheThreeFirstOffersInPlaceAndPushRunsTheirAction()
	{
		// After the first game over, the panel's dump holds the video-coins, free-gift and
		// daily-reward entries, prefixed 0, 2 and 3, and no banner.
		string s = Run(ToGameOver) + Run("show Offers/");
		foreach (var text in new[] { "0VideoCoins(Clone)/Text: Earn coins", "2FreeGift(Clone)/Text: Free gift", "3DailyReward(Clone)/Text: Get daily reward" })
			Assert.Contains(text, s);
		Assert.DoesNotContain("SkipLevel", s);
		Assert.DoesNotContain("Heyzap banner", s);
		// The three entries are stacked 250 units apart around zero: 250 at the top, 0 in the
		// middle, -250 at the bottom.
		Assert.Equal(new[] { 250f, 0f, -250f }, EventManager.current.InstantiatedEventList.Select(g => g.transform.localPosition.y));
		// Pushing EventScript2 must open GiftGUI, the free gift's window.
		Assert.Contains("GiftGUI", Run("call EventScript2.Push", "show GiftGUI"));
	}

	[Fact]
	public void OffersRankByPriority1ThenPriority2AndTheCutFallsInsideATie()
	{
		Run(ToGameOver);
		var gm = GameManager.current;
		Assert.Equal(new[] { 0, 2, 3 }, Shown()); // 5 is cut
		// Adding coins, marking the daily gift as just taken and moving the start level to the
		// maximum changes which offers qualify. Offer 3 leaves and offers 1 and 7 come in.
		Storage.GiveMoney(100);
		gm.SavePlayerStats("lastDailyGift", DateTime.Now, 0, 0);
		gm.currentStartLevel = gm.maxLevels;
		Assert.Equal(new[] { 0, 2, 1 }, Rebuilt()); // 0 2 | 1 7: the tie of 1 and 7 is cut
		// Saving the event timer stops offer 0 from qualifying, so 7, the other half of the
		// earlier tie, moves into the third slot.
		AdsManager.current.SaveEventTimer();
		Assert.Equal(new[] { 2, 1, 7 }, Rebuilt());
	}

	[Fact]
	public void GameOversCountToTenAndFiveThenStartAgainAtOne()
	{
		Run(ToGameOver);
		// Both counters are saved in PlayerPrefs and stand at 1 after the first game over.
		Assert.Equal(1, PlayerPrefs.GetInt("freePlayerStartEventCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("interstantialGamoverCount"));
		// Setting the in-memory counter to 9 makes the next game over the tenth, and the saved
		// value follows it to 10.
		GameManager.current.freePlayerStartEventCounter = 9;
		Run(Again);
		Assert.Equal(10, PlayerPrefs.GetInt("freePlayerStartEventCounter"));
		// The ad counter was 2 after the extra run, and three direct calls take it to 5 without
		// playing.
		Run(Enumerable.Repeat("call AdsManager.IncGamoverValues", 3).ToArray());
		Assert.Equal(5, PlayerPrefs.GetInt("interstantialGamoverCount"));
		// One more game over wraps both counters, from 10 and from 5, back to 1.
		Run(Again);
		Assert.Equal(1, PlayerPrefs.GetInt("freePlayerStartEventCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("interstantialGamoverCount"));
	}

	[Fact]
	public void TheTenthGameOverLendsACharacterAndBuyingItPays250()
	{
		Run(ToGameOver);
		GameManager.current.freePlayerStartEventCounter = 9;
		Run(Again);
		// On the tenth game over, offer 4 stands alone in the centre slot at y 0.
		Assert.Equal(new[] { 4 }, Shown());
		Assert.Equal(0f, EventManager.current.content.GetChild(0).localPosition.y);
		// Pushing the rent offer swaps the player model for Runner06.
		Assert.Contains("Player/Runner06(Clone)", Run("call TestPlayerEvent.Push", "show Player/"));
		Run(Again);
		// The next game over offers 8 instead, which opens the shop on the rented Runner 6.
		Assert.Equal(new[] { 8 }, Shown());
		Assert.Contains("Name: Runner 6", Run("call TestPlayerEventOffer.Push", "wait 1", "show ShopGUI/Name"));
		int coins = Storage.GetMoneyBalance();
		// With payment allowed, buying Runner 6, character number 5, pays 250 coins on top of the
		// unlock.
		UnityEngine.Purchasing.UnityPurchasing.Pay = true;
		Run("call Shop.Play", "wait 1");
		Assert.Equal(coins + 250, Storage.GetMoneyBalance());
		Assert.True(Characters.current.GetIfPurchaced(5));
	}

	[Fact]
	public void ARentLastsThreeRunsAndTheNextRentOffersTheNextInTheQueue()
	{
		Run(ToGameOver);
		var gm = GameManager.current;
		gm.freePlayerStartEventCounter = 9;
		Run(Again);
		Run("call TestPlayerEvent.Push");
		// While rented, 5 is still at the head of the rent queue; the next rent later goes to 9.
		Assert.Equal(new[] { 5, 9, 14, 18, 22, 2 }, Characters.current.charactersForRent.Select(r => r.num));
		// Runs two and three of the rent: each game over offers the purchase (8), and a restart
		// keeps Runner06.
		for (int run = 1; run < 3; run++)
		{
			Run("swipe right", "wait 9");
			Assert.Equal(new[] { 8 }, Shown());
			Assert.Contains("Runner06(Clone)", Run("call GuiManager.RestartGame", "show Player/"));
		}
		// The third game over ends the rent: there is no purchase offer, and the next run is back
		// on Runner01.
		Run("swipe right", "wait 9");
		Assert.DoesNotContain(8, Shown());
		Assert.Contains("Runner01(Clone)", Run("call GuiManager.RestartGame", "show Player/"));
		gm.freePlayerStartEventCounter = 9;
		// Ten seconds short of five minutes since the last gift is too recent, so the tenth game
		// over brings no rent offer.
		gm.lastPlayerGift = DateTime.Now.AddMinutes(-5).AddSeconds(10);
		Run("swipe right", "wait 9");
		Assert.DoesNotContain(4, Shown());
		// One second past five minutes is enough; offer 4 returns and now rents 9, the next in the
		// queue after 5.
		gm.lastPlayerGift = DateTime.Now.AddMinutes(-5).AddSeconds(-1);
		gm.freePlayerStartEventCounter = 9;
		Run(Again);
		Assert.Equal(new[] { 4 }, Shown());
		Assert.Equal(9, Characters.current.GetCharacterForRent());
	}

	[Fact]
	public void TheVideoGiftGives30CoinsAndTheOfferWaitsThreeMinutes()
	{
		Run(ToGameOver);
		int coins = Storage.GetMoneyBalance();
		// Pushing EventScript leads to the rewarded-video window with its thanks text.
		Assert.Contains("RewardedVideo(Clone)/Text: Thanks for watching!", Run("call EventScript.Push", "show RewardedVideo"));
		Run("call RewardedVideo.YesButton");
		Assert.Equal(coins + 30, Storage.GetMoneyBalance());
		// The reward is also logged in the analytics event list with the same 30 coins.
		Assert.Contains(DeltaDNA.DDNA.Instance.Events, e => e.Name == "videoRewardAwarded" && (int)e.Parameters["rewardedCoinsAmount"] == 30);
		// With the video just watched, offer 0 drops out and 5 moves up into the third slot.
		Assert.Equal(new[] { 2, 3, 5 }, Shown());
		// The timer is saved as DateTime.ToBinary text. 170 seconds ago is inside the three-minute
		// wait; 181 seconds is just past it.
		foreach (var (ago, ready) in new[] { (170, false), (181, true) })
		{
			PlayerPrefs.SetString("lastRewardedVideoTimer", DateTime.Now.AddSeconds(-ago).ToBinary().ToString());
			PlayerPrefs.Save();
			Restart();
			// The call's output ends in "= True" or "= False", read after a restart so the saved
			// timer is what decides.
			Assert.Contains("= " + ready, Run("wait 1", "tap", "wait 1", "call AdsManager.EventRewardedVideoAvalible"));
		}
	}

	[Fact]
	public void TheSavedFlagShowsTheBannerFromTheFirstGameOverUntilRemoveAdsIsBought()
	{
		// The flag is written to PlayerPrefs before a restart so the game reads it at start.
		PlayerPrefs.SetString("bannerAdsFlag", "ENABLED");
		PlayerPrefs.Save();
		Restart();
		// No banner while the first run is on. It comes with the game over reached within the
		// following 20 seconds.
		Assert.DoesNotContain("Heyzap banner", Run("wait 1", "tap", "wait 1", "call GuiManager.RestartGame", "wait 6"));
		Assert.Contains("Heyzap banner shown at bottom", Run("swipe right", "wait 20"));
		// Turning to landscape destroys the banner and shows it again, in that order.
		Assert.Contains("Heyzap banner destroyed\nHeyzap banner shown", Run("rotate 1920 1080", "wait 1").Replace("\r", ""));
		UnityEngine.Purchasing.UnityPurchasing.Pay = true;
		// Buying remove-ads destroys the banner. Neither a later rotation nor a restart brings it
		// back.
		Assert.Contains("Heyzap banner destroyed", Run("call GuiManager.NoAdsButton", "wait 1", "call Shop.Play", "wait 1"));
		Assert.DoesNotContain("Heyzap banner", Run("call Shop.Back", "rotate 1080 1920", "wait 1"));
		Restart();
		Assert.DoesNotContain("Heyzap banner", Run(ToGameOver));
	}
}

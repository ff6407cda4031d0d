/*
 * Drives the game with console commands through Run and checks three things: game over with its
 * paid continue, pausing with the real-time resume countdown, and the back key across menus and
 * windows. Assertions read the scene paths that show commands print, the coin balance in Storage
 * and GameManager's menu stack. Most tests first reach the main menu with wait 1, tap, wait 1.
 */
using UnityEngine;
using Xunit;
using Menu = GameManager.GameMenu;

/// <summary>Game over and continue, pause, the back key.</summary>
public class GameOverTests : GameTest
{
	static GameManager Gm => GameManager.current;

	// A run from the main menu into the barrier at x 2, z 80 (Lv0001's zombie section): the score is past 0 + 3.
	string RunIntoTheBarrier() => Run("wait 1", "tap", "wait 1", "call GuiManager.RestartGame", "wait 7", "swipe right", "wait 5", "show AllCanvas");

	[Fact]
	public void GameOverOffersAContinueAndPayingGoesOnFromWhereTheRunStopped()
	{
		string offer = RunIntoTheBarrier();
		Assert.True(PlayerController.current.isDead);
		// The run died on its first level, so the level reached is still the one it started from.
		Assert.Equal(Gm.currentStartLevel, Gm.currentLevel);
		Assert.Equal(Gm.currentCoin, Storage.GetMoneyBalance());
		Assert.True(Storage.GetMoneyBalance() > 0); // the run's coins are kept
		// Count: 9 is the offer's countdown; the PayBig button stays hidden in this offer.
		foreach (var s in new[] { "Continue/Count: 9", "Continue/Pay", "Continue/No", "Continue/Video" })
			Assert.Contains(s, offer);
		Assert.DoesNotContain("PayBig", offer);
		Assert.Equal(Menu.Continue, Gm.GetCurrentGameMenu());

		// 30 covers the 20-coin continue whatever the run earned.
		Storage.GiveMoney(30);
		int coins = Storage.GetMoneyBalance();
		Run("call GuiManager.ContinuePayButton");
		Assert.Equal(coins - 20, Storage.GetMoneyBalance());
		// Paying starts a 3-count resume instead of play at once.
		Assert.Contains("PauseCount: 3", Run("show PauseCount"));
		// 1.5 s in, the count is at 2 and the barrier the player hit is already gone.
		string two = Run("wait 1.5", "show PauseCount", "show Barrier(");
		Assert.Contains("PauseCount: 2", two);
		Assert.DoesNotContain("(2.0, 0.0, 80.0)", two); // the visible barrier is cleared at 2
		// 3.5 s after paying the count is over: the player is alive, has passed z 80, and the menu
		// is back to Run.
		string on = Run("wait 2", "show GameCanvas");
		Assert.False(PlayerController.current.isDead);
		Assert.True(PlayerController.current.GetPlayerZPosition() > 80);
		Assert.Contains("GameCanvas/Pause", on);
		Assert.DoesNotContain("PauseCount", on);
		Assert.Equal(Menu.Run, Gm.GetCurrentGameMenu());
	}

	[Fact]
	public void PauseFreezesAndASecondPressCountsDownInRealTime()
	{
		Run("wait 1", "tap", "wait 1", "focus false", "focus true");
		// Losing and regaining focus outside a run leaves time running.
		Assert.Equal(1, Time.timeScale); // the main menu is no run
		Run("call GuiManager.RestartGame", "wait 2", "call GuiManager.Pause");
		float z = PlayerController.current.GetPlayerZPosition();
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("PauseBig", Run("wait 1", "show GameCanvas"));
		// With timeScale 0 the player stays in place through the wait.
		Assert.Equal(z, PlayerController.current.GetPlayerZPosition());
		Assert.Contains("PauseCount: 3", Run("call GuiManager.Pause", "show PauseCount"));
		// The count moves while timeScale is still 0, so it runs on real time.
		Assert.Contains("PauseCount: 2", Run("wait 1.1", "show PauseCount"));
		Assert.Contains("GameCanvas/Pause", Run("wait 2", "show GameCanvas/Pause"));
		Assert.Equal(1, Time.timeScale);
		// During a run, losing focus pauses the game by itself.
		Run("focus false");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void BackKeyFollowsTheMenu()
	{
		Run("wait 1", "tap", "wait 1");
		// Escape on the main menu quits, and the output shows Application.Quit.
		Assert.Contains("Application.Quit", Run("key Escape"));
		Run("call GuiManager.ShowAdditionalWindow", "key Escape");
		Assert.Contains("MainMenu/Play", Run("show AllCanvas/MainMenu/Play"));
		Run("call GuiManager.LoadShop 0", "key Escape");
		// show prints nothing once the window is gone.
		Assert.Equal("", Run("show ShopGUI"));
		Run("call GuiManager.LoadGift 0", "key Escape");
		Assert.Equal("", Run("show GiftGUI"));
		Assert.Equal(Menu.Main, Gm.GetCurrentGameMenu());
		Run("call GuiManager.RestartGame", "key Escape");
		// During a run Escape pauses instead of leaving.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void ShowGamoverOffersAContinueFromHiScorePlusThreeOncePerRun()
	{
		// With a best of 5, a score of 7 ends in game over and a score of 8 gets the offer, so the
		// threshold is 5 + 3.
		Gm.hiScore = 5;
		Run("wait 1", "tap", "wait 1", "call GuiManager.RestartGame");
		Gm.playerScore = 7;
		Assert.Contains("GameOver/Play", Run("call GuiManager.ShowGamover", "show AllCanvas/GameOver/Play"));
		Run("call GuiManager.RestartGame");
		Gm.playerScore = 8;
		Assert.Contains("Continue/Pay", Run("call GuiManager.ShowGamover", "show AllCanvas/Continue"));
		Storage.GiveMoney(20);
		// The paid continue and its 3 s count use up this run's one continue.
		Run("call GuiManager.ContinuePayButton", "wait 3.1");
		// 50 is far past the threshold, yet this second death goes straight to game over.
		Gm.playerScore = 50;
		Assert.DoesNotContain("AllCanvas/Continue", Run("call GuiManager.ShowGamover", "show AllCanvas/Continue"));
		Assert.Equal(Menu.GameOver, Gm.GetCurrentGameMenu());
		// A new run resets the once-per-run limit.
		Run("call GuiManager.RestartGame");
		Gm.playerScore = 8;
		Assert.Contains("Continue/Pay", Run("call GuiManager.ShowGamover", "show AllCanvas/Continue"));
	}

	[Fact]
	public void TooFewCoinsOpenTheShopWhoseBackRestartsTheOfferThenGameOver()
	{
		RunIntoTheBarrier();
		Run("focus false", "call GuiManager.Pause");
		Assert.Equal(1, Time.timeScale); // a dead player is not paused
		int coins = Storage.GetMoneyBalance();
		// Paying with too few coins opens the shop on its 200-coin item, takes nothing and stacks
		// Shop over Continue.
		Assert.Contains("Name: 200 coins", Run("call GuiManager.ContinuePayButton", "show ShopGUI/Name"));
		Assert.Equal(coins, Storage.GetMoneyBalance());
		Assert.Equal(new[] { Menu.Continue, Menu.Shop }, Gm.gameMenu);
		// Escape pops the shop and the offer comes back.
		Assert.Contains("Continue/Pay", Run("key Escape", "show AllCanvas/Continue"));
		Assert.Equal(Menu.Continue, Gm.GetCurrentGameMenu());
		// Left alone, the offer times out within 10.5 s, and game over replaces the whole stack.
		string over = Run("wait 10.5", "show AllCanvas");
		foreach (var s in new[] { "GameOver/BestScore: ", "GameOver/WorldScore: ", "GameOver/Offers/", "GameOver/Play" })
			Assert.Contains(s, over);
		Assert.DoesNotContain("Continue", over);
		Assert.Equal(new[] { Menu.GameOver }, Gm.gameMenu);
		// LoadShop 1 opens the prize machine; Escape returns from it to game over, and only the
		// next Escape quits.
		Run("call GuiManager.LoadShop 1");
		Assert.Equal(Menu.PrizeMachine, Gm.GetCurrentGameMenu());
		Assert.Contains("GameOver/Play", Run("key Escape", "show AllCanvas/GameOver/Play"));
		Assert.Contains("Application.Quit", Run("key Escape"));
	}

	[Fact]
	public void BackKeyClosesTheNewestWindowFirst()
	{
		// With the network off, the coin purchase opens a no-connection window, and the gift video
		// then opens above it.
		Run("wait 1", "tap", "wait 1", "net off", "call IAPManager.BuyMyItem coins", "call AdsManager.RewardedVideoShow Gift");
		Assert.Contains("RewardedVideo(Clone)", Run("show CommonCanvas"));
		// Escape closes only the newest window, the video.
		string left = Run("key Escape", "show CommonCanvas");
		Assert.DoesNotContain("RewardedVideo", left);
		Assert.Contains("IAPNoconnect(Clone)", left);
		// The balance is 30 once the video window is closed.
		Assert.Equal(30, Storage.GetMoneyBalance());
		// The second Escape closes the no-connection window instead of quitting.
		Assert.DoesNotContain("Application.Quit", Run("key Escape"));
		Assert.DoesNotContain("IAPNoconnect", Run("show CommonCanvas"));
		Assert.Contains("Application.Quit", Run("key Escape"));
	}
}

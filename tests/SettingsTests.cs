/*
 * Opens the main menu and checks the settings window's buttons, the sound switches and their saved
 * state, the rate-us window's steps and thresholds, and sharing. It also checks which progress
 * survives a restart and what DeleteSave wipes. Opened addresses, mail and the share line are read
 * from the text Run returns. The short properties at the top reach the managers' current
 * instances.
 */
using System.IO;
using System.Linq;
using DeltaDNA;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The settings window, the rate-us prompt, share and the saved progress.</summary>
public class SettingsTests : GameTest
{
	static GameManager Gm => GameManager.current;
	static AdditionalWindow Window => GuiManager.current.additionalWindow;
	/// <summary>
	/// Name of the sprite now on a switch button's image, used to tell on from off.
	/// </summary>
	static string Sprite(SwitchebleSpriteButtons s) => s._button.GetComponent<Image>().sprite.name;
	static float Music => MusicManager.current.GetComponent<AudioSource>().volume;

	[Fact]
	public void SettingsOpenTheirAddressesAndBackReturnsToTheMenu()
	{
		// The wait, tap and wait pass the title screen to the main menu, as in every test here.
		Run("wait 1", "tap", "wait 1");
		string set = Run("call GuiManager.ShowAdditionalWindow", "show AllCanvas");
		Assert.Contains("AllCanvas/Settings/Music", set);
		Assert.Contains("AllCanvas/Version: Version: " + GlobalVariable.ClientVersion, set);
		// Rate-us and feedback both open the rating address.
		Assert.Contains("OpenURL: " + GlobalVariable.rateURL, Run("call GuiManager.RateUsButton"));
		Assert.Contains("OpenURL: " + GlobalVariable.rateURL, Run("call GuiManager.SendFeedback"));
		Assert.Contains("OpenURL: https://m.facebook.com/", Run("call GuiManager.LikeButton"));
		// Restoring purchases shows the connecting window, which NoButton then closes.
		Assert.Contains("IAPConnect(Clone)", Run("call GuiManager.RestorePurchases", "show CommonCanvas"));
		Run("call IAPConnect.NoButton");
		string back = Run("call GuiManager.HideAdditionalWindow", "show AllCanvas");
		Assert.Contains("MainMenu/Play", back);
		Assert.DoesNotContain("AllCanvas/Settings/", back);
	}

	[Fact]
	public void SwitchSoundTogglesMusicAndEffectsWithTheirSpritesAndBothSurviveARestart()
	{
		Run("wait 1", "tap", "wait 1", "call GuiManager.ShowAdditionalWindow");
		Assert.Equal((0.6f, "sound_on"), (Music, Sprite(Window.music)));
		// Switching 0 and 1 turns music off from 0.6 to 0 and effects off from 1 to 0, with both
		// sprites on their off state.
		Run("call GuiManager.SwitchSound 0", "call GuiManager.SwitchSound 1");
		Assert.Equal(0, Music);
		Assert.Equal((0f, "sound_off"), (AudioManager.current.GetVolume(), Sprite(Window.music)));
		// The pressed sprite follows the state too.
		Assert.Equal("sound_off_pressed", Window.sound._button.spriteState.pressedSprite.name);
		// After a restart both stay off. Switching again brings music back to 0.6 and effects to
		// 1.
		Restart();
		Assert.Equal((0f, false, "sound_off"), (Music, AudioManager.current.SoundOn(), Sprite(Window.sound)));
		Run("wait 1", "tap", "wait 1", "call GuiManager.SwitchSound 0", "call GuiManager.SwitchSound 1");
		Assert.Equal(0.6f, Music);
		Assert.Equal((1f, "sound_on"), (AudioManager.current.GetVolume(), Sprite(Window.sound)));
	}

	[Fact]
	public void TheHundredthGameOverOpensTheRateWindow()
	{
		Run("wait 1", "tap", "wait 1");
		// 99 counted game overs leave the window closed, and the real game over after them opens
		// it. The dump shows the text's new lines as " / ".
		for (int i = 0; i < 99; i++)
			StartRate.current.CheckRateTimer();
		Assert.DoesNotContain("RateUS(Clone)", Run("show CommonCanvas"));
		string window = Run("call GuiManager.RestartGame", "wait 0.5", "call GameManager.GameOver", "wait 1", "show RateUS(Clone)");
		Assert.Contains("RateUS(Clone)/Text: " + LanguageManager.current.rateMainText.Replace("\n", " / "), window);
	}

	// Game overs until the window opens; how many it took.
	static int UntilTheWindow()
	{
		// Each call counts one game over. The loop stops at the first call that makes a RateUs
		// object exist, or gives 0 after 1000 calls.
		for (int n = 1; n <= 1000; n++)
		{
			StartRate.current.CheckRateTimer();
			if (UnityEngine.Object.FindObjectOfType(typeof(RateUs)) != null)
			{
				Game.Run("wait 0.1"); // its Start runs
				return n;
			}
		}
		return 0;
	}

	[Fact]
	public void RateUsTakesTwoStepsEachAnswerMovesToTheNextThresholdAndRatingEndsIt()
	{
		Run("wait 1", "tap", "wait 1");
		// Each count is the number of game overs since the previous window was answered: 100
		// first, then 300, then 500.
		Assert.Equal(100, UntilTheWindow());
		// The first No moves to the second step's text; the second No closes the window.
		Assert.Contains(LanguageManager.current.rateNoText.Split('\n')[0], Run("call RateUs.PressNo", "show RateUS"));
		Assert.DoesNotContain("RateUS(Clone)", Run("call RateUs.PressNo", "show RateUS"));
		Assert.Equal(300, UntilTheWindow());
		// No then Yes opens a mail to the recipient with the game's name as subject, spaces
		// written as %20.
		Assert.Contains("OpenURL: mailto:" + GlobalVariable.mailRecipient + "?subject=Zombies%20Chasing%20My%20Cat",
			Run("call RateUs.PressNo", "call RateUs.PressYes"));
		Assert.Equal(500, UntilTheWindow());
		// Yes then No closes the window without opening anything.
		Assert.DoesNotContain("RateUS(Clone)", Run("call RateUs.PressYes", "call RateUs.PressNo", "show RateUS"));
		Assert.Equal(500, UntilTheWindow());
		// Yes twice: the first moves to the rating step and the second opens the rating address.
		// After that no window comes within 1000 game overs, even after a restart.
		Assert.DoesNotContain("OpenURL", Run("call RateUs.PressYes"));
		Assert.Contains("OpenURL: " + GlobalVariable.rateURL, Run("call RateUs.PressYes"));
		Restart();
		Assert.Equal(0, UntilTheWindow());
	}

	[Fact]
	public void ShareSendsTheScoreTextWithTheImage()
	{
		// The screenshot must already be in the prefs folder for sharing.
		string image = Path.Combine(prefs, "dahydeadsharescreenshot.png");
		Assert.True(File.Exists(image));
		int shares = DDNA.Instance.Events.Count(e => e.Name == "share");
		Gm.hiScore = 42;
		var l = LanguageManager.current;
		// The share text is the two localised parts around the high score 42, followed by the
		// rating address.
		string text = l.shareText1 + 42 + l.shareText2 + GlobalVariable.rateURL;
		Assert.Contains("NativeShare: share \"" + text + "\" with " + image, Run("wait 1", "tap", "wait 1", "call ShareManager.Share"));
		Assert.Equal(shares + 1, DDNA.Instance.Events.Count(e => e.Name == "share"));
		// Sharing also logs one analytics event and sets the Social Butterfly achievement key to
		// 1.
		Assert.Equal(1, PlayerPrefs.GetInt("achievement Social Butterfly"));
	}

	[Fact]
	public void ProgressComesBackAfterQuitAndDeleteSaveWipesIt()
	{
		// One run with saved progress and a game over, then sound off, remove-ads bought,
		// character 3 selected and bonus 3 bought, all before a restart.
		Run("wait 1", "tap", "wait 1", "call GuiManager.RestartGame", "wait 20", "call GuiManager.SaveProgressYesButton",
			"wait 1", "call GameManager.GameOver", "wait 1", "call GuiManager.SwitchSound 0");
		UnityEngine.Purchasing.UnityPurchasing.Pay = true; // the store's stand-in takes this purchase
		Run("call IAPManager.BuyMyItem com.dorverel.zcmc.noads", "wait 1");
		Characters.current.SelectChar(3);
		BonusShop.current.SetPurchased(3);
		int coins = Gm.currentCoin, best = Gm.bestScore, hi = Gm.hiScore;
		Assert.True(best > 0);
		Restart();
		string menu = Run("wait 1", "tap", "wait 1", "show AllCanvas/MainMenu/BestScore", "show GameCanvas");
		foreach (var s in new[] { "BestScore: " + best, "Coins: " + coins, "Score: " + hi, "Number: 2" })
			Assert.Contains(s, menu);
		// Tutorial 1, character 3, remove-ads owned, sound off and one saved game over all come
		// back.
		Assert.Equal((1, 3, true, false, 1), (Gm.tutorial, Characters.current.GetCurrentChar(), Storage.IfItemPurchased("com.dorverel.zcmc.noads"),
			MusicManager.current.SoundOn(), PlayerPrefs.GetInt("currentGameoverCounts")));
		Assert.NotNull(BonusShop.current.GetActiveBonus());

		// After the wipe the start level reads 1, not 0, and the game-over counter key is gone.
		Restart(new Options { DeleteSave = true });
		Assert.Equal((0, 0, 0, 1, 0), (Storage.GetMoneyBalance(), Gm.bestScore, Gm.hiScore, Gm.currentStartLevel, Gm.tutorial));
		Assert.Equal((0, false, true, false), (Characters.current.GetCurrentChar(), Storage.IfItemPurchased("com.dorverel.zcmc.noads"),
			MusicManager.current.SoundOn(), PlayerPrefs.HasKey("currentGameoverCounts")));
		Assert.Null(BonusShop.current.GetActiveBonus());
	}
}

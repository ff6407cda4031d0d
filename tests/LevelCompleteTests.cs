/*
 * Checks level completion with its save offer, free and paid checkpoints, skipping a level, the
 * tutorial, and the saved start level. Window lists the levels SpawnList holds, and Checkpoint
 * reads the item of the last setCheckpoint event sent to DeltaDNA, so tests see both what the game
 * loads next and what it reported.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Level complete and the checkpoint, skip level, the tutorial.</summary>
public class LevelCompleteTests : GameTest
{
	static GameManager Gm => GameManager.current;
	/// <summary>
	/// Level types in load order; a saved checkpoint or a skip drops the levels before it.
	/// </summary>
	static string[] Window => SpawnList.current.levelGlobal.Select(l => l.type).ToArray();
	/// <summary>
	/// Last throws if no setCheckpoint event has been sent yet.
	/// </summary>
	static string Checkpoint => DeltaDNA.DDNA.Instance.Events.Last(e => e.Name == "setCheckpoint").Parameters["itemName"].ToString();

	// The save offer's buttons after that wait.
	string NextOffer(float wait) => Run("wait " + wait, "show SaveProgress/");

	[Fact]
	public void TheFinishShowsTheBannerThenAFreeSaveThatKeepsTheCheckpointAndTheRunGoesOn()
	{
		Play();
		// Level 1 is done 13 s into the run; the level number moves to 2 and the coins are banked.
		Assert.Contains("LevelComplete/Text1", Run("wait 13", "show LevelComplete"));
		Assert.Equal(2, Gm.currentLevel);
		Assert.Equal(Gm.currentCoin, Storage.GetMoneyBalance());
		// A second later the free save offer appears, with no pay button.
		string offer = NextOffer(1);
		Assert.Contains("SaveProgress/Ok", offer);
		Assert.Contains("SaveProgress/NoBig", offer);
		Assert.DoesNotContain("Pay", offer);
		Assert.Equal(new[] { "Lv0001", "Lv0002", "Lv0003", "Lv0004" }, Window);
		Run("call GuiManager.SaveProgressYesButton");
		// Saving stores level 2 as the start and the run's score as hiScore.
		Assert.Equal((2, Gm.playerScore), (PlayerPrefs.GetInt("currentStartLevel"), PlayerPrefs.GetInt("hiScore")));
		Assert.Equal("Free", Checkpoint);
		Assert.Equal(new[] { "Lv0002", "Lv0003", "Lv0004" }, Window);
		float z = PlayerController.current.GetPlayerZPosition();
		Assert.Contains("Number: 2", Run("wait 1", "show Number"));
		// The run goes on without a stop, covering more than 7 units in a second.
		Assert.True(PlayerController.current.GetPlayerZPosition() > z + 7);
	}

	[Fact]
	public void PaidSavesTakeTheVideoOrTwentyCoinsAndNoSavesNothing()
	{
		// checkpointFrequency 1 makes every level offer a save.
		Restart(new Options { Engagement = new() { ["checkpointFrequency"] = 1 } });
		Play();
		Assert.Contains("SaveProgress/Video", NextOffer(14));
		Run("call GuiManager.SaveProgressRewardedButton");
		Assert.Equal(("Video", 2), (Checkpoint, Gm.currentStartLevel));
		string offer = NextOffer(17); // Lv0002's finish, no video fetched since
		// With no video available, the offer asks for coins instead.
		Assert.Contains("SaveProgress/PayBig", offer);
		Assert.DoesNotContain("Video", offer);
		Run("call GuiManager.SaveProgressNoButton");
		// No moves on to level 3 but keeps the saved start at 2.
		Assert.Equal((3, 2), (Gm.currentLevel, PlayerPrefs.GetInt("currentStartLevel")));
		Assert.Contains("SaveProgress/PayBig", NextOffer(14));
		Storage.GiveMoney(20);
		int coins = Storage.GetMoneyBalance();
		Run("call GuiManager.SaveProgressPayButton");
		// Paying takes 20 coins and saves level 4.
		Assert.Equal(("Coins", 4, coins - 20), (Checkpoint, PlayerPrefs.GetInt("currentStartLevel"), Storage.GetMoneyBalance()));
	}

	[Fact]
	public void AnOwnedCharacterPickedInTheShopThatTooFewCoinsOpenedGoesBackToTheSaveOffer()
	{
		Restart(new Options { Engagement = new() { ["checkpointFrequency"] = 1 } });
		Play();
		Assert.Contains("SaveProgress/Pay", NextOffer(14));
		// Too few coins open the shop; picking the owned first character and playing returns to
		// the save offer.
		Assert.Contains("Name: Runner 1", Run("call GuiManager.SaveProgressPayButton", "call Example3DObjects.SetCurrentValue 0", "wait 1", "show ShopGUI/Name"));
		Assert.Contains("SaveProgress/Pay", Run("call Shop.Play", "show SaveProgress/"));
	}

	[Fact]
	public void SkipLevelTakesAHundredCoinsOrOpensTheShop()
	{
		Play();
		// A death with no continue leaves fewer than 100 coins.
		Run("wait 7", "swipe right", "wait 5", "call GuiManager.ContinueNoButton");
		Assert.True(Storage.GetMoneyBalance() < 100);
		// Event 5 is the skip, and short of 100 coins it opens the shop.
		Assert.Contains("ShopGUI", Run("call EventManager.ActivateEvent 5 0", "show ShopGUI"));
		Run("call Shop.Back");
		// Topping up to exactly 100 lets the skip take all of it and save level 2.
		Storage.GiveMoney(100 - Storage.GetMoneyBalance());
		Assert.Contains("Number: 2", Run("call EventManager.ActivateEvent 5 0", "show Number"));
		Assert.Equal((0, 2, 2), (Storage.GetMoneyBalance(), Gm.currentLevel, PlayerPrefs.GetInt("currentStartLevel")));
		Assert.Equal(new[] { "Lv0002", "Lv0003", "Lv0004" }, Window);
	}

	[Fact]
	public void TheTutorialGivesControlAtItsTriggersAndItsEndDropsItsSection()
	{
		// The tutorial is level 1's second section until it is finished.
		Assert.Equal("sec_tutorial", SpawnList.current.levelGlobal[0].sections[1].type);
		Play();
		Run("wait 0.2", "swipe left", "wait 0.5");
		Assert.Equal(0, PlayerController.current.transform.position.x); // blocked until the first hint
		Assert.Contains("GameCanvas/Hint", Run("wait 1.5", "show Hint"));
		Run("swipe left", "wait 0.5");
		// After the hint, the swipe moves the player one lane, 2 units.
		Assert.Equal(-2, PlayerController.current.transform.position.x);
		Run("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		// Calling StartTutorial after the tutorial is done rebuilds level 1 without the tutorial
		// section and puts the player near z 0.
		Run("call GuiManager.StartTutorial");
		Assert.Equal(new[] { "sec_start", "sec_coins", "sec_zombies", "sec_finish" }, SpawnList.current.levelGlobal[0].sections.Select(s => s.type));
		Assert.True(PlayerController.current.GetPlayerZPosition() < 1);
		Restart();
		// The restart keeps the tutorial out, leaving four sections.
		Assert.Equal(4, SpawnList.current.levelGlobal[0].size);
	}

	[Fact]
	public void SaveStateFollowsTheCheckpointFrequencyAndTheVideo()
	{
		string States()
		{
			string s = "";
			// For each frequency 0 to 3 and each level 1 to 4, appends the digit GetSaveState
			// prints after "= "; the loop leaves currentLevel at 5.
			for (int f = 0; f < 4; f++)
				for (Gm.currentLevel = 1; Gm.currentLevel < 5; Gm.currentLevel++)
				{
					DeltaDNAManager.checkpointFrequency = f;
					s += Run("call GuiManager.GetSaveState").Split('\n').First(l => l.StartsWith("= "))[2..];
				}
			return s;
		}
		Run("wait 1", "tap"); // the canvas with the ads on
		// Frequency 0 never saves; otherwise level L offers a save when L - 1 is a multiple of f,
		// e.g. f 3 offers at levels 1 and 4.
		Assert.Equal("0000" + "1111" + "1010" + "1001", States());
		Run("call AdsManager.RewardedVideoShow Gift"); // the fetched video is watched; none until the next fetch
		// Saves are offered on the same levels, but 1 becomes 2 once no video is fetched, matching
		// the Video and PayBig offers above.
		Assert.Equal("0000" + "2222" + "2020" + "2002", States());
	}

	[Fact]
	public void TheSavedStartAndASkippedLevelSurviveARestart()
	{
		Gm.currentLevel = 3;
		// The saved start of level 3 is what the restart loads from.
		Run("call GameManager.SaveCurrentStartLevel");
		Restart();
		Assert.Equal((3, 3), (Gm.currentStartLevel, Gm.currentLevel));
		Assert.Equal(new[] { "Lv0003", "Lv0004", "Lv0005" }, Window);
		// SkipLevel drops level 3, and the restart keeps it dropped.
		Run("call GameManager.SkipLevel");
		Assert.Equal(new[] { "Lv0004", "Lv0005" }, Window);
		Restart();
		Assert.Equal((4, 4), (Gm.currentStartLevel, Gm.currentLevel));
		Assert.Equal(new[] { "Lv0004", "Lv0005" }, Window);
	}
}

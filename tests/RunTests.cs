/*
 * Plays runs on the level data and checks their parts: score and coins, sections recycling behind
 * the destroyer, the spawn list, and the spawner's walk through levels, sections and sectors. It
 * also covers the pool's type-to-prefab mapping, swipes, and the pickups that change weapon, time
 * scale and speed. Play starts a run. PlayOnAnEmptyTrack clears the pool after it, and Spawn then
 * places exactly what the player will meet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A run on the level data, and the rules it rests on.</summary>
public class RunTests : GameTest
{
	static Transform Player => PlayerController.current.transform;

	// A run with the level's objects cleared away, so only what a test spawns is met.
	void PlayOnAnEmptyTrack()
	{
		Play();
		ObjectPool.current.Reset();
	}

	/// <summary>
	/// Places a pooled object on the centre lane, 0.5 up, a given distance ahead of the player on
	/// z. It returns null for a type with no pool list, as type 5 shows.
	/// </summary>
	static GameObject Spawn(int type, int sprite, float ahead) =>
		ObjectPool.current.GetPooledObjectReturn(type, sprite, new Vector3(0, 0.5f, Player.position.z + ahead), Vector3.zero);

	[Fact]
	public void ARunScoresAndCollectsAlongTheLevelWhileSectionsRecycle()
	{
		Play();
		Run("wait 5");
		var pool = GameObject.Find("Section").transform;
		int copies = pool.childCount; // the 30 laid, and one asked for before a touched section hides
		var gui = GuiManager.current;
		Assert.True(int.Parse(gui.mainScore.text) > 0);
		Assert.True(int.Parse(gui.mainCoins.text) > 0);
		Assert.True(LevelProgressBar.current.bar.localScale.x > 0.2f);
		Run("swipe left", "wait 1");
		// One swipe left moves exactly one lane, 2 units.
		Assert.Equal(-2, Player.position.x);
		// The destroyer trails the player by 30 on z, compared to one decimal place.
		Assert.Equal(Player.position.z - 30, Destroyer.current.transform.position.z, 1);
		Run("wait 5");
		var sections = pool.Cast<Transform>().ToList();
		// The section count after another 5 seconds equals the count taken earlier, so sections
		// are reused rather than added.
		Assert.Equal(31, copies);
		Assert.Equal(copies, sections.Count);
		// A section beyond z 100 shows sections were moved ahead, and each active one stays ahead
		// of the destroyer.
		Assert.Contains(sections, s => s.position.z > 100);
		Assert.All(sections.Where(s => s.gameObject.activeSelf), s => Assert.True(s.position.z > Destroyer.current.transform.position.z));
	}

	[Fact]
	public void AfterAGameOverTheScoreStartsAgainAndTheFirstPointPastTheBestShowsThePopupOnce()
	{
		Play();
		var gm = GameManager.current;
		var popup = GuiManager.current.newBestScore;
		// Two points in the first run become the best of 2 at game over, with no popup in that
		// run.
		gm.UpdateScore();
		gm.UpdateScore();
		Assert.False(popup.activeSelf);
		Run("call GameManager.GameOver", "wait 1", "call GuiManager.RestartGame");
		Assert.Equal((2, "0"), (gm.bestScore, GuiManager.current.mainScore.text));
		// In the next run, points 1 and 2 only equal the best. The third passes it and shows the
		// popup, and a point after the popup has hidden does not show it again.
		gm.UpdateScore();
		gm.UpdateScore();
		Assert.False(popup.activeSelf);
		gm.UpdateScore();
		Assert.True(popup.activeSelf);
		Run("wait 2.5"); // the popup's clip hides it
		gm.UpdateScore();
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void SpawnListReadsTheLevelFilesAndKeepsAWindowOfThree()
	{
		var list = SpawnList.current;
		// Three level files are loaded. Level 1 has five sections of twelve sectors each.
		Assert.Equal(new[] { "Lv0001", "Lv0002", "Lv0003" }, list.levelGlobal.Select(l => l.type));
		var first = list.levelGlobal[0];
		Assert.Equal(new[] { "sec_start", "sec_tutorial", "sec_coins", "sec_zombies", "sec_finish" }, first.sections.Select(s => s.type));
		Assert.Equal(5, first.size);
		Assert.All(first.sections, s => Assert.Equal(12, s.sectors.Count));
		// Level 2, section 2, sector 2, element 2 is a type 2, sprite 3 object half a unit up, the
		// same pair the pool test maps to the shotgun.
		var gun = list.levelGlobal[1].sections[1].sectors[1].elements[1];
		Assert.Equal((2, 3, new Vector3(0, 0.5f, 0)), (gun.type, gun.sprite, gun.offset));
		Assert.Equal(12, list.GetMaxSecMain());
		Assert.Equal(4, list.GetMaxLevels());
		// Skipping level 1 drops Lv0001, and each AddNextLevel appends the next file, giving four
		// entries from Lv0002 to Lv0005.
		list.SkipLevel(1);
		list.AddNextLevel();
		list.AddNextLevel();
		Assert.Equal(new[] { "Lv0002", "Lv0003", "Lv0004", "Lv0005" }, list.levelGlobal.Select(l => l.type));
	}

	[Fact]
	public void SpawnScriptAdvancesSectorBySectorThenSectionsThenLevels()
	{
		Play();
		var s = SpawnScript.current;
		// Play lays 30 sectors: sections 0 and 1 hold 12 each, so the next is sector 6 of section
		// 2. Thirty more cover the 6 left there plus 12 and 12, landing on level 1, section 0,
		// sector 0.
		Assert.Equal((0, 2, 6), (s.currentSetup.level, s.currentSetup.section, s.currentSetup.sector));
		for (int i = 0; i < 30; i++)
			s.Spawn();
		Assert.Equal((1, 0, 0), (s.currentSetup.level, s.currentSetup.section, s.currentSetup.sector));
		Assert.Equal(new[] { 0, 1, 2, 3 }, s.ladderSections);
	}

	[Fact]
	public void PastTheLastLevelEachLapStartsAtTheShuffledLaddersHead()
	{
		Play();
		var s = SpawnScript.current;
		// Past the last level, every lap runs through level 0's sections in the shuffled ladder's
		// order.
		GameManager.current.currentLevel = GameManager.current.maxLevels + 1;
		s.Reset(); // lays 30 sectors
		// Each lap spawns level 0's total sector count. The first lap leaves out the 30 that Reset
		// laid, so every lap ends back on the ladder's head.
		int sectors = SpawnList.current.levelGlobal[0].sections.Sum(x => x.size);
		for (int lap = 0; lap < 3; lap++)
		{
			for (int i = lap == 0 ? 30 : 0; i < sectors; i++)
				s.Spawn();
			Assert.Equal((0, s.ladderSections[0], 0), (s.currentSetup.level, s.currentSetup.section, s.currentSetup.sector));
		}
	}

	[Fact]
	public void ObjectPoolMapsTypeToListAndSpriteToSlot()
	{
		// Type picks the pool list and sprite picks the prefab within it; type 5 has no list.
		Assert.Equal("Zombie(Clone)", Spawn(1, 0, 5).name);
		Assert.Equal("1Shotgun(Clone)", Spawn(2, 3, 5).name);
		Assert.Equal("TutorialTrigger(Clone)", Spawn(3, 2, 5).name);
		Assert.Equal("Blood(Clone)", Spawn(4, 3, 5).name);
		Assert.Null(Spawn(5, 0, 5));
	}

	[Fact]
	public void ASwipePastTheThresholdMovesOneLanePerTouch()
	{
		GameManager.current.tutorial = 1;
		Play();
		var c = new Vector2(540, 960);
		StandIn.Touch(c, c + new Vector2(4, 0), 3); // threshold 420 dpi / 100 = 4.2 px
		Run("wait 0.5");
		Assert.Equal(0, Player.position.x);
		// A 5-pixel move passes the 4.2-pixel threshold and moves one lane right. An 800-pixel
		// swipe left still moves only one lane, back to 0.
		StandIn.Touch(c, c + new Vector2(5, 0), 3);
		Run("wait 0.5");
		Assert.Equal(2, Player.position.x);
		StandIn.Touch(c, c - new Vector2(800, 0), 10);
		Run("wait 0.5");
		Assert.Equal(0, Player.position.x);
	}

	[Fact]
	public void CoinsCountOnceOrTwiceWithTheBonusAndReachTheBalanceAtGameOver()
	{
		Play();
		var gm = GameManager.current;
		int coins = gm.currentCoin;
		gm.IncCoins(1);
		Assert.Equal((coins + 1).ToString(), GuiManager.current.mainCoins.text);
		// After ApplyBonuses, bonus 3 makes the next coin count twice, so the run is up by 1 + 2 =
		// 3. Coins reach the stored balance only at game over.
		BonusShop.current.SetPurchased(3);
		gm.ApplyBonuses();
		gm.IncCoins(1);
		Assert.Equal(coins + 3, gm.currentCoin);
		Assert.Equal(0, Storage.GetMoneyBalance());
		Run("call GameManager.GameOver");
		Assert.Equal(coins + 3, Storage.GetMoneyBalance());
	}

	[Fact]
	public void APickedWeaponLastsItsAmmoThenThePistolComesBack()
	{
		PlayOnAnEmptyTrack();
		// The shotgun pickup, 2 ahead, is met within 0.3 s and shows 10 ammo.
		Spawn(2, 3, 2);
		Run("wait 0.3");
		var gui = GuiManager.current;
		Assert.Equal((true, "10"), (gui.ammo.activeSelf, gui.ammoText.text));
		// Zombies are spawned 8 ahead one at a time until the ammo panel hides, at most 20 tries.
		// Ten kills give the score of 10.
		for (int i = 0; i < 20 && gui.ammo.activeSelf; i++)
		{
			Spawn(1, 0, 8);
			Run("wait 0.5");
		}
		Assert.False(gui.ammo.activeSelf);
		Assert.Equal("10", gui.mainScore.text);
		Run("wait 1.5");
		var zombie = Spawn(1, 0, 15).GetComponent<EnemyHealth>(); // past the shotgun's range, within the pistol's
		Run("wait 0.2");
		// A fresh zombie, hit by the pistol only, is at 50 health after 0.2 s.
		Assert.Equal(50, zombie.currentHealth);
	}

	[Fact]
	public void BulletTimeSlowsTimeWithTheOverlayAndRushRunsFasterUntouchable()
	{
		PlayOnAnEmptyTrack();
		// The sprite 1 pickup halves the time scale and shows the red overlay; both are back to
		// normal 4.8 s later.
		Spawn(2, 1, 2);
		Run("wait 0.3");
		Assert.Equal((0.5f, true), (Time.timeScale, CameraMain.current.red.activeSelf));
		Run("wait 4.5");
		Assert.Equal((1f, false), (Time.timeScale, CameraMain.current.red.activeSelf));
		// With the sprite 2 pickup the player is tagged PlayerRush, survives a zombie 4 ahead and
		// covers 15 to 17 units in one second, and the tag is back to Player 3 s later.
		Spawn(2, 2, 2);
		Run("wait 0.3");
		Assert.Equal("PlayerRush", Player.tag);
		Spawn(1, 2, 4);
		float z = Player.position.z;
		Run("wait 1");
		Assert.InRange(Player.position.z - z, 15, 17);
		Assert.False(PlayerController.current.isDead);
		Run("wait 3");
		Assert.Equal("Player", Player.tag);
	}
}

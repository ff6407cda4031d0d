/*
 * Calls the game's rules directly, without play: the menu stack, taking money, the two timer
 * checks and the free gift's growing wait. Each is checked at its edge.
 */
using System;
using Xunit;
using Menu = GameManager.GameMenu;

/// <summary>The game's own rules that the menus, the shop and the gifts rest on.</summary>
public class RulesTests : GameTest
{
	[Fact]
	public void MenuStackRefusesADuplicateOnlyWhenItHoldsOneAndNeverPopsItsLast()
	{
		var gm = GameManager.current;
		// An emptied stack reports Run as its current menu.
		gm.ClearGameMenu();
		Assert.Equal(Menu.Run, gm.GetCurrentGameMenu());
		gm.AddLastGameMenu(Menu.Main);
		// A second Main is refused while the stack holds one entry. A second Shop is kept once it
		// holds two, making three.
		gm.AddLastGameMenu(Menu.Main);
		Assert.Single(gm.gameMenu);
		gm.AddLastGameMenu(Menu.Shop);
		gm.AddLastGameMenu(Menu.Shop);
		Assert.Equal(3, gm.gameMenu.Count);
		// Popping returns Shop, then Main, then Main again, because the last entry is never
		// removed.
		Assert.Equal(Menu.Shop, gm.GetLastGameMenu());
		Assert.Equal(Menu.Main, gm.GetLastGameMenu());
		Assert.Equal(Menu.Main, gm.GetLastGameMenu());
		Assert.Equal(Menu.Main, gm.GetCurrentGameMenu());
	}

	[Fact]
	public void TakeMoneySucceedsAtTheBalanceAndRefusesPastIt()
	{
		Storage.GiveMoney(30);
		// Taking 31 of 30 fails and leaves the balance alone. Taking exactly 30 succeeds and
		// updates the coins label to 0.
		Assert.False(Storage.TakeMoney(31));
		Assert.Equal(30, Storage.GetMoneyBalance());
		Assert.True(Storage.TakeMoney(30));
		Assert.Equal(0, Storage.GetMoneyBalance());
		Assert.Equal("0", GuiManager.current.mainCoins.text);
	}

	[Fact]
	public void CheckNeedsTheTimePassedWhileIfTimeLeftCountsFromItsEnd()
	{
		var t = CheckTimer.current;
		// Five seconds either side of a 30-minute span: both checks are false just before and true
		// just after, and GetTimeLeft is still positive just before.
		var justBefore = DateTime.Now.AddMinutes(-30).AddSeconds(5);
		var justAfter = DateTime.Now.AddMinutes(-30).AddSeconds(-5);
		Assert.False(t.Check(justBefore, 30));
		Assert.False(t.IfTimeLeft(justBefore, 30));
		Assert.True(t.Check(justAfter, 30));
		Assert.True(t.IfTimeLeft(justAfter, 30));
		Assert.True(t.GetTimeLeft(justBefore, 30) > TimeSpan.Zero);
	}

	[Fact]
	public void FreeGiftWaitGrowsStepByStepAndStopsAtTheLast()
	{
		int[] seen = new int[6];
		for (int i = 0; i < seen.Length; i++)
		{
			// Reading before each save records the wait at every step. The last step repeats, and
			// reloading from storage keeps it.
			seen[i] = GlobalVariable.GetFreeGiftWaitTimer();
			GlobalVariable.SaveGlobalVariable("FreeGift");
		}
		Assert.Equal(new[] { 0, 6, 30, 360, 360, 360 }, seen);
		GlobalVariable.LoadGlobalVariable();
		Assert.Equal(360, GlobalVariable.GetFreeGiftWaitTimer());
	}
}

/*
 * Runs the shop with banner ads enabled through the engagement options, so remove-ads is on sale;
 * the constructor opens the main menu for each test. UnityPurchasing.Pay decides whether a
 * purchase succeeds. Results are read back from Storage, Characters, BonusShop and the prize queue
 * saved in PlayerPrefs. Every Restart here passes the same options, so state surviving a restart
 * is checked with banners still on.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// With banner ads on, so the shop sells remove-ads.
public class ShopTests : GameTest
{
	/// <summary>
	/// The engagement flag read at start, passed to every Restart in this class as well.
	/// </summary>
	static Options Ads() => new Options { Engagement = new Dictionary<string, object> { ["bannerAdsFlag"] = "ENABLED" } };

	public ShopTests() : base(Ads()) => Run("wait 1", "tap", "wait 1");

	/// <summary>
	/// The prize queue as saved: "c" entries name characters and "b" entries bonuses, by number.
	/// </summary>
	static string[] Queue() => PlayerPrefsX.GetStringArray("prizeMachineListString");

	[Fact]
	public void AnUnpaidPurchaseClosesItsWindowAndGrantsNothing()
	{
		// Shop 0 opens on Runner 1, and a left swipe moves to Runner 2 at 0.99.
		Assert.Contains("Name: Runner 1", Run("call GuiManager.LoadShop 0", "wait 1", "show ShopGUI"));
		string shop = Run("swipe left", "wait 1", "show ShopGUI");
		Assert.Contains("Name: Runner 2", shop);
		Assert.Contains("Price: 0.99", shop);
		// Offline, Play shows the no-internet window. Online it shows the connecting window, and
		// with payment not allowed the purchase fails and that window closes.
		Assert.Contains("No internet", Run("net off", "call Shop.Play", "show IAPNoconnect"));
		Run("call IAPNoconnect.YesButton", "net on");
		Assert.Contains("Connecting to", Run("call Shop.Play", "show IAPConnect"));
		Assert.Contains("OnPurchaseFailed", Run("wait 1"));
		Assert.Equal("", Run("show IAPConnect"));
		shop = Run("show ShopGUI");
		Assert.Contains("ShopGUI/Play", shop);
		// Nothing is granted: still 1 of 24 owned.
		Assert.Contains("Owned: 1/24", shop);
		// Shop 3 opens on the 200-coin item; its failed purchase leaves the balance at 0.
		Assert.Contains("Name: 200 coins", Run("call Shop.Back", "call GuiManager.LoadShop 3", "wait 1", "show ShopGUI/Name"));
		Assert.Contains("OnPurchaseFailed", Run("call Shop.Play", "wait 1"));
		Assert.Equal(0, Storage.GetMoneyBalance());
		Assert.Contains("MainMenu/Play", Run("call Shop.Back", "show MainMenu/Play"));
	}

	[Fact]
	public void APaidPurchaseUnlocksTheCharacterAndRemovesTheAds()
	{
		UnityPurchasing.Pay = true;
		// Shop 6 is remove-ads. Buying it destroys the banner and removes the menu's NoAds button.
		Assert.Contains("Name: No ads", Run("call GuiManager.LoadShop 6", "wait 1", "show ShopGUI/Name"));
		Assert.Contains("Heyzap banner destroyed", Run("call Shop.Play", "wait 1"));
		string menu = Run("call Shop.Back", "show MainMenu");
		Assert.Contains("MainMenu/Achievements", menu);
		Assert.DoesNotContain("MainMenu/NoAds", menu);
		// Runner02, character 1, is locked until bought. Buying it makes 2 of 24 owned and drops
		// c1 from the queue, and Play again selects it, saved as currentCharacter 1.
		Assert.Contains("Runner02(Clone)/lock", Run("call GuiManager.LoadShop 0", "wait 1", "swipe left", "wait 1", "show Lock"));
		Assert.Contains("Owned: 2/24", Run("call Shop.Play", "wait 1", "show ShopGUI/Owned"));
		Assert.DoesNotContain("Runner02", Run("show Lock"));
		Assert.DoesNotContain("c1", Queue());
		Assert.Contains("Player/Runner02(Clone)", Run("call Shop.Play", "wait 1", "show Player/"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentCharacter"));
	}

	[Fact]
	public void RestoreBringsBackAWipedPaidCharacterAndClosesItsWindow()
	{
		UnityPurchasing.Pay = true;
		Run("call IAPManager.BuyMyItem " + IAPManager.CHAR1_PRODUCT_ID, "wait 1");
		// Storing the product as 0 and clearing purchased wipes the purchase; restore sets it
		// again and closes the connecting window.
		Storage.AddItem(IAPManager.CHAR1_PRODUCT_ID, 0);
		Characters.current.characters[1].purchased = false;
		Run("call GuiManager.ShowAdditionalWindow", "call GuiManager.RestorePurchases");
		Assert.Contains("onRestoreTransactionsFinished", Run("wait 1"));
		Assert.Equal("", Run("show IAPConnect"));
		Assert.True(Characters.current.GetIfPurchaced(1));
		Restart(Ads()); // the shop reads what is owned when it is built
		Assert.Contains("Owned: 2/24", Run("wait 1", "tap", "wait 1", "call GuiManager.LoadShop 0", "wait 1", "show ShopGUI/Owned"));
		Assert.DoesNotContain("Runner02", Run("show Lock"));
	}

	[Fact]
	public void ThePrizeMachineCostsOnceAwardsTheQueueHeadAndKeepsItsQueue()
	{
		// A spin costs 100: 250 to 150 for the queue's head, the fatman character. A second spin,
		// 150 to 50, awards b3, the hour-long bonus 3.
		Storage.GiveMoney(250);
		Assert.Contains("ShopGUI/Spin", Run("call GuiManager.LoadShop 0", "wait 1", "call Shop.InShopPrizeMachineButtonClick", "show ShopGUI/Spin"));
		Run("call Shop.GetMachineGift");
		Assert.Equal(150, Storage.GetMoneyBalance());
		Assert.Contains("Reward com.dorverel.zcmc.fatman", Run("wait 3")); // the spin's clip ends in PrizeMachine.Deactivate
		Assert.Contains("Owned: 2/24", Run("show ShopGUI/Owned"));
		Assert.Equal("b3", Queue()[0]);
		Run("call PrizeMachine.Activate", "wait 3");
		Assert.Equal(50, Storage.GetMoneyBalance());
		Assert.Contains("Expiers in: 0H 59M", Run("show ShopGUI/Name"));
		Assert.Same(BonusShop.current.bonus[3], BonusShop.current.GetActiveBonus());
		// The other b3 entries stay in the queue, and the remaining list is read back unchanged
		// after a restart.
		var left = new[] { "c4", "c7", "b3", "c10", "c13", "b3", "c16", "c19", "c22" };
		Assert.Equal(left, Queue());
		Restart(Ads());
		Assert.Equal(left, PrizeMachine.current.prizeMachineListString);
		Assert.True(Storage.IfItemPurchased("com.dorverel.zcmc.fatman"));
		Assert.True(BonusShop.current.GetIfPurchased(3));
	}

	[Fact]
	public void ProcessPurchaseGrantsEachKindOfProductAndStorageKeepsThem()
	{
		UnityPurchasing.Pay = true;
		// Coins add up as 200, then 1000 more, then 5000 more, to 6200; the character and
		// remove-ads leave the balance there.
		int[] balance = { 200, 1200, 6200, 6200, 6200 };
		var ids = new[] { IAPManager.COINS200_PRODUCT_ID, IAPManager.COINS1000_PRODUCT_ID, IAPManager.COINS5000_PRODUCT_ID, IAPManager.CHAR23_PRODUCT_ID, IAPManager.NOADS_PRODUCT_ID };
		for (int i = 0; i < ids.Length; i++)
		{
			Assert.Contains("ProcessPurchase: PASS. Product: '" + ids[i], Run("call IAPManager.BuyMyItem " + ids[i], "wait 1"));
			Assert.Equal(balance[i], Storage.GetMoneyBalance());
		}
		Restart(Ads());
		Assert.True(Storage.IfItemPurchased(IAPManager.CHAR23_PRODUCT_ID));
		Assert.True(Storage.IfItemPurchased(IAPManager.NOADS_PRODUCT_ID));
		Assert.Equal(4, BonusShop.current.GetBonusLenght());
		Assert.Contains("Owned: 2/24", Run("wait 1", "tap", "wait 1", "call GuiManager.LoadShop 0", "wait 1", "show ShopGUI/Owned"));
	}

	[Fact]
	public void BuyingTheRentedCharacterPaysTheRewardAndGivesBackTheFormerOne()
	{
		// CalculateRentAvalible picks the character to rent. Buying it during the rent pays
		// FreePlayerRewardCoins, ends the rent and goes back to character 0.
		var c = Characters.current;
		c.CalculateRentAvalible();
		int rented = c.GetCharacterForRent();
		c.RentCharacter(rented);
		c.PurchaceChar(rented);
		Assert.Equal(GlobalVariable.FreePlayerRewardCoins, Storage.GetMoneyBalance());
		Assert.Equal(0, c.GetCurrentChar());
		Assert.True(c.GetIfPurchaced(rented));
		Assert.False(c.GetIfrentedCharacterExist());
		// Buying the next character in the queue outright pays nothing more, and neither character
		// stays in the rent queue.
		int next = c.charactersForRent[0].num;
		c.PurchaceChar(next);
		Assert.Equal(GlobalVariable.FreePlayerRewardCoins, Storage.GetMoneyBalance());
		Assert.DoesNotContain(c.charactersForRent, r => r.num == rented || r.num == next);
	}

	[Fact]
	public void BuyingWhileARentIsOnlyOfferedKeepsTheSelectedCharacter()
	{
		var c = Characters.current;
		// With 3 owned and selected, buying 5 while it is only offered for rent leaves 3 selected.
		c.PurchaceChar(3);
		c.SelectChar(3);
		c.CalculateRentAvalible();
		c.PurchaceChar(5);
		Assert.Equal(3, c.GetCurrentChar());
	}

	[Fact]
	public void TheSavedQueueDropsOwnedCharactersAndRemoveFromArrayTakesTheFirstMatch()
	{
		// At load, c0 is dropped because character 0 is owned from the start; the repeated c3
		// stays.
		PlayerPrefsX.SetStringArray("prizeMachineListString", new[] { "c0", "c3", "b3", "c3" });
		Restart(Ads());
		var pm = PrizeMachine.current;
		Assert.Equal(new[] { "c3", "b3", "c3" }, Queue());
		// An id with no match leaves the queue alone; a match removes only the first c3.
		pm.RemoveFromArray("com.dorverel.zcmc.nobody");
		pm.RemoveFromArray(Characters.current.GetCharPurchaseName(3));
		Assert.Equal(new[] { "b3", "c3" }, Queue());
	}

	[Fact]
	public void TheDoubleCoinsBonusIsActiveUntilItsHourRunsOut()
	{
		var b = BonusShop.current;
		Assert.Null(b.GetActiveBonus());
		// Buying bonus 4 gives no active bonus. Bonus 3 becomes active with 59 minutes showing.
		b.SetPurchased(4);
		Assert.Null(b.GetActiveBonus());
		b.SetPurchased(3);
		Assert.Same(b.bonus[3], b.GetActiveBonus());
		Assert.Equal("Expiers in: 0H 59M", b.GetTimeLeft(3));
		// Moving its date 61 minutes back and checking again expires it.
		b.bonus[3].addedDate = DateTime.Now.AddMinutes(-61).ToBinary().ToString();
		b.CheckActiveBonus();
		Assert.Null(b.GetActiveBonus());
		Assert.Equal("", b.GetTimeLeft(3)); // its date was cleared
	}
}

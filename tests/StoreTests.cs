/*
 * Drives the store through host clicks. Billing answers unpaid until Reign's TestPurchasesPay is
 * set, and free coins come from a rewarded video or, with no ad fill, a no-video message. Back
 * from the store returns to whichever screen opened it.
 */
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>The store, through IAPDemo and the ad services.</summary>
public class StoreTests
{
	[Fact]
	public void PurchasesGoThroughBillingThatAnswersUnpaid()
	{
		Start();
		AtMenu();
		Run("click Store");
		// Unpaid purchases give no money and leave adsRemoved at 0. After paying is switched on,
		// CoinPack2 turns 0 into 600 and RemoveAds stores 1.
		Assert.Contains("not paid", Run("click CoinPack1"));
		Assert.Equal(0, Money);
		Run("click RemoveAds");
		Assert.Equal(0, Game.adsRemoved);
		Assert.Contains("[billing]", Run("click Restore"));

		Reign.InAppPurchaseManager.MainInAppAPI.TestPurchasesPay = true;
		Run("click CoinPack2");
		Assert.Equal(600, Money);
		Assert.Equal("600", Text("Money"));
		Run("click RemoveAds");
		Assert.Equal(1, Game.adsRemoved);
		Assert.Equal(1, PlayerPrefs.GetInt("adsRemoved"));
	}

	[Fact]
	public void FreeCoinsByVideoAddTwentyAndCountAClaim()
	{
		Start();
		AtMenu();
		// One video pays 20 and adds one each to the claim and video counters, in memory and in
		// prefs.
		Run("click Store", "click FreeCoins");
		Assert.Equal(20, Money);
		Assert.Equal("20", Text("Money"));
		Assert.Equal(1, Game.freeCoinsClaimedCounter);
		Assert.Equal(1, Game.videoAdsCount);
		Assert.Equal(1, PlayerPrefs.GetInt("videoAdsCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("freeCoinsClaimedCounter"));

		Start(adFill: false);
		AtMenu();
		Run("click Store", "click FreeCoins");
		Assert.Equal(0, Money);
		Assert.Contains("NoVideoMessage", Shows);
		// The first back closes the no-video message, and the second leaves the store for the main
		// menu.
		Run("back");
		Assert.DoesNotContain("NoVideoMessage", Shows);
		Run("back");
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void BackReturnsWhereTheStoreWasOpened()
	{
		Start();
		AtMenu();
		// Back from the store goes to the main menu, to LevelSelect or to GameOver, matching where
		// the store was opened.
		Run("click Store", "click Back");
		Assert.True(Shown("MainMenu"));
		Run("click StageSelect", "click Store", "click Back");
		Assert.True(Shown("LevelSelect"));
		Run("click Back", "click Play");
		Crash();
		Run("click Store", "click Back");
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("MainMenu"));
	}
}

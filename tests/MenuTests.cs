/*
 * Drives the main menu scene through the shared GameTest helpers. Each test seeds PlayerPrefs,
 * PreferenceManager or Constants, loads "MainMenu" and steps the engine. It then checks scene
 * objects found by path, their text, saved state and the logged lines returned by Said. The tests
 * cover the escape-level buttons, store balances and offers, the ad-removal flag, and the timed
 * promo weapon offer with its countdown, purchase and analytics events.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LevelButtonsFollowProgressAndPlayLoadsTheLevelWithItsMode()
	{
		Constants.isEscapeLevel = false;
		// With progress at 2, level 1 must show as active, level 2 as current and level 3 as
		// locked.
		PreferenceManager.setEscapeLevel(2);
		Load("MainMenu");
		Assert.NotNull(Find("Escape/1/Active"));
		Assert.NotNull(Find("Escape/2/Current"));
		Assert.NotNull(Find("Escape/3/Locked"));
		Find("Escape/2").SendMessage("OnPlayPressed");
		// Run advances 0.1 s so the play press can set the selected level and log the mission
		// start event.
		Engine.Run(0.1f);
		Assert.Equal(2, Constants.Selected_Level);
		Assert.Contains("design event Escape:Mission2:Start", Said());
	}

	[Fact]
	public void StoreScreenShowsBalancesAndCreditsOnlyAPaidOffer()
	{
		PlayerPrefs.SetInt("Coins", 40);
		PlayerPrefs.SetInt("Cash", 7);
		Constants.CashSelected = true;
		Load("MainMenu");
		Assert.NotNull(Find("IAPScreen/CashPanel"));
		Assert.Null(Find("IAPScreen/CoinsPanel"));
		Assert.Equal("40", Text("IAPScreen/Coins"));
		Assert.Equal("7", Text("IAPScreen/Cash"));
		// Offer2 with no paid answer from Billing must log the store event but leave the coins at
		// 40.
		Find("IAPScreen").SendMessage("Offer2Selected");
		Engine.Frame();
		Assert.Contains("design event Level1:Store:Coins75", Said());
		Assert.Equal(40, PreferenceManager.getPlayerCoins());
		// Once Billing answers paid, Offer5 adds to cash: 7 becomes 50007, so this offer is worth
		// 50000.
		Billing.AnswerPaid(true);
		Find("IAPScreen").SendMessage("Offer5Selected");
		Engine.Frame();
		Assert.Equal("50007", Text("IAPScreen/Cash"));
	}

	[Fact]
	public void AdStatusOnlySetsAdsRemoved()
	{
		PreferenceManager.AdsRemoved = true;
		Load("MainMenu");
		Engine.Frame();
		Assert.True(PreferenceManager.AdsRemoved);
		Engine.Reset();
		// After Reset, owning "remove_ads" in Billing must also leave the flag set.
		Billing.Own("remove_ads");
		Load("MainMenu");
		Engine.Frame();
		Assert.True(PreferenceManager.AdsRemoved);
	}

	[Fact]
	public void PromoCountsDownAndBuysWithEnoughCoins()
	{
		// The timer is 3726.5 s ahead. After one second 3725.5 s remain, which is 1 h 2 min 5.5 s,
		// and the label must read "02:05": minutes and seconds with the hour dropped.
		PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddSeconds(3726.5).ToString("o"));
		PlayerPrefs.SetInt("Coins", 200);
		Load("MainMenu");
		Engine.Run(1);
		Assert.Equal("02:05", Text("PromoScreen/PromoButton/Time"));
		Find("PromoScreen").SendMessage("PromoButtonPressed");
		Assert.Equal("250", Text("PromoDialog/Stability"));
		// The buy must mark item 3 owned and take the price from 200 coins, leaving 50, then
		// remove the promo button.
		Find("PromoScreen").SendMessage("OnBuyPressed_Old");
		Assert.True(PreferenceManager.getitemBought(3));
		Assert.Equal("50", Text("MainMenu/Coins"));
		Assert.Equal("Owned", Text("Store/Gun3"));
		Assert.Null(Find("PromoScreen/PromoButton"));
		Assert.Contains("design event Promo:TryNow:Result:BuyDialogue:Buy:Success", Said());
	}

	[Fact]
	public void TooFewCoinsChoosesAnOfferAndOpensTheStoreOnceACancel()
	{
		PreferenceManager.setPromoTimer(DateTime.Now.AddHours(1));
		Load("MainMenu");
		// Each of two buy presses with too few coins must log the Coins275 offer and exactly one
		// IAPScreen event in the output returned by Said.
		for (int i = 0; i < 2; i++) {
			Find("PromoScreen").SendMessage("OnBuyPressed_Old");
			Engine.Frame();
			string said = Said();
			Assert.Contains("design event Level1:Store:Coins275", said);
			Assert.Single(Regex.Matches(said, "design event IAPScreen\n"));
		}
	}

	[Fact]
	public void PromoStartsOnlyForALiveUnownedOffer()
	{
		Load("MainMenu");
		Assert.Null(Find("PromoScreen/PromoButton"));
		// An expired timer alone still shows no button.
		PreferenceManager.setPromoTimer(DateTime.Now.AddMinutes(-1));
		Load("MainMenu");
		Assert.Null(Find("PromoScreen/PromoButton"));
		// With both flags set, loading starts the promo, shows the button and clears both flags.
		Constants.hasPlayedWithPromo = Constants.shouldShowPromoWeapon = true;
		Load("MainMenu");
		Engine.Run(1);
		Assert.Equal(20, Find("PromoDialog").transform.localPosition.y);
		Assert.NotNull(Find("PromoScreen/PromoButton"));
		Assert.False(Constants.hasPlayedWithPromo || Constants.shouldShowPromoWeapon);
		// Once item 3 is owned, the flag is cleared and no button appears.
		PreferenceManager.setitemBought(3);
		Constants.shouldShowPromoWeapon = true;
		Load("MainMenu");
		Assert.False(Constants.shouldShowPromoWeapon);
		Assert.Null(Find("PromoScreen/PromoButton"));
	}

	[Fact]
	public void PromoCountdownEndsTheOffer()
	{
		// The timer is 2.5 s ahead. After one second 1.5 s remain and the label must read "00:01",
		// so the fraction is dropped. After another second the button and label must both be gone.
		PlayerPrefs.SetString("PromoTimer", DateTime.Now.AddSeconds(2.5).ToString("o"));
		Load("MainMenu");
		Engine.Run(1);
		Assert.Equal("00:01", Text("PromoScreen/PromoButton/Time"));
		Engine.Run(1);
		Assert.Null(Find("PromoScreen/PromoButton"));
		Assert.Null(Find("PromoScreen/PromoLabel"));
	}

	[Fact]
	public void AnalyticsFlowOfShowAndHide()
	{
		// Set the flow string before loading. Show must then log BuyDialogue, and Hide must log
		// both the close and close-confirm events.
		Constants.IAPEventFlowString = "IAPScreen";
		Load("MainMenu");
		PromoScreenScript promo = Find("PromoScreen").GetComponent<PromoScreenScript>();
		promo.Show();
		Assert.Contains("design event BuyDialogue\n", Said());
		promo.Hide();
		string said = Said();
		Assert.Contains("design event BuyDialogue:Close\n", said);
		Assert.Contains("design event BuyDialogue:Close:CloseConfirmDialogue\n", said);
	}

	[Fact]
	public void OfferLaddersFollowThePriceType()
	{
		// With 140 cash and the default promo weapon, the buy press must pick the coin offer
		// Coins25 and leave CashSelected false.
		PlayerPrefs.SetInt("Cash", 140);
		PreferenceManager.setPromoTimer(DateTime.Now.AddHours(1));
		Load("MainMenu");
		Find("PromoScreen").SendMessage("OnBuyPressed_Old");
		Assert.Contains("Store:Coins25", Said());
		Assert.False(Constants.CashSelected);
		DiscountedWeaponInfo promoGun = Constants.discountedWeaponInfo;
		// A weapon priced 7000 is swapped in for one press, which must make the ladder pick Offer8
		// and select cash. The saved info is put back right after the press.
		Constants.discountedWeaponInfo = new DiscountedWeaponInfo { id = 1, discountedbuyingAmount = 7000 };
		Find("PromoScreen").SendMessage("OnBuyPressed_Old");
		Constants.discountedWeaponInfo = promoGun;
		Assert.Contains("Offer8Selected", Said());
		Assert.True(Constants.CashSelected);
	}
}

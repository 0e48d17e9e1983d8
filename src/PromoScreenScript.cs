/*
 * Shows a discounted-weapon offer. On Start it may open the dialogue automatically after a promo
 * play and start a one-hour window, then shows a countdown button while the stored end time lies
 * ahead. Show, Hide and the confirm methods slide the dialogue and confirm panel and log analytics
 * paths built up in Constants.IAPEventFlowString. Buying spends coins when there are enough;
 * otherwise ShowInapp preselects an offer and registers a callback for a canceled purchase.
 */
using UnityEngine;
using System.Collections;
using System;

public class PromoScreenScript : MonoBehaviour {
	public AnimateTweenUsingPositionArray self;
	public AnimateTweenUsingPositionArray confirmDialogue;
	
	public MainMenu mainmenu;
	public NewStoreScript store;

	public TextMesh orignalCost;
	public TextMesh newCost;
	public TextMesh name;
	public TextMesh clip;
	public TextMesh stablitiy;
	public TextMesh damage;
	public TextMesh zoom;

	public GameObject promoButton;
	public GameObject label;

	/// <summary>
	/// Seconds left in the promo. Start replaces this default from the stored end time before the
	/// countdown runs.
	/// </summary>
	private int promoTimer = 12*60*60;

	/// <summary>
	/// This is static, so the last registered callback is shared across instances and can be
	/// removed from InAppCanceled later.
	/// </summary>
	private static Action onInAppCanceled;

	public const int PROMO_DURATION_HOURS =1; 
	void Start() {
		// Once the promo weapon is owned, the offer is switched off and no button or timer is set
		// up.
		if (Constants.discountedWeaponInfo != null && PreferenceManager.getitemBought ((int)Constants.discountedWeaponInfo.id)) {
			Constants.shouldShowPromoWeapon = false;
			return;
		}
		// These flags are cleared first, so the dialogue opens automatically only once per promo
		// play.
		if (Constants.hasPlayedWithPromo && Constants.shouldShowPromoWeapon) {
			Constants.hasPlayedWithPromo = false;
			Constants.shouldShowPromoWeapon = false;
			Constants.ShouldShowLevelUp = false;
			Constants.retryWithPromoTank = false;
			orignalCost.text = Constants.discountedWeaponInfo.buyingAmount.ToString();
			newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
			name.text = Constants.discountedWeaponInfo.name;
			UpdateGunsStats((int)Constants.discountedWeaponInfo.id-1);
			mainmenu.SetIgnoreInput(true);
			Show();
			// The window ends PROMO_DURATION_HOURS from now. The end time is stored and read back
			// just below to drive the countdown.
			DateTime t = DateTime.Now.AddHours(PROMO_DURATION_HOURS);
			PreferenceManager.setPromoTimer(t);
		} 

		// DateTime.MinValue is taken to mean that no promo has been started.
		if( PreferenceManager.getPromoTimer() == DateTime.MinValue) {
			return;
		}

		// Remaining whole seconds; zero or less means the window has passed, so no button is
		// shown.
		promoTimer = (int)( PreferenceManager.getPromoTimer()-DateTime.Now ).TotalSeconds;

		if(promoTimer > 0 && Constants.discountedWeaponInfo!=null) {
			promoButton.GetComponent<tk2dButton>().targetObject = this.gameObject;
			promoButton.SetActive(true);
			label.SetActive(true);
			StartCoroutine("timer");
		} 
	}

	/// <summary>
	/// Ticks once a second and writes minutes and seconds on the button; for example, 125 seconds
	/// left gives "02:05". The button and label hide when it reaches zero, and the loop ends.
	/// </summary>
	IEnumerator timer() {
		while(true) {
			yield return new WaitForSeconds(1);
			promoTimer--;
			int t = promoTimer;
			int hours = t/3600;
			t %= 3600;
			int min = t / 60;
			t %= 60;
			int sec = t % 60;
			promoButton.GetComponentInChildren<TextMesh>().text = min.ToString("D2") + ":" + sec.ToString("D2");

			if(promoTimer <= 0) {
				promoButton.SetActive(false);
				label.SetActive(false);
				break;
			}
		}
	}

	/// <summary>
	/// Sets the flow string so that Show extends "Promo:TryNow:Result" with ":BuyDialogue".
	/// ConfirmDontHide first slides the confirm panel out.
	/// </summary>
	public void PromoButtonPressed() {
		orignalCost.text = Constants.discountedWeaponInfo.buyingAmount.ToString();
		newCost.text = Constants.discountedWeaponInfo.discountedbuyingAmount.ToString();
		name.text = Constants.discountedWeaponInfo.name;
		UpdateGunsStats((int)Constants.discountedWeaponInfo.id-1);
		ConfirmDontHide();
		Constants.IAPEventFlowString = "Promo:TryNow:Result";
		Show();
		mainmenu.SetIgnoreInput(true);
	}
	
	
	public void Show()
	{
		// A promo flow keeps its prefix; any other flow restarts the path at "BuyDialogue".
		if(Constants.IAPEventFlowString.Contains("Promo"))
				Constants.IAPEventFlowString = Constants.IAPEventFlowString + ":BuyDialogue";
		else
			Constants.IAPEventFlowString = "BuyDialogue";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
		self.MoveToPostion(0);
	}
	
	/// <summary>
	/// This does not close the dialogue; it brings in the confirm panel, and ConfirmHide or
	/// ConfirmDontHide then settles the choice.
	/// </summary>
	public void Hide()
	{
		confirmDialogue.MoveToPostion(0);
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString+":Close");
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString+":Close:CloseConfirmDialogue");
	}
	
	public void ConfirmHide()
	{
		self.MoveToPostion(1);
		PreferenceManager.setIsPromoShown();
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString+":Close:CloseConfirmDialogue:CloseConfirm");
		mainmenu.SetIgnoreInput(false);
	}
	
	/// <summary>
	/// Same close as ConfirmHide but without the cancel-confirm analytics event; the buy path calls
	/// this after a successful purchase.
	/// </summary>
	public void ConfirmHide(bool fromPurchase)
	{
		self.MoveToPostion(1);
		PreferenceManager.setIsPromoShown();
		mainmenu.SetIgnoreInput(false);
	}
	
	public void ConfirmDontHide()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString+":Close:CloseConfirmDialogue:CloseCancel");
		confirmDialogue.MoveToPostion(1);
		mainmenu.SetIgnoreInput(false);
	}

	public void OnBuyPressed_Old()
	{
		Constants.IAPEventFlowString = Constants.IAPEventFlowString + ":Buy";
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

		// Coins are compared with the discounted price. On success the item is marked bought, the
		// store and cash display refresh, and the countdown stops.
		if ( PreferenceManager.getPlayerCoins() >= (int)Constants.discountedWeaponInfo.discountedbuyingAmount) {
			PreferenceManager.decrementPlayerCoins((int)Constants.discountedWeaponInfo.discountedbuyingAmount);
			PreferenceManager.setitemBought ((int)Constants.discountedWeaponInfo.id);
			store.refreshItems ();
			mainmenu.reloadCash ();
			ConfirmHide (true);
			promoButton.SetActive (false);
			label.SetActive (false);
			StopCoroutine ("timer");
			Constants.IAPEventFlowString = Constants.IAPEventFlowString + ":Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);


		} else {
			// ShowInapp registers this lambda on InAppCanceled, so it opens the coin screen only
			// when the in-app purchase is canceled.
			ShowInapp(()=>
			          {
				
				mainmenu.SetIgnoreInput (true);
				Constants.IAPEventFlowString = "IAPScreen";
				SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);
				mainmenu.isIAPView = true;
				mainmenu.IAPScreen.MoveToPostion (0, false, 0, () => {
					mainmenu.IAPScreen.SendMessage ("onGetCoins");
				});
			});
			
			
		}
	}

	void UpdateGunsStats(int index) {
		clip.text = PreferenceManager.getAirGunCapacity (index).ToString ();
		stablitiy.text = PreferenceManager.getAirGunStability (index).ToString ();
		damage.text = PreferenceManager.getAirGunDamage (index).ToString ();
		zoom.text = PreferenceManager.getAirGunZoom (index).ToString ();
	}

	/// <summary>
	/// Sends the first offer, in ascending order, whose amount added to current cash covers the
	/// discounted price. Guns with price type 2 use the first ladder and set CashSelected to false;
	/// others use the second and set it to true. For example, with cash 100 and a price of 120, 115
	/// falls short and 130 covers it, so Offer2Selected is sent.
	/// </summary>
	private void ShowInapp( Action openInapp) {
		int guncost_Dis = (int)Constants.discountedWeaponInfo.discountedbuyingAmount;
		
		int currentGun = (int)Constants.discountedWeaponInfo.id - 1;
		bool ifDollarUnlock = STATCONSTANTS.gunPurchasePriceType[currentGun] == 2;
		
		if (ifDollarUnlock) {
			Constants.CashSelected = false;
			if ((PreferenceManager.getPlayerCash() + 15) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer1Selected");
			else if ((PreferenceManager.getPlayerCash() + 30) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer2Selected");
			else if ((PreferenceManager.getPlayerCash() + 80) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer3Selected");
			else if ((PreferenceManager.getPlayerCash() + 165) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer4Selected");
			else if ((PreferenceManager.getPlayerCash() + 250) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer5Selected");
			else if ((PreferenceManager.getPlayerCash() + 520) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer6Selected");
			else if ((PreferenceManager.getPlayerCash() + 900) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer6aSelected");
			else
				store.IAPScreen.SendMessage("Offer6bSelected");
		} else {
			Constants.CashSelected = true;
			if ((PreferenceManager.getPlayerCash() + 3750) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer7Selected");
			else if ((PreferenceManager.getPlayerCash() + 7500) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer8Selected");
			else if ((PreferenceManager.getPlayerCash() + 20000) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer9Selected");
			else if ((PreferenceManager.getPlayerCash() + 41250) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer10Selected");
			else if ((PreferenceManager.getPlayerCash() + 62500) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer11Selected");
			else if ((PreferenceManager.getPlayerCash() + 130000) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer12Selected");
			else if ((PreferenceManager.getPlayerCash() + 225000) >= guncost_Dis)
				store.IAPScreen.SendMessage("Offer12aSelected");
			else
				store.IAPScreen.SendMessage("Offer12bSelected");
		}
		// The previous handler is removed first, so one cancel opens the screen once.
		InAppHandler.InAppCanceled-= onInAppCanceled;
		onInAppCanceled = openInapp;
		InAppHandler.InAppCanceled+= onInAppCanceled;
		
	}
}

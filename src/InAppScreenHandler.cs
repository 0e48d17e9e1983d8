/*
 * Runs a store screen for buying currency. Each time it is enabled it shows either the cash panel
 * or the coins panel, depending on Constants.CashSelected. It then slides itself in with a tween
 * and subscribes to InAppHandler's purchase and ad-status events. Start initializes InAppHandler
 * and fills both currency labels from PreferenceManager, and the labels are refilled after each
 * purchase event. Each offer method starts a purchase and sends an analytics design event tagged
 * with the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppScreenHandler : MonoBehaviour {

	public TextMesh coinCurrency;
	public TextMesh cashCurrency;

	public GameObject CoinsPanel;
	public GameObject CashPanel;

	// Use this for initialization
	void Start () {
		InAppHandler.initialize ();
		reloadCash ();
	}

	void OnEnable()
	{
		Debug.Log (Constants.CashSelected);
		if (Constants.CashSelected) {
			CashPanel.SetActive (true);
			CoinsPanel.SetActive (false);
		} else {
			CoinsPanel.SetActive (true);
			CashPanel.SetActive (false);
		}

		LeanTween.moveLocalY (gameObject, 20, 1f).setEase (LeanTweenType.easeInBack);

		// OnEnable runs every time the screen is shown, so these subscriptions are removed again
		// in OnDisable to avoid stacking duplicate handlers on the static events.
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
	}

	void OnDisable()
	{
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
	}

	void updateCash(int c)
	{
		print ("Coins bought" + c);
		reloadCash ();
	}

	void reloadCash()
	{
		coinCurrency.text = "" + PreferenceManager.getPlayerCoins ();
		cashCurrency.text = "" +  PreferenceManager.getPlayerCash ();
	}

	void AdStatus(bool status)
	{
		print ("Ad Status = " + status);
		// Only a true status changes the stored flag, so a false status never turns ad removal
		// back off.
		if (status) {
			PreferenceManager.AdsRemoved = true;
		}
	}

	void Offer1Selected()
	{
		InAppHandler.Purchase_Cash1 ();
		// For example, on level 3 this sends "Level3:Store:Coins25".
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Level" + PreferenceManager.getLevelNumber () + ":Store:Coins25");
	}

	void Offer2Selected()
	{
		InAppHandler.Purchase_Cash2 ();
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Level" + PreferenceManager.getLevelNumber () + ":Store:Coins75");
	}

	void Offer3Selected()
	{
		InAppHandler.Purchase_Cash3 ();
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Level" + PreferenceManager.getLevelNumber () + ":Store:Coins150");
	}

	void Offer4Selected()
	{
		InAppHandler.Purchase_Cash4 ();
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Level" + PreferenceManager.getLevelNumber () + ":Store:Coins275");
	}

	void Offer5Selected()
	{
		InAppHandler.Purchase_Cash5 ();
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Level" + PreferenceManager.getLevelNumber () + ":Store:Cash50000");
	}


	public void OnClosePressed()
	{
		LeanTween.moveLocalY (gameObject, 500, 1f).setEase(LeanTweenType.easeSpring);
		gameObject.SetActive (false);
	}
}

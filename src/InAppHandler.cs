/*
 * Buys in-app products through Billing and reports each outcome by static events. Each
 * Purchase_CashN names a product and an amount. purchase waits for Billing's callback; on success
 * it adds the amount to coins, or to cash for Purchase_Cash5, and then raises CashPurchased. An
 * unpaid answer raises InAppCanceled instead. initialize passes the remove_ads ownership answer to
 * AdStatusRecieved.
 */
using System;

/// <summary>
/// The in-app purchases, through the store's billing service; its answers come on a later frame.
/// </summary>
public static class InAppHandler
{
	public static event Action<bool> AdStatusRecieved;
	public static event Action<int> CashPurchased;
	public static event Action InAppCanceled;

	public static void initialize() {
		Billing.IsOwned("remove_ads", owned => AdStatusRecieved?.Invoke(owned));
	}

	public static void Purchase_Cash1() {
		purchase("coins25", 25, false);
	}

	public static void Purchase_Cash2() {
		purchase("coins75", 75, false);
	}

	public static void Purchase_Cash3() {
		purchase("coins150", 150, false);
	}

	public static void Purchase_Cash4() {
		purchase("coins275", 275, false);
	}

	public static void Purchase_Cash5() {
		purchase("cash50000", 50000, true);
	}

	static void purchase(string product, int amount, bool isCash) {
		Billing.Purchase(product, paid => {
			if (!paid) {
				InAppCanceled?.Invoke();
				return;
			}
			if (isCash)
				PreferenceManager.addPlayerCash(amount);
			else
				PreferenceManager.addPlayerCoins(amount);
			// The saved balance is updated before listeners run, so a handler that reloads it sees
			// the new amount.
			CashPurchased?.Invoke(amount);
		});
	}
}

// Stand-in for the Android in-app billing plugin (PanelInAppScript). There is no store here:
// every purchase answers unpaid. It logs the product asked for and grants nothing; it has no
// setting and no call that answers paid.
using UnityEngine;

public static class AndroidPurchases {

	private static bool loaded;

	public static void Load() {
		loaded = true;
		Debug.Log("Billing: loaded");
	}

	public static void StopInAppBilling() {
		loaded = false;
		Debug.Log("Billing: stopped");
	}

	public static void PurchaseItem(string id) {
		Debug.Log("Billing: purchase of " + id + " asked" + (loaded ? "" : " (billing not loaded)")
			+ ": not paid, nothing granted");
	}
}

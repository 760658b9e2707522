using UnityEngine;

public class PanelInAppScript : MonoBehaviour {

	/// <summary>
	/// Member names are sent as product ids through ToString(), so renaming a member changes what
	/// gets purchased.
	/// </summary>
	public enum value{
		gems_200,
		gems_420,
		gems_890,
		gems_4650,
		gold_10000,
		gold_25000,
		gold_60000,
		gold_150000,
		double_xp_gold
	}
	// Use this for initialization
	void Start () {
		// Billing is loaded when the panel starts and stopped when it is destroyed.
		AndroidPurchases.Load ();
	}
	void OnDestroy(){
		AndroidPurchases.StopInAppBilling();
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void buy(value curr_value){
		AndroidPurchases.PurchaseItem(curr_value.ToString());
	}
}

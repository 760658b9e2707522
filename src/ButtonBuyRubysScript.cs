using UnityEngine;

public class ButtonBuyRubysScript : MonoBehaviour {

	public PanelMerchantScript parent;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Acts on press down, not on release.
	/// </summary>
	void OnPress(bool isPressed){
		if (isPressed) {
			parent.want_to_buy();
		}
	}
}

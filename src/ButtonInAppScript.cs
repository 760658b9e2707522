using UnityEngine;

public class ButtonInAppScript : MonoBehaviour {
	
	public GameObject 			my_parent;
	public PanelInAppScript.value 	value;
	// Use this for initialization
	void Awake () {
		
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress (bool isPressed)
	{
		if(isPressed){
			if(my_parent){
				// Passes this button's product to the parent's buy(). Nothing happens when no
				// parent is assigned.
				my_parent.SendMessage("buy", value);
			}
		}
	}
}

/*
 * Forwards each press on this button to the Panel_player object's up_value, passing the stat
 * chosen in value.
 */
using UnityEngine;

public class ButtonUpStatScript : MonoBehaviour {

	private PanelPlayerScript parent;
	public GameSettingsScript.values value;


	void Start () {
		parent=GameObject.Find("Panel_player").GetComponent<PanelPlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnPress(bool isPressed){
		if(isPressed){
			parent.up_value(value);
		}
	}
}

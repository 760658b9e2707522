/*
 * Moves a group of TweenTransform panels so that one target panel is shown: on press, or on enable
 * outside survival when the target is Panel_player, every other visible panel whose tween is idle
 * is toggled away. Only if at least one panel was toggled is the target activated and its own
 * tween toggled.
 */
using UnityEngine;

public class ButtonAffPanelScript : MonoBehaviour {
	public GameObject panel;
	public GameObject[] all_panel;
	private GameObject save;

	private GameSettingsScript settings;

	public bool is_button;

	public UISlicedSprite button_background;
	public UISlicedSprite[] all_button;

	void Awake(){
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}

	void OnEnable() {
		if (!settings.survival && panel.name == "Panel_player") {
			switch_pos();
		}
	}
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void switch_pos(){
		bool temp_anim = false;

		foreach(GameObject small in all_panel){
			// A panel whose tween is still running is left alone this time.
			if(!small.GetComponent<TweenTransform>().enabled){
				if(small.GetComponent<TweenTransform>().visible && panel != small){
					small.GetComponent<TweenTransform>().Toggle();
					
					temp_anim = true;
				}
			}
			
		}
		
		if(temp_anim){
			panel.SetActive(true);
			
			panel.GetComponent<TweenTransform>().Toggle();
		}
	}

	void OnPress(bool isPressed){
		if (isPressed) {
			switch_pos();
		}
	}

}

using UnityEngine;

public class ButtonNextMenuScript : MonoBehaviour {

	MasterMenuScript	master;
	// The mode panel's survival button: survival mode, so the next panel is the map panel.
	public bool survival;
	// Use this for initialization
	void Awake () {
		master = GameObject.Find ("MASTER_menu").GetComponent<MasterMenuScript>();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress (bool isPressed)
	{
		if(isPressed){
			if(survival){
				GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().survival = true;
			}
			// Advances the master menu to its next panel.
			master.aff_next_menu();
		}
	}
}

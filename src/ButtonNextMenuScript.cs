using UnityEngine;

public class ButtonNextMenuScript : MonoBehaviour {

	MasterMenuScript	master;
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
			// Advances the master menu to its next panel.
			master.aff_next_menu();
		}
	}
}

using UnityEngine;

public class ButtonConfirmLeaveScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress (bool isPressed){
		if(isPressed){
			// Saves PlayerPrefs before quitting so pending changes are written to disk.
			PlayerPrefs.Save();
			Application.Quit();
		}
	}
}

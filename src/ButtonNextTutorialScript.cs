using UnityEngine;

public class ButtonNextTutorialScript : MonoBehaviour {

	private TutorialScript	tutorial;
	void Awake(){
		tutorial = GameObject.Find ("__Tutorial").GetComponent<TutorialScript>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	protected void OnPress(bool isPressed){
		if(isPressed){
			// Moves the tutorial to its next panel.
			tutorial.call_next_panel();
		}
	}
}

using UnityEngine;

public class ButtonNextPanelEndScript : MonoBehaviour {

	public PanelEndScript parent;
	// Use this for initialization
	void Start () {
		parent = GameObject.Find ("Panel_end").GetComponent<PanelEndScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPress (bool isPressed)
	{
		if(isPressed){
			// The end panel ignores this until the results have finished.
			parent.menu();
		}
	}
}

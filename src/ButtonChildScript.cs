using UnityEngine;

public class ButtonChildScript : MonoBehaviour {
	// Use this for initialization
	public string 	on_press; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Forwards the press by calling the method named on_press on the parent object.
	/// </summary>
	void OnPress (bool isPressed){
		if(isPressed){
			transform.parent.gameObject.SendMessage(on_press);
		}
	}
}

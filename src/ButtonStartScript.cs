using UnityEngine;

public class ButtonStartScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the loading scene on press down only.
	/// </summary>
	private void OnPress(bool isPressed){
		if(isPressed){
			Application.LoadLevel("loadinscreen");
		}
	}
}

using UnityEngine;

public class ButonAddScript : MonoBehaviour {

	public AddFriendsScript parent;
	public UIInput input;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Acts on press down, passing the input text unchanged.
	/// </summary>
	void OnPress(bool isPressed){
		if (isPressed) {
			parent.add_id(input.text);
		}
	}
}

/*
 * Home button. A press sets on_game, restores full volume and normal time scale, and loads the
 * interface scene.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour {

	private GameSettingsScript settings;

	void  Awake () {
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}

	void  Start () {
	}

	void  Update () {
	
	}

	void  OnPress ( bool isPressed  ){
		if (isPressed == true) // if button is pressing
		{
			settings.on_game = true;
			AudioListener.volume = 1;
			Time.timeScale = 1;
			Application.LoadLevel("interface");
		}
	}

}

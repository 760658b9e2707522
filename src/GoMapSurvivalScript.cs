/*
 * Menu button for a survival map. It shows a lock sprite at Start if the map is closed, and a
 * press while the map is open asks master_menu to start it.
 */
using UnityEngine;

public class GoMapSurvivalScript : MonoBehaviour {

	private GameSettingsScript settings;
	private UISlicedSprite sprite;

	public MasterMenuScript master_menu;
	public int map;

	void  Awake () {
		sprite = transform.FindChild("Background").GetComponent<UISlicedSprite>();
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}

	void  Start () {
		if (!verif_open())
		{
			sprite.spriteName = "cadenat";
		}
	}

	void  Update () {
	
	}

	void  OnPress ( bool isPressed  ){
		if(isPressed && verif_open()) // if button is pressing
		{
			master_menu.go_survival(map);
		}
	}

	/// <summary>
	/// Map 1 is always open, and maps 2 to 6 need settings.wave of at least 15, 30, 45, 60 or 75 in
	/// turn; any other map number stays closed.
	/// </summary>
	bool verif_open () {

		if (map == 1)
		{
			return true;
		}
		if (map == 2 && settings.wave >= 15)
		{
			return true;
		}
		if (map == 3 && settings.wave >= 30)
		{
			return true;
		}
		if (map == 4 && settings.wave >= 45)
		{
			return true;
		}
		if (map == 5 && settings.wave >= 60)
		{
			return true;
		}
		if (map == 6 && settings.wave >= 75)
		{
			return true;
		}
		return false;
	}

}

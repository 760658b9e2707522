/*
 * Pauses and resumes the game when this object is pressed or Escape is pressed. Pausing sets
 * Time.timeScale to 0, moves my_interface off screen to x 2000, hides cd_ulti and may show a
 * banner ad. Resuming reverses each of these steps. Both directions end by calling refresh_quest
 * on panel_pause's PauseScript.
 */
using UnityEngine;

public class ButtonPauseScript : MonoBehaviour {

	public GameObject panel_pause;
	private float save_timeScale;
	private bool escape_push;
	public Transform my_interface;
	public GameObject cd_ulti;

	string[] selStringsy = new string[] {"top", "bottom"};
	string[] selStringsx = new string[] {"left", "middle", "right"};
	string[] selStringsvis = new string[] {"visible", "hidden"};
	string[] selStringsbannertype = new string[] {"BANNER", "IAB_MRECT", "IAB_BANNER", "IAB_LEADERBOARD", "SMART_BANNER"};
	private GameSettingsScript settings;

	// Use this for initialization
	void Awake(){
		// Time.timeScale carries over between scene loads, so this keeps the scene from starting
		// frozen.
		Time.timeScale=1;
		settings=GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyDown(KeyCode.Escape) ){
			restore();
		}
	}

	public void show_ads(){
		// The banner appears only when the screen is at least 800 pixels wide and game_aff_ads is
		// 1. Index 1 picks "middle" and "bottom", and index 0 picks "BANNER".
		if (Screen.currentResolution.width >= 800 && settings.game_aff_ads==1) {
			AdMobUnityPlugin.SetPosition (selStringsx [1], selStringsy [1]);
			AdMobUnityPlugin.SetBanner (selStringsbannertype [0]);
			AdMobUnityPlugin.ShowAds ();
		}
	}

	public void hide_ads(){
		AdMobUnityPlugin.HideAds ();
	}

	private void OnPress(bool isPressed){
		if(isPressed){
			restore();
		}
	}

	public void restore(){
		escape_push=!escape_push;
		// The pause state is read from Time.timeScale, where 0 means paused, so this branch
		// resumes.
		if(Time.timeScale==0){
			my_interface.position=new Vector3(0,0,0);
			cd_ulti.SetActive(true);
			Time.timeScale=1;
			hide_ads();
		}
		else{
			show_ads();
			my_interface.position=new Vector3(2000,0,0);
			cd_ulti.SetActive(false);
			Time.timeScale=0;
		}
		panel_pause.GetComponent<PauseScript>().refresh_quest();
	}
}

/*
 * Switches the main menu between the panels in tab_menu. aff_next_menu moves forward, go_back
 * moves back (also on Escape), and go_survival jumps to the panel named menu_wave. The survival
 * and tutorial flags on the shared settings object decide which panel comes next. Entering the
 * wave panel hides the decor and stops its rotation, and leaving it restores them.
 */
using UnityEngine;
using System.Collections;

public class MasterMenuScript : MonoBehaviour {

	public enum menu_type{
		play 				= 0,
		mode 				= 1,
		wave 				= 2,
		bonus				= 3
	}
	public GameObject[] 		tab_menu;
	public menu_type			curr_menu;
	private GameSettingsScript 	settings;
	public GameObject			decor;
	public AudioSource			clip;
	public RotateAroundScript	rotate_script;
	public GameObject			leave_panel;
	void Awake(){
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		// The end-of-round panel sets on_game before it loads the Interface scene, so the menu
		// then reopens at index 2 instead of index 0.
		if(settings.on_game){
			rotate_script.stop_rotation();
			tab_menu[2].SetActive(true);
		}
		else{
			tab_menu[0].SetActive(true);
		}
	}
	void OnEnable(){
		clip.Play ();
	}
	public void go_survival(int map){
		settings.map_survival = map;
		for(int i = 0; i < tab_menu.Length; i++){
			if(tab_menu[i].activeSelf){
				tab_menu[i].SetActive(false);
			}
			if(tab_menu[i].name == "menu_wave"){
				tab_menu[i].SetActive(true);
			}
		}
	}
	public void aff_next_menu(){
		// Acts only on the first active panel it finds. From the last panel it wraps to index 0.
		// Leaving index 1 without the tutorial flag loads the loadinscreen scene instead.
		for(int i = 0; i < tab_menu.Length; i++){
			if(tab_menu[i].activeSelf){
				tab_menu[i].SetActive(false);
				if(i + 1 < tab_menu.Length){
					if(i == 1 && !settings.player_tutorial){
						Application.LoadLevel ("loadinscreen");
					}
					else{
						if(tab_menu[i+1].name == "menu_wave"){
							// Started by name so that go_back can cancel it with StopCoroutine
							// before the 0.6 s delay hides the decor.
							StartCoroutine("hide_decor");
							rotate_script.stop_rotation();
						}
						else if(tab_menu[i+1].name == "menu_mode" && !decor.activeSelf){
							rotate_script.can_rotate = true;
							decor.SetActive(true);
						}
						// Survival skips one panel: leaving index 1 shows index 3.
						if(settings.survival){
							tab_menu[i+2].SetActive(true);
						}
						else{
							tab_menu[i+1].SetActive(true);
						}
					}
				}
				else{
					tab_menu[0].SetActive(true);
				}
				break;
			}
		}
	}
	IEnumerator hide_decor(){
		yield return new WaitForSeconds(0.6f);
		decor.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	}
	public void go_back(){
		// On panel 0 this opens the leave panel. From menu_map it goes back two panels, restores
		// the decor and clears survival.
		for(int i = 0; i < tab_menu.Length; i++){
			if(tab_menu[i].activeSelf){
				if(i != 0){
					tab_menu[i].SetActive(false);
					if(tab_menu[i-1].name == "menu_mode"){
						if(!settings.survival){
							StopCoroutine("hide_decor");
							rotate_script.can_rotate = true;
							decor.SetActive(true);
						}
					}
					if(tab_menu[i].name == "menu_wave" && settings.survival){
						tab_menu[i+1].SetActive(true);
					}
					else if(tab_menu[i].name == "menu_map"){
						StopCoroutine("hide_decor");
						rotate_script.can_rotate = true;
						tab_menu[i-2].SetActive(true);
						decor.SetActive(true);
						settings.survival = false;
					}
					else{
						tab_menu[i-1].SetActive(true);
					}
					break;
				}
				else{
					leave_panel.SetActive(true);
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			go_back();
		}
	}
}

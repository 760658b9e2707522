/*
 * Shows one character from all_perso at a time, starting from settings.player_perso, and steps
 * left or right through them. The shown index is found by scanning for the first active object. An
 * unowned character shows the sell_area objects and its price. buy spends rubies and records the
 * purchase in the shared GameSettingsScript.
 */
using UnityEngine;

public class PanelPlayerScript : MonoBehaviour {
	private GameSettingsScript settings;
	public GameObject[] all_perso;
	public GameObject give_me_time;
	public UILabel price;
	public GameObject[] sell_area;



	void Awake () {
		settings=GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}

	void Start () {
		all_perso[settings.player_perso].SetActive(true);
		define_price(settings.player_perso);
	}

	void Update () {
	
	}

	public void up_value(GameSettingsScript.values value){
		// When the purchase fails, give_me_time opens only for power or critical still below
		// player_level. Other stats fail silently.
		if(!settings.can_buy_values(value)){
			if(value==GameSettingsScript.values.lvl_power && settings.player_lvl_power<settings.player_level
			   || value==GameSettingsScript.values.lvl_critical && settings.player_lvl_critical<settings.player_level){
				give_me_time.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Hides the first active character and returns its index, or returns 0 if none is active.
	/// </summary>
	private int desactive_all(){
		for(int i=0;i<all_perso.Length;i++){
			if(all_perso[i].activeSelf){
				all_perso[i].SetActive(false);
				return i;
			}
		}
		return 0;
	}

	public void button_left(){
		int pos=desactive_all();
		if(pos-1>=0){
			int pos_1=pos-1;
			all_perso[pos_1].SetActive(true);
			define_price(pos_1);
			// Only an owned character becomes player_perso. An unowned one is just shown with its
			// price.
			if(settings.save_perso[pos_1]){
				settings.player_perso=pos_1;
			}
		}
		else{
			// At the left edge the same character is shown again, so the index stays at 0.
			all_perso[pos].SetActive(true);
		}
	}

	public void button_right(){
		int pos=desactive_all();
		if(pos+1<all_perso.Length){
			int pos_1=pos+1;
			if(settings.save_perso[pos_1]){
				settings.player_perso=pos_1;
			}
			all_perso[pos_1].SetActive(true);
			define_price(pos_1);
		}
		else{
			all_perso[pos].SetActive(true);
		}
	}

	private void define_price(int value){
		int price_perso=settings.price_perso[value];
		if(!settings.save_perso[value]){
			change_panel(true);
			price.text=string.Empty+price_perso;
		}
		else{
			change_panel(false);
		}
	}

	public void buy(){
		int pos=value_char_select();
		if(settings.player_ruby >= settings.price_perso[pos]){
			settings.player_ruby-=settings.price_perso[pos];
			settings.buy_character(pos);
			settings.player_perso=pos;
			define_price(pos);
		}
		else{
			give_me_time.SetActive(true);
		}
	}

	private int value_char_select(){
		for(int i=0;i<all_perso.Length;i++){
			if(all_perso[i].activeSelf){
				return i;
			}
		}
		return 0;
	}

	private void change_panel(bool value){
		for(int i=0;i<sell_area.Length;i++){
			sell_area[i].SetActive(value);
		}
	}
}

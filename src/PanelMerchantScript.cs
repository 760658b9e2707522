/*
 * Runs the merchant screen: the merchant's stock and the player's bag, selection, buying, selling
 * and equipping. Each item is a string of fields separated by '@'. parse_arobase splits it: field
 * 0 feeds the price, field 1 is the quality from 1 to 4, and fields 2 to 11 are stat name and
 * value pairs. Quality decides how many of those pairs are shown. Every show_ method stores the
 * slot in last_select, and buy, sell and equip then act on that slot. The item data lives in the
 * item generator, and this class only reads and displays it.
 */
using UnityEngine;

public class PanelMerchantScript : MonoBehaviour {

	private GameSettingsScript 		settings;
	private LanguageScript			language;
	private ItemGeneratorScript 	item_generator;
	public GameObject[] 			merchant_bag;
	public GameObject[]				player_bag;
	public UILabel[]				stats_item;
	public GameObject 				select_go;
	public UISprite[]				item_selected;
	public GameObject[]				action_button;
	public UILabel					price;
	public int						last_select;
	public Transform				equip_icon;
	public GameObject				give_me_time;
	void Awake(){
		language 			= GameObject.Find("__Language").GetComponent<LanguageScript>();
		settings 			= GameObject.Find ("__GameSettings").GetComponent<GameSettingsScript>();
		item_generator		= GameObject.Find ("__Item_generator").GetComponent<ItemGeneratorScript>();
	}
	// Use this for initialization
	void Start () {
		refresh_merchant();
		refresh_player_bag();
		// Start marks the equipped slot; a negative index from get_item_equip shows no equip icon.
		last_select = item_generator.get_item_equip ();
		equip();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void equip(){
		// A negative last_select means nothing is equipped, and the icon is left as it is.
		if(last_select >= 0){
			equip_icon.position = player_bag[last_select].transform.position;
			equip_icon.gameObject.SetActive(true);
			item_generator.equip(last_select);
		}
	}
	public void want_to_buy(){
		// The price comes from the label written by show_from_merchant, so a merchant item must be
		// shown first.
		int gold = int.Parse(price.text);
		
		if(settings.player_gold >= gold){
			// Gold is taken only if add_item accepts the item. A refused item costs nothing and
			// shows no message.
			if(item_generator.add_item(item_generator.merchant_items[last_select])){
				settings.player_gold -= gold;
				refresh_player_bag();
				select_go.SetActive(false);
			}
		}
		else{
			give_me_time.SetActive(true);	
		}
	}
	public void want_to_sell(){
		int gold = int.Parse(price.text);

		item_generator.sell_item(last_select);
		settings.player_gold += gold;
		refresh_player_bag();
		action_button[0].SetActive(false);
		action_button[1].SetActive(false);
		action_button[2].SetActive(false);
		select_go.SetActive(false);
		// After the sale, if the sold slot is the equipped one, it is unequipped with -1 and the
		// equip icon is hidden.
		if(last_select == item_generator.get_item_equip ()){
			equip_icon.gameObject.SetActive(false);
			item_generator.equip (-1);
		}


	}
	public void show_from_merchant(int item_number){
		Transform tmp_transform = merchant_bag[item_number].transform;
		select_go.SetActive(true);
		item_selected[0].spriteName = tmp_transform.FindChild("Background_2").GetComponent<UISlicedSprite>().spriteName;
		item_selected[1].spriteName = tmp_transform.FindChild("Button").FindChild("Background").GetComponent<UISlicedSprite>().spriteName;
		// Quality 1 shows two stat pairs and each step up adds one more, up to five at quality 4.
		int quality = int.Parse(parse_arobase(item_generator.merchant_items[item_number])[1]);
		string[] tmp_string = parse_arobase(item_generator.merchant_items[item_number]);
		stats_item[0].text = "+"+tmp_string[3]+" "+traduct_word(tmp_string[2]);
		stats_item[1].text = "+"+tmp_string[5]+" "+traduct_word(tmp_string[4]);
		stats_item[2].text = string.Empty;
		stats_item[3].text = string.Empty;
		stats_item[4].text = string.Empty;
		if(quality >= 2){
			stats_item[2].text = "+"+tmp_string[7]+" "+traduct_word(tmp_string[6]);
		}
		if(quality >= 3){
			stats_item[3].text = "+"+tmp_string[9]+" "+traduct_word(tmp_string[8]);
		}
		if(quality >= 4){
			stats_item[4].text = "+"+tmp_string[11]+" "+traduct_word(tmp_string[10]);
		}

		// Buy price: field 0 of 3 at quality 2 gives (int)(42*3*2*1.9f) = 478.
		price.text = string.Empty + (int)(42 * int.Parse(parse_arobase(item_generator.merchant_items[item_number])[0]) * quality * 1.9f);
		action_button[0].SetActive(true);
		action_button[1].SetActive(false);
		action_button[2].SetActive(false);
		color_text(quality);
		last_select = item_number;
	}
	/// <summary>
	/// Maps a stat name to its translated word. An unknown name gives an empty string.
	/// </summary>
	public string traduct_word(string type){
		if(type == RubysScript.stats.fire.ToString()){
			return language.get_divers(63);
		}
		else if(type == RubysScript.stats.ice.ToString()){
			return language.get_divers(64);
		}
		else if(type == RubysScript.stats.electricity.ToString()){
			return language.get_divers(65);
		}
		else if(type == RubysScript.stats.earth.ToString()){
			return language.get_divers(66);
		}
		else if(type == RubysScript.stats.light.ToString()){
			return language.get_divers(67);
		}
		else if(type == RubysScript.stats.shadow.ToString()){
			return language.get_divers(68);
		}
		else if(type == RubysScript.stats.critic.ToString()){
			return language.get_divers(69);
		}
		else if(type == RubysScript.stats.mana.ToString()){
			return language.get_divers(70);
		}
		else if(type == RubysScript.stats.power.ToString()){
			return language.get_divers(71);
		}
		return string.Empty;
	}
	public void show_from_player(int item_number){
		Transform tmp_transform = player_bag[item_number].transform;
		select_go.SetActive(true);
		item_selected[0].spriteName = tmp_transform.FindChild("Background_2").GetComponent<UISlicedSprite>().spriteName;
		item_selected[1].spriteName = tmp_transform.FindChild("Button").FindChild("Background").GetComponent<UISlicedSprite>().spriteName;
		int quality = int.Parse(parse_arobase(item_generator.player_items_acces()[item_number])[1]);
		string[] tmp_string = parse_arobase(item_generator.player_items_acces()[item_number]);
		stats_item[0].text = "+"+tmp_string[3]+" "+traduct_word(tmp_string[2]);
		stats_item[1].text = "+"+tmp_string[5]+" "+traduct_word(tmp_string[4]);
		stats_item[2].text = string.Empty;
		stats_item[3].text = string.Empty;
		stats_item[4].text = string.Empty;
		if(quality >= 2){
			stats_item[2].text = "+"+tmp_string[7]+" "+traduct_word(tmp_string[6]);
		}
		if(quality >= 3){
			stats_item[3].text = "+"+tmp_string[9]+" "+traduct_word(tmp_string[8]);
		}
		if(quality >= 4){
			stats_item[4].text = "+"+tmp_string[11]+" "+traduct_word(tmp_string[10]);
		}

		// The cast applies before the division by 7. Field 0 of 3 at quality 2 gives (int)(609.84)
		// = 609, then 609/7 = 87 in integer division.
		price.text = string.Empty + (int)(42 * int.Parse(parse_arobase(item_generator.player_items_acces()[item_number])[0]) * quality * 2.42f)/7;
		action_button[0].SetActive(false);
		action_button[1].SetActive(true);
		// Player items show the sell button and the equip button instead of the buy button.
		action_button[2].SetActive(true);
		color_text(quality);
		last_select = item_number;
	}
	private void color_text(int quality){
		// A quality outside 1 to 4 keeps green.
		Color color_tmp = Color.green;
		if(quality == 1){
			color_tmp = Color.green;
		}
		else if(quality == 2){
			color_tmp = Color.blue;
		}
		else if(quality == 3){
			color_tmp = Color.magenta;
		}
		else if(quality == 4){
			color_tmp = new Color(1,0.5f,0,1);
		}
		for(int i = 0; i < stats_item.Length; i++){
			stats_item[i].color = color_tmp;
		}
	}
	public void refresh_player_bag(){
		for(int i = 0; i < player_bag.Length; i++){
			// An empty string marks a free slot, and its icon is hidden.
			if(item_generator.player_items_acces()[i] != string.Empty){
				player_bag[i].SetActive(true);
				define_background_color(player_bag[i], item_generator.player_items_acces()[i]);
				define_item(player_bag[i], item_generator.player_items_acces()[i]);
			}
			else{
				player_bag[i].SetActive(false);
			}
		}
	}
	public void refresh_merchant(){
		for(int i = 0; i < merchant_bag.Length; i++){
			// Assumes each merchant slot has an item string, since it does no empty check.
			define_background_color(merchant_bag[i], item_generator.merchant_items[i]);
			define_item(merchant_bag[i], item_generator.merchant_items[i]);
		}
	}
	private void define_item(GameObject image, string item){
		UISlicedSprite image_to_change = image.transform.FindChild("Button").FindChild("Background").GetComponent<UISlicedSprite>();
		string stat_1 = parse_arobase(item)[2];
		string stat_2 = parse_arobase(item)[4];
		string sprite_name = string.Empty;
		// The icon is named after the element found first, in the order fire, ice, electricity,
		// earth, light, with that element first in the name. For example, ice and fire gives
		// rubys_fire_ice. If neither stat is one of these, the sprite name is left empty.
		if(stat_1 == "fire"){
			sprite_name = "rubys_"+stat_1+"_"+stat_2;
		}
		else if(stat_2 == "fire"){
			sprite_name = "rubys_"+stat_2+"_"+stat_1;
		}
		else if(stat_1 == "ice"){
			sprite_name = "rubys_"+stat_1+"_"+stat_2;
		}
		else if(stat_2 == "ice"){
			sprite_name = "rubys_"+stat_2+"_"+stat_1;
		}
		else if(stat_1 == "electricity"){
			sprite_name = "rubys_"+stat_1+"_"+stat_2;
		}
		else if(stat_2 == "electricity"){
			sprite_name = "rubys_"+stat_2+"_"+stat_1;
		}
		else if(stat_1 == "earth"){
			sprite_name = "rubys_"+stat_1+"_"+stat_2;
		}
		else if(stat_2 == "earth"){
			sprite_name = "rubys_"+stat_2+"_"+stat_1;
		}
		else if(stat_1 == "light"){
			sprite_name = "rubys_"+stat_1+"_"+stat_2;
		}
		else if(stat_2 == "light"){
			sprite_name = "rubys_"+stat_2+"_"+stat_1;
		}
		image_to_change.spriteName = sprite_name;
	}
	private void define_background_color(GameObject image, string item){
		UISlicedSprite image_to_change = image.transform.FindChild("Background_2").GetComponent<UISlicedSprite>();
		// A quality outside 1 to 4 leaves the background sprite unchanged.
		if(parse_arobase(item)[1] == "1"){
			image_to_change.spriteName = "background_green";
		}
		else if(parse_arobase(item)[1] == "2"){
			image_to_change.spriteName = "background_blue";
		}
		else if(parse_arobase(item)[1] == "3"){
			image_to_change.spriteName = "background_purple";
		}
		else if(parse_arobase(item)[1] == "4"){
			image_to_change.spriteName = "background_orange";
		}
	}
	public string[] parse_arobase(string web_text){
		// Counts the '@' characters to size the array, then adds characters to the current field
		// and moves to the next field at each '@'. For example, "3@2@fire@5" gives four fields. An
		// empty field stays null instead of becoming an empty string.
		int count = 0;
		for(int i = 0; i < web_text.Length; i++){
			if(web_text[i] == '@'){
				count ++;
			}
		}
		
		string[] read_txt = new string[count+1];
		int j = 0;
		for(int i = 0; i < web_text.Length; i++){
			if(web_text[i] != '@'){
				read_txt[j] += web_text[i];
			}
			else{
				j ++;
			}
		}
		return read_txt;
	}
}

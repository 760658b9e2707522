/*
 * Shows the end-of-round screen and pays out the round's rewards. start_aff runs once: it moves
 * the game view off screen, picks the victory or defeat display, records stats and starts
 * count_time. count_time computes xp and gold, adds the gold, then calls experience_bar.
 * experience_bar adds the xp to the player and starts the bar animation, which Update drives
 * through experience_grow. Once ready is set, menu returns to the Interface scene.
 */
using UnityEngine;
using System.Collections;

public class PanelEndScript : MonoBehaviour {

	private GameSettingsScript 	settings;
	private LanguageScript 		language;
	private ItemGeneratorScript	item_bonus;

	
   	private UISlider			progress_exp;
	public GameObject[]			exp_hide;
	private bool				bool_exp;
	private float				float_exp_final;
	private float				float_exp_final_level_up;
	private float				float_exp_temp;
	
	public int					xp_level;
	public int					rubys;
	public int					quests_exp;
	public int 					xp;
	public int					gold;
	public int					curr_exp;
	public int 					level_survival;
	public UILabel				label_monsters;
	public UILabel				labe_rubys;
	public UILabel				label_quests;
	public UILabel				label_xp;
	public UILabel				label_gold;
	public UILabel				label_curr_exp;

	public GameObject			level_up_particles;

	public CalculBonusScript 	calcul_bonus;
	private QuestsScript 		quests;
	private bool				is_level_up;
	private int					temp_curr_exp;
	public UILabel[]			label_quest;
	public UISprite[]			quest_valid;
	public TweenPosition[]		refresh_new_quest;
	public TweenPosition[]		slide_panel;
	public Transform 			Panel_game;
	public Transform			my_interface;
	public GameObject[]			perso;
	public StatsScript 			stats;
	public LifeManaScript		life_char;
	
	public bool					victory;
	public UISprite 			sprite_victory;
	public UISprite 			sprite_defeat;
	private bool				one_shoot_finish;
	
	public UILabel				score_survival;
	public ScoreScript			scoreScript;
	public GameObject			area_score;
	public AreaRankScript		area_rank;
	public AudioClip[]			tab_audio;
	
	private bool				ready;
	public GameObject			button_next;
	public AreaRubysScript		loot_rubys;

	// Use this for initialization
	void Start () {
		settings					= GameObject.Find ("__GameSettings").GetComponent<GameSettingsScript>();
		language 					= GameObject.Find("__Language").GetComponent<LanguageScript>();
		item_bonus					= GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();
		my_interface				= GameObject.Find ("Interface").transform;
		progress_exp				= GameObject.Find("Progress Bar Exp").GetComponent<UISlider>();
		
        quests						= GameObject.Find("__Quests").GetComponent<QuestsScript>();
        stats						= GameObject.Find("__Stats").GetComponent<StatsScript>();
        life_char					= GameObject.Find("life_mana").GetComponent<LifeManaScript>();

		// Starts the bar at the player's current fraction of the required exp, for example 50 of
		// 200 gives 0.25.
		progress_exp.sliderValue	= settings.player_curr_exp / (settings.get_value_player(GameSettingsScript.values.exp_req) * 1.0f);
		aff_level();
	}
	// Update is called once per frame
	void Update () {
		// experience_grow clears bool_exp at once and sets it again only after its 0.01 s wait, so
		// at most one step runs at a time. Each later frame starts the next step.
		if(bool_exp){
			StartCoroutine(experience_grow());
		}
	}
	public void start_aff(){
		// The one_shoot_finish guard makes repeated calls do nothing.
		if(!one_shoot_finish){
			one_shoot_finish = true;
			// Moves the game panel and the interface to (2000,2000) so they leave the view without
			// being disabled.
			Panel_game.position = new Vector3(2000,2000,0);
			my_interface.position = new Vector3(2000,2000,0);

			perso[settings.player_perso].SetActive(true);
			GetComponent<TweenPosition>().enabled = true;

			label_quest[0].text = quests.string_quest_1;
			label_quest[1].text = quests.string_quest_2;
			label_quest[2].text = quests.string_quest_3;

			item_bonus.create_new_item();
			// In survival, the round counts as won when the player's level is at most
			// level_survival. Outside survival, victory keeps whatever value it was given.
			if(settings.survival && settings.player_level <= level_survival){
				victory = true;
			}
			else if(settings.survival){
				victory = false;
			}
			
			if(victory){
				sprite_victory.enabled = true;
				AudioSource.PlayClipAtPoint(tab_audio[1],Camera.main.transform.position);
				loot_rubys.show_item();
			}
			else{
				AudioSource.PlayClipAtPoint(tab_audio[0],Camera.main.transform.position);
				sprite_defeat.enabled = true;
				loot_rubys.hide_item();
			}
			if(settings.survival){
				int score = scoreScript.get_score();
				score_survival.text = string.Empty + score;
				area_rank.add_score(score);
			}
			else{
				area_score.SetActive(false);
				area_rank.gameObject.SetActive(false);
			}
			if(settings.survival){
				stats.stats_set_value(StatsScript.Value.nbr_survival);
			}
			// Here rubys still holds the count collected in the round; count_time later rescales
			// it into exp.
			if(rubys >= 10){
				stats.stats_set_value(StatsScript.Value.full_mana_stones);
			}
			if(rubys == 1){
				stats.stats_set_value(StatsScript.Value.only_one_mana_stone);
			}
			if(life_char.get_life() == 1){
				stats.stats_set_value(StatsScript.Value.full_life);
			}
			if(life_char.get_life() == 1 && rubys >= 10){
				stats.stats_set_value(StatsScript.Value.perfect_wave);
			}
			
			if(quests.quest_1_finish){
				quest_valid[0].enabled = true;
			}
			if(quests.quest_2_finish){
				quest_valid[1].enabled = true;
			}
			if(quests.value_quest_3_finish){
				quest_valid[2].enabled = true;
			}
			GameObject.Find("__music").GetComponent<AudioSource>().Play();
			StartCoroutine(count_time());
		}
	}
	IEnumerator count_time(){
		// At level 30 or above the exp elements are hidden, and experience_bar then skips the bar
		// animation.
		if(settings.player_level >= 30){
			exp_hide[0].SetActive(false);
			exp_hide[1].SetActive(false);
			exp_hide[2].SetActive(false);
		}
		yield return new WaitForSeconds(0.7f);
		slide_panel[0].Toggle();
		slide_panel[1].Toggle();
		yield return new WaitForSeconds(0.5f);

		if(quests.quest_1_finish){
			quest_valid[0].enabled = true;
			refresh_new_quest[0].Toggle();
			if(quests.quest_1 < quests.max_quest){
				refresh_new_quest[1].Toggle();
			}
		}
		if(quests.quest_2_finish){
			quest_valid[1].enabled = true;
			refresh_new_quest[2].Toggle();
			if(quests.quest_2 < quests.max_quest){
				refresh_new_quest[3].Toggle();
			}
		}
		if(quests.value_quest_3_finish){
			quest_valid[2].enabled = true;
			refresh_new_quest[4].Toggle();
			if(quests.quest_3 < quests.max_quest){
				refresh_new_quest[5].Toggle();
			}
		}
		int save_quest = quests.nbr_quest_valid();
		quests_exp = save_quest;
		
		// Example with xp_level 60, rubys 10 and 2 finished quests: rubys becomes (int)(10*60/20f)
		// = 30; quests_exp becomes 2*(60/3) = 40, using integer division; xp = 60+30+40 = 130.
		xp_level = calcul_bonus.exp_bonus_level( settings.get_value_player(GameSettingsScript.values.lvl));
		
		rubys = (int)(rubys * xp_level / 20f);

		quests_exp *= xp_level / 3;

		xp = xp_level + rubys + quests_exp;
		
		// Example at level 5 with 2 quests: 96+42*4 = 264 gold, plus (int)(264/3)*2 = 176, gives
		// 440 before the arcane percentage bonus. A defeat outside survival then divides both
		// values by 3: 440 gives 146 gold and 130 gives 43 xp.
		gold = 96 + 42 * (settings.get_value_player(GameSettingsScript.values.lvl) - 1);
		gold += (int)(gold / 3.0f) * save_quest;
		gold = (int)(gold * (1 + settings.get_value_arcane(GameSettingsScript.arcane.bonus_gold_level) / 100f));
		xp = (int)(xp * (1 + settings.get_value_arcane(GameSettingsScript.arcane.bonus_exp_level) / 100f));

		if(!victory){
			if(settings.survival){
				// Example: level 25 with level_survival 10 gives a divisor of 2. The divisor is
				// never below 1, and a round lost at difficulty 0 counts as difficulty 1.
				int divisor = settings.player_level/System.Math.Max(level_survival, 1);
				if(divisor <= 0){
					divisor = 1;
				}
				xp /= divisor;
				gold /= divisor;
			}
			else{
				xp /= 3;
				gold /= 3;
			}
		}
		// Only the gold is credited here; the xp is added in experience_bar.
		settings.player_gold += gold;
		label_monsters.text = string.Empty + xp_level;
		labe_rubys.text 	= string.Empty + rubys;
		label_quests.text 	= string.Empty + quests_exp;
		label_xp.text 		= string.Empty + xp;
		label_gold.text 	= string.Empty + gold;
		
		label_quest[3].text = quests.string_quest_1;
		label_quest[4].text = quests.string_quest_2;
		label_quest[5].text = quests.string_quest_3;
		yield return new WaitForSeconds(0.5f);
		experience_bar();
	}
	private void experience_bar(){
		temp_curr_exp 		= settings.player_curr_exp;
		float_exp_final 	= temp_curr_exp / (settings.get_value_player(GameSettingsScript.values.exp_req) * 1.0f);
		progress_exp.sliderValue = float_exp_final;
		// float_exp_final is the share of the bar the new xp fills. With 50 of 200 and 130 xp it
		// is 0.9 - 0.25 = 0.65.
		float_exp_final 	= (temp_curr_exp + xp) / (settings.get_value_player(GameSettingsScript.values.exp_req) * 1.0f)
							- temp_curr_exp / (settings.get_value_player(GameSettingsScript.values.exp_req) * 1.0f);
		
		float_exp_temp 		= 0;
		// Checked before the add, against the requirement as it stands now.
		if(settings.player_curr_exp + xp >= settings.get_value_player(GameSettingsScript.values.exp_req)){
			is_level_up		= true;
		}
		settings.player_curr_exp += xp;
		
		if(is_level_up){
			// The level-up target is read after the add, as the player's exp over the requirement
			// from settings.
			float_exp_final_level_up = settings.player_curr_exp / (settings.get_value_player(GameSettingsScript.values.exp_req) * 1.0f);
		}
		// With the exp elements hidden at level 30 or above, no animation runs and the next button
		// appears at once.
		if(!exp_hide[0].activeSelf ){
			button_next.SetActive(true);
			ready = true;
		}
		else{
			bool_exp			= true;
		}
	}
	IEnumerator experience_grow(){
		bool_exp				= false;
		// When the slider reaches 1, the bar restarts from 0 and aims at the level-up fraction
		// instead.
		if(progress_exp.sliderValue >= 1){
			Instantiate(level_up_particles);
			temp_curr_exp 		= 0;
			aff_level();
			progress_exp.sliderValue	= 0;
			float_exp_final 	= float_exp_final_level_up;
			float_exp_temp		= 0;
		}
		yield return new WaitForSeconds(0.01f);
		// When done, the label shows the real stored exp and not the animated counter.
		if(float_exp_temp >= float_exp_final){
			label_curr_exp.text 	= settings.player_curr_exp + " / " + settings.get_value_player(GameSettingsScript.values.exp_req);
			ready = true;
			button_next.SetActive(true);
		}
		else{
			label_curr_exp.text 	= temp_curr_exp + " / " + settings.get_value_player(GameSettingsScript.values.exp_req);
			// Each step moves the slider by 1% and the shown counter by exp_req/100, using integer
			// division, so the shown number is approximate.
			temp_curr_exp			+= settings.get_value_player(GameSettingsScript.values.exp_req) / 100;
			bool_exp				= true;
			float_exp_temp			+= 0.01f;
			progress_exp.sliderValue += 0.01f;
		}
	}
	private void aff_level(){
		GameObject.Find("Label_lvl").GetComponent<UILabel>().text = language.get_divers(6)+ " " + settings.player_level;
	}
	public void menu(){
		// Ignored until the exp display has finished and ready is set.
		if(ready){
			settings.on_game = true;
			Application.LoadLevel ("Interface");
		}
	}
}

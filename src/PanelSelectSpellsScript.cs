/*
 * Lets the player pick two different spell schools, indexed 0 to 5 as fire, ice, energy, rock,
 * light and shadow, with each school gated by player level. active counts picks from 0 to 2, and
 * once both are set the pair's ultimate description appears in ulti_label. activate commits the
 * pair to the game settings, has Panel_spells take both spells and build its tree from the first,
 * then toggles both panels' tweens. Start loads the current pair from settings, marks the
 * selection as complete and builds the tree once without toggling.
 */
using UnityEngine;

public class PanelSelectSpellsScript : MonoBehaviour {

	/// <summary>
	/// Holds one button per school, indexed like p; each has an "active" child sprite used as its
	/// highlight.
	/// </summary>
	public GameObject[] tab;
	public int active;
	private GameSettingsScript settings;
	private LanguageScript language;
	private SpellsDescriptionScript spells_description;
	public UISprite ulti_sprite;
	public UILabel ulti_label;
	/// <summary>
	/// This is the working pair edited by select; settings only receive it in activate or Start.
	/// </summary>
	public GameSettingsScript.spells spells_1;
	public GameSettingsScript.spells spells_2;
	
	void Awake(){
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		spells_description = GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>();
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
	}
	
	// Use this for initialization
	void Start () {
		spells_1 = settings.player_spell_1;
		spells_2 = settings.player_spell_2;
		// Starting at 2 makes the saved pair count as a full selection, so activate works at once
		// and the next select starts a fresh pick.
		active = 2;
		make_tree_at_start();
		UISlicedSprite[] backgrounds = new UISlicedSprite[4];
		UILabel[] label = new UILabel[4];
		// The four buttons fetched here are the schools with level requirements above 1, energy to
		// shadow; fire and ice get no lock display.
		backgrounds[0] = transform.Find("Button_energy").transform.Find("Background").GetComponent<UISlicedSprite>();
		backgrounds[1] = transform.Find("Button_rock").transform.Find("Background").GetComponent<UISlicedSprite>();
		backgrounds[2] = transform.Find("Button_light").transform.Find("Background").GetComponent<UISlicedSprite>();
		backgrounds[3] = transform.Find("Button_shadow").transform.Find("Background").GetComponent<UISlicedSprite>();
		label[0] = transform.Find("Button_energy").transform.Find("level_req").GetComponent<UILabel>();
		label[1] = transform.Find("Button_rock").transform.Find("level_req").GetComponent<UILabel>();
		label[2] = transform.Find("Button_light").transform.Find("level_req").GetComponent<UILabel>();
		label[3] = transform.Find("Button_shadow").transform.Find("level_req").GetComponent<UILabel>();
		// Entry i of backgrounds is school i+2, since verif_level numbers schools 0 to 5 and the first two
		// unlock at any level above 0. Locked buttons turn black and show their level requirement.
		for(int i = 0; i < backgrounds.Length;i++){
			if(verif_level(i+2) == false){
				backgrounds[i].color = Color.black;
				label[i].enabled = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the first description entry of school p; any p outside 0 to 5 leaves the label empty.
	/// </summary>
	public void aff_description(int p){
		string text = string.Empty;
		if(p == 0){
			text = spells_description.fire[0];
		}
		else if(p == 1){
			text = spells_description.ice[0];
		}
		else if(p == 2){
			text = spells_description.energy[0];
		}
		else if(p == 3){
			text = spells_description.rock[0];
		}
		else if(p == 4){
			text = spells_description.light[0];
		}
		else if(p == 5){
			text = spells_description.shadow[0];
		}
		GameObject.Find("description_select_spells").GetComponent<UILabel>().text = text;
	}
	
	/// <summary>
	/// Does the same commit as activate, without the active check or the panel toggle.
	/// </summary>
	void make_tree_at_start(){
			settings.player_spell_1 = spells_1;
			settings.player_spell_2= spells_2;
			// Panel_spells receives both schools but builds its tree from spells_1 only.
			GameObject.Find("Panel_spells").GetComponent<PanelSpellsScript>().define_spells(spells_1,spells_2);
			GameObject.Find("Panel_spells").GetComponent<PanelSpellsScript>().generate_tree(spells_1);
			settings.reset_spells = 0;

	}
	
	/// <summary>
	/// Does nothing until two distinct schools are picked.
	/// </summary>
	public void activate(){
		if(active == 2){
			settings.player_spell_1 = spells_1;
			settings.player_spell_2 = spells_2;
			GameObject.Find("Panel_spells").GetComponent<PanelSpellsScript>().define_spells(spells_1,spells_2);
			GameObject.Find("Panel_spells").GetComponent<PanelSpellsScript>().generate_tree(spells_1);
			settings.reset_spells = 0;
			GameObject.Find("Panel_select_spells").GetComponent<TweenTransform>().Toggle();
			GameObject.Find("Panel_spells").GetComponent<TweenTransform>().Toggle();
		}
	}
	
	/// <summary>
	/// Schools 0 and 1 need level 1 or more; schools 2, 3, 4 and 5 need levels 3, 5, 7 and 10. Any
	/// other p returns false, and a level 6 player can pick schools 0 to 3.
	/// </summary>
	private bool verif_level(int p){
		int player_level = settings.player_level;
		if(p == 0 && player_level > 0){
			return true;
		}else if(p == 1 && player_level > 0){
			return true;
		}else if(p == 2 && player_level >= 3){
			return true;
		}else if(p == 3 && player_level >= 5){
			return true;
		}else if(p == 4 && player_level >= 7){
			return true;
		}else if(p == 5 && player_level >= 10){
			return true;
		}
		return false;
		
	}
	
	
	/// <summary>
	/// Only the highlights and the pick count are reset; spells_1, spells_2 and the ulti label keep
	/// their values.
	/// </summary>
	public void unselect_all(){
		foreach(GameObject obj in tab){
			obj.transform.FindChild("active").GetComponent<UISlicedSprite>().enabled = false;
		}
		active = 0;
	}

	/// <summary>
	/// A school above the player's level is ignored with no change.
	/// </summary>
	public void select(int p){
		if(verif_level(p)){
			// A pick after a full pair starts over: all highlights go off, the ulti label gets a
			// generic localized text and the count returns to 0.
			if(active >= 2){
				foreach(GameObject obj in tab){
					obj.transform.FindChild("active").GetComponent<UISlicedSprite>().enabled = false;
				}
					ulti_label.text = language.get_divers(48);
				active = 0;
			}
			if(active < 2){
				if(active == 0){
					if(p == 0){
						spells_1 = GameSettingsScript.spells.fire;
					}else if(p == 1){
						spells_1 = GameSettingsScript.spells.ice;
					}else if(p == 2){
						spells_1 = GameSettingsScript.spells.energy;
					}else if(p == 3){
						spells_1 = GameSettingsScript.spells.rock;
					}else if(p == 4){
						spells_1 = GameSettingsScript.spells.light;
					}else if(p == 5){
						spells_1 = GameSettingsScript.spells.shadow;
					}

					
				}else{
					if(p == 0){
						spells_2 = GameSettingsScript.spells.fire;
					}else if(p == 1){
						spells_2 = GameSettingsScript.spells.ice;
					}else if(p == 2){
						spells_2 = GameSettingsScript.spells.energy;
					}else if(p == 3){
						spells_2 = GameSettingsScript.spells.rock;
					}else if(p == 4){
						spells_2 = GameSettingsScript.spells.light;
					}else if(p == 5){
						spells_2 = GameSettingsScript.spells.shadow;
					}

				}
				// The count only rises for the first pick or for a second pick that differs. A
				// repeated school leaves active at 1 with spells_2 holding the copy until the next
				// pick overwrites it; picking fire, fire, then ice ends with fire and ice and
				// shows ulti[0].
				if(active == 0 || spells_1 != spells_2){
					active++;
					tab[p].transform.FindChild("active").GetComponent<UISlicedSprite>().enabled = true;
				}
			}
			if(active >= 2){
				// Each of the 15 unordered pairs of distinct schools maps to one ulti entry, 0 to
				// 14, in either pick order; fire with rock shows ulti[2].
				if((spells_1 == GameSettingsScript.spells.fire && spells_2 == GameSettingsScript.spells.ice) || (spells_1 == GameSettingsScript.spells.ice && spells_2 == GameSettingsScript.spells.fire)){
					ulti_label.text = spells_description.ulti[0];
				}else if((spells_1 == GameSettingsScript.spells.fire && spells_2 == GameSettingsScript.spells.rock) || (spells_1 == GameSettingsScript.spells.rock && spells_2 == GameSettingsScript.spells.fire)){
					ulti_label.text = spells_description.ulti[2];
				}else if((spells_1 == GameSettingsScript.spells.fire && spells_2 == GameSettingsScript.spells.energy) || (spells_1 == GameSettingsScript.spells.energy && spells_2 == GameSettingsScript.spells.fire)){
					ulti_label.text = spells_description.ulti[1];
				}else if((spells_1 == GameSettingsScript.spells.fire && spells_2 == GameSettingsScript.spells.shadow) || (spells_1 == GameSettingsScript.spells.shadow && spells_2 == GameSettingsScript.spells.fire)){
					ulti_label.text = spells_description.ulti[4];
				}else if((spells_1 == GameSettingsScript.spells.fire && spells_2 == GameSettingsScript.spells.light) || (spells_1 == GameSettingsScript.spells.light && spells_2 == GameSettingsScript.spells.fire)){
					ulti_label.text = spells_description.ulti[3];
				}else if((spells_1 == GameSettingsScript.spells.rock && spells_2 == GameSettingsScript.spells.ice) || (spells_1 == GameSettingsScript.spells.ice && spells_2 == GameSettingsScript.spells.rock)){
					ulti_label.text = spells_description.ulti[6];
				}else if((spells_1 == GameSettingsScript.spells.energy && spells_2 == GameSettingsScript.spells.ice) || (spells_1 == GameSettingsScript.spells.ice && spells_2 == GameSettingsScript.spells.energy)){
					ulti_label.text = spells_description.ulti[5];
				}else if((spells_1 == GameSettingsScript.spells.shadow && spells_2 == GameSettingsScript.spells.ice) || (spells_1 == GameSettingsScript.spells.ice && spells_2 == GameSettingsScript.spells.shadow)){
					ulti_label.text = spells_description.ulti[8];
				}else if((spells_1 == GameSettingsScript.spells.light && spells_2 == GameSettingsScript.spells.ice) || (spells_1 == GameSettingsScript.spells.ice && spells_2 == GameSettingsScript.spells.light)){
					ulti_label.text = spells_description.ulti[7];
				}else if((spells_1 == GameSettingsScript.spells.energy && spells_2 == GameSettingsScript.spells.rock) || (spells_1 == GameSettingsScript.spells.rock && spells_2 == GameSettingsScript.spells.energy)){
					ulti_label.text = spells_description.ulti[9];
				}else if((spells_1 == GameSettingsScript.spells.shadow && spells_2 == GameSettingsScript.spells.rock) || (spells_1 == GameSettingsScript.spells.rock && spells_2 == GameSettingsScript.spells.shadow)){
					ulti_label.text = spells_description.ulti[13];
				}else if((spells_1 == GameSettingsScript.spells.light && spells_2 == GameSettingsScript.spells.rock) || (spells_1 == GameSettingsScript.spells.rock && spells_2 == GameSettingsScript.spells.light)){
					ulti_label.text = spells_description.ulti[12];
				}else if((spells_1 == GameSettingsScript.spells.shadow && spells_2 == GameSettingsScript.spells.energy) || (spells_1 == GameSettingsScript.spells.energy && spells_2 == GameSettingsScript.spells.shadow)){
					ulti_label.text = spells_description.ulti[11];
				}else if((spells_1 == GameSettingsScript.spells.light && spells_2 == GameSettingsScript.spells.energy) || (spells_1 == GameSettingsScript.spells.energy && spells_2 == GameSettingsScript.spells.light)){
					ulti_label.text = spells_description.ulti[10];
				}else if((spells_1 == GameSettingsScript.spells.light && spells_2 == GameSettingsScript.spells.shadow) || (spells_1 == GameSettingsScript.spells.shadow && spells_2 == GameSettingsScript.spells.light)){
					ulti_label.text = spells_description.ulti[14];
				}
			}
			
		}
	}
}

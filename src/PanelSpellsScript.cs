/*
 * Shows a ten-node spell tree for the element picked by generate_tree, along with the two equipped
 * spells. generate_tree stores that element in last_spell, which aff_description and verif_level
 * both read, so it must run before a node is pressed. Node sprites are named from an element
 * prefix plus 1 to 10. A node is dimmed and labelled with its level when player_level is below the
 * level it requires. Pressing a node shows its text and may store a node choice through
 * settings.set_value_spells.
 */
using UnityEngine;

public class PanelSpellsScript : MonoBehaviour {

	public GameSettingsScript.spells spell_1, spell_2;
	/// <summary>
	/// Element of the tree on screen. It is set only by generate_tree and read by aff_description
	/// and verif_level.
	/// </summary>
	private GameSettingsScript.spells last_spell;
	private GameSettingsScript settings;
	public GameObject[] tree;
	public SpellsDescriptionScript spells_description;
	private LanguageScript language;
	/// <summary>
	/// Required player level per tree node for each element, copied from spells_description. The
	/// rock element uses earth_level.
	/// </summary>
	private int[] fire_level,ice_level,energy_level,earth_level,light_level,shadow_level;

	// Use this for initialization
	void Awake () {
		settings=GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		language=GameObject.Find("__Language").GetComponent<LanguageScript>();
		fire_level=spells_description.fire_level;
		ice_level=spells_description.ice_level;
		energy_level=spells_description.energy_level;
		earth_level=spells_description.earth_level;
		light_level=spells_description.light_level;
		shadow_level=spells_description.shadow_level;
	}

	void Start () {
		// Loads the equipped pair from settings into the two buttons and clears the description
		// label.
		spell_1=settings.player_spell_1;
		spell_2=settings.player_spell_2;
		transform.FindChild("Button_spell_1").GetComponent<SelectedSpellsScript>().define_spell(spell_1);
		transform.FindChild("Button_spell_2").GetComponent<SelectedSpellsScript>().define_spell(spell_2);

		GameObject.Find("label_description").GetComponent<UILabel>().text=string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows the text of node p for last_spell. If node p-1 is unlocked, it marks p-1 active in
	/// both the tree and settings and clears the other node of its pair.
	/// </summary>
	public void aff_description(int p){
		string description=string.Empty;
		// An element outside these six leaves the description empty.
		if(last_spell==GameSettingsScript.spells.fire){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().fire[p];
		}
		else if(last_spell==GameSettingsScript.spells.ice){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().ice[p];
		}
		else if(last_spell==GameSettingsScript.spells.energy){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().energy[p];
		}
		else if(last_spell==GameSettingsScript.spells.rock){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().rock[p];
		}
		else if(last_spell==GameSettingsScript.spells.light){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().light[p];
		}
		else if(last_spell==GameSettingsScript.spells.shadow){
			description=GameObject.Find("__SpellsDescription").GetComponent<SpellsDescriptionScript>().shadow[p];
		}
		GameObject.Find("label_description").GetComponent<UILabel>().text=description;
		// Because p!=0 is tested first, the p-1>=0 test can never fail here. Node 0 only shows its
		// text.
		if(p!=0 && verif_level(p-1)==0 && p-1>=0){
			tree[p-1].transform.FindChild("active").GetComponent<UISlicedSprite>().enabled=true;
			settings.set_value_spells(p-1,last_spell,1);
			// Nodes pair as (0,1), (2,3) and so on, so choosing one clears its partner. For
			// example, p=3 makes node 2 active and clears node 3, while p=4 makes node 3 active
			// and clears node 2.
			if((p-1)%2==0){
				settings.set_value_spells(p,last_spell,0);
				tree[p].transform.FindChild("active").GetComponent<UISlicedSprite>().enabled=false;
			}
			else{
				settings.set_value_spells(p-2,last_spell,0);
				tree[p-2].transform.FindChild("active").GetComponent<UISlicedSprite>().enabled=false;
			}
		}
	}

	/// <summary>
	/// Returns the level node p of last_spell requires when player_level is below it, and 0
	/// otherwise. A result of 0 therefore means unlocked, and an unmatched element also gives 0.
	/// For example, player_level 5 against a required 8 returns 8, while player_level 9 returns 0.
	/// </summary>
	private int verif_level(int p){
		int my_lvl=settings.player_level;
		if(last_spell==GameSettingsScript.spells.fire){
			if(my_lvl < fire_level[p]){
				return fire_level[p];
			}
		}
		else if(last_spell==GameSettingsScript.spells.ice){
			if(my_lvl < ice_level[p]){
				return ice_level[p];
			}
		}
		else if(last_spell==GameSettingsScript.spells.energy){
			if(my_lvl < energy_level[p]){
				return energy_level[p];
			}
		}
		else if(last_spell==GameSettingsScript.spells.rock){
			if(my_lvl < earth_level[p]){
				return earth_level[p];
			}
		}
		else if(last_spell==GameSettingsScript.spells.light){
			if(my_lvl < light_level[p]){
				return light_level[p];
			}
		}
		else if(last_spell==GameSettingsScript.spells.shadow){
			if(my_lvl < shadow_level[p]){
				return shadow_level[p];
			}
		}
		return 0;
	}

	/// <summary>
	/// Updates both fields and both button displays. Nothing is written to settings here.
	/// </summary>
	public void define_spells(GameSettingsScript.spells one,GameSettingsScript.spells two){
		spell_1=one;
		spell_2=two;
		transform.FindChild("Button_spell_1").GetComponent<SelectedSpellsScript>().define_spell(one);
		transform.FindChild("Button_spell_2").GetComponent<SelectedSpellsScript>().define_spell(two);
	}

	/// <summary>
	/// Rebuilds the tree for spell. It records spell as last_spell first so the verif_level calls
	/// below check against this element.
	/// </summary>
	public void generate_tree(GameSettingsScript.spells spell){
		last_spell=spell;
		GameObject.Find("label_description").GetComponent<UILabel>().text=string.Empty;
		// This default stays only when spell matches none of the six branches below.
		string prefix="fire_button";
		UISlicedSprite[] tree_sprites=transform.Find("tree").GetComponentsInChildren<UISlicedSprite>();
		// Ten slots, matching the child objects Button_1 to Button_10 under tree.
		UISlicedSprite[] tab_req=new UISlicedSprite[10];
		UILabel[] tab_label_level_req=new UILabel[10];

		tab_req[0]=transform.Find("tree").transform.Find("Button_1").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[1]=transform.Find("tree").transform.Find("Button_2").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[2]=transform.Find("tree").transform.Find("Button_3").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[3]=transform.Find("tree").transform.Find("Button_4").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[4]=transform.Find("tree").transform.Find("Button_5").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[5]=transform.Find("tree").transform.Find("Button_6").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[6]=transform.Find("tree").transform.Find("Button_7").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[7]=transform.Find("tree").transform.Find("Button_8").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[8]=transform.Find("tree").transform.Find("Button_9").transform.Find("Background").GetComponent<UISlicedSprite>();
		tab_req[9]=transform.Find("tree").transform.Find("Button_10").transform.Find("Background").GetComponent<UISlicedSprite>();

		tab_label_level_req[0]=transform.Find("tree").transform.Find("Button_1").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[1]=transform.Find("tree").transform.Find("Button_2").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[2]=transform.Find("tree").transform.Find("Button_3").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[3]=transform.Find("tree").transform.Find("Button_4").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[4]=transform.Find("tree").transform.Find("Button_5").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[5]=transform.Find("tree").transform.Find("Button_6").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[6]=transform.Find("tree").transform.Find("Button_7").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[7]=transform.Find("tree").transform.Find("Button_8").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[8]=transform.Find("tree").transform.Find("Button_9").transform.Find("level_req").GetComponent<UILabel>();
		tab_label_level_req[9]=transform.Find("tree").transform.Find("Button_10").transform.Find("level_req").GetComponent<UILabel>();	

		if(spell==GameSettingsScript.spells.fire){
			prefix="firelevel";
		}
		else if(spell==GameSettingsScript.spells.ice){
			prefix="Icelevel";
		}
		else if(spell==GameSettingsScript.spells.energy){
			prefix="energylevel";
		}
		else if(spell==GameSettingsScript.spells.rock){
			prefix="Heartlevel";
		}
		else if(spell==GameSettingsScript.spells.light){
			prefix="lightlevel";
		}
		else if(spell==GameSettingsScript.spells.shadow){
			prefix="shadowlevel";
		}

		for(int i=0;i<tab_req.Length;i++){
			if(tab_req[i].name=="Background"){
				// The sprite name is the prefix plus the node number from 1 up. For example, ice
				// at i=2 gives Icelevel3.
				tab_req[i].spriteName=prefix+string.Empty+(i+1);
				// A non-zero result is the missing required level, shown in black with the label
				// from language.get_divers(5) followed by that level.
				if(verif_level(i)!=0){
					tab_req[i].color=Color.black;
					tab_label_level_req[i].text=language.get_divers(5)+" "+verif_level(i);
					tab_label_level_req[i].enabled=true;
				}
				else{
					tab_req[i].color=Color.white;
					tab_label_level_req[i].enabled=false;
				}
			}
		}
		// Clears every active marker first, so choices from the element shown before do not remain
		// when those stored for this element are enabled below.
		foreach(UISlicedSprite sprite in tree_sprites){
			if(sprite.name=="active"){
				sprite.GetComponent<UISlicedSprite>().enabled=false;
			}
		}
		// Reads ten stored choices, so tree must hold at least ten entries.
		for(int i=0;i<10;i++){
			if(settings.get_value_spells(i,spell)){
				tree[i].transform.Find("active").GetComponent<UISlicedSprite>().enabled=true;
			}
		}
	}
}

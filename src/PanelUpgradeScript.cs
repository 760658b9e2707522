/*
 * Drives the arcane upgrade panel. Awake fills the level labels, and OnEnable reloads the six
 * descriptions from the language object. Each ArcaneButtonScript press calls aff_description,
 * which remembers the chosen arcane and picks its description slot and currency icon. It then has
 * change_description write the current value, the next value and the price. upgrade acts on the
 * remembered arcane, then redraws the description and the level labels.
 */
using UnityEngine;

public class PanelUpgradeScript : MonoBehaviour
{
    private LanguageScript language;

    public GameObject give_me_time;

    public string[] description;
    public UILabel description_label;
    public UILabel price_label;
    public GameObject go;
    public UISprite gold_sprite;
    public UISprite rubys_sprite;
    public GameObject chan_upgrade;
    private GameSettingsScript settings;
    /// <summary>
    /// Holds the enum's default value until the first aff_description call.
    /// </summary>
    private GameSettingsScript.arcane save_value;
    public UILabel[] level_aff;

    void Awake()
    {
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
        language = GameObject.Find("__Language").GetComponent<LanguageScript>();
        define_level_on_button();
    }

    void OnEnable()
    {
        // Rebuilt on each enable. The slot order matches the select values aff_description passes,
        // from 0 for life to 5 for bonus gold.
        description = new string[6];
        description[0] = language.get_arcane(0);
        description[1] = language.get_arcane(1);
        description[2] = language.get_arcane(2);
        description[3] = language.get_arcane(3);
        description[4] = language.get_arcane(4);
        description[5] = language.get_arcane(5);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void define_level_on_button()
    {
        // Each arcane has its own label in a fixed order, and every level is shown out of 5.
        level_aff[0].text = settings.get_arcane_level(GameSettingsScript.arcane.life_level) + "/5";
        level_aff[1].text = settings.get_arcane_level(GameSettingsScript.arcane.mana_q_level) + "/5";
        level_aff[2].text = settings.get_arcane_level(GameSettingsScript.arcane.mana_stone_q_level) + "/5";
        level_aff[3].text = settings.get_arcane_level(GameSettingsScript.arcane.mana_stone_slow_level) + "/5";
        level_aff[4].text = settings.get_arcane_level(GameSettingsScript.arcane.bonus_exp_level) + "/5";
        level_aff[5].text = settings.get_arcane_level(GameSettingsScript.arcane.bonus_gold_level) + "/5";
    }

    public void aff_description(GameSettingsScript.arcane value)
    {
        if (!go.activeSelf)
            go.SetActive(true);
        save_value = value;
        if (value == GameSettingsScript.arcane.life_level)
        {
            change_description(value, 0);
            // The first four arcanes show the gold icon and the two bonuses show the rubys icon,
            // matching which price getter change_description uses.
            gold_sprite.enabled = true;
            rubys_sprite.enabled = false;
        }
        else if (value == GameSettingsScript.arcane.mana_q_level)
        {
            change_description(value, 1);
            gold_sprite.enabled = true;
            rubys_sprite.enabled = false;
        }
        else if (value == GameSettingsScript.arcane.mana_stone_q_level)
        {
            change_description(value, 2);
            gold_sprite.enabled = true;
            rubys_sprite.enabled = false;
        }
        else if (value == GameSettingsScript.arcane.mana_stone_slow_level)
        {
            change_description(value, 3);
            gold_sprite.enabled = true;
            rubys_sprite.enabled = false;
        }
        else if (value == GameSettingsScript.arcane.bonus_exp_level)
        {
            change_description(value, 4);
            gold_sprite.enabled = false;
            rubys_sprite.enabled = true;
        }
        else if (value == GameSettingsScript.arcane.bonus_gold_level)
        {
            change_description(value, 5);
            gold_sprite.enabled = false;
            rubys_sprite.enabled = true;
        }
        
        
    }

    private void change_description(GameSettingsScript.arcane value,int select)
    {
        int new_level = settings.get_value_arcane_next_level(value);
        description_label.text = string.Empty + description[select];
        // Slow, exp and gold bonus values are shown as percentages.
        if (value == GameSettingsScript.arcane.mana_stone_slow_level || value == GameSettingsScript.arcane.bonus_exp_level || value == GameSettingsScript.arcane.bonus_gold_level)
        {
            description_label.text += "\n" + language.get_divers(43) + ": " + settings.get_value_arcane(value) + "%";
        }
        else
        {
            description_label.text += "\n" + language.get_divers(43) + ": " + settings.get_value_arcane(value);
        }
        
        // A value of -1 means there is no further level. In that case the upgrade controls are
        // hidden and no next value or price is written, so price_label keeps its previous text.
        if (new_level != -1)
        {
            chan_upgrade.SetActive(true);
            if (value == GameSettingsScript.arcane.mana_stone_slow_level || value == GameSettingsScript.arcane.bonus_exp_level || value == GameSettingsScript.arcane.bonus_gold_level)
            {
                description_label.text += "\n" + language.get_divers(44) + ": " + settings.get_value_arcane_next_level(value) + "%";
            }
            else
            {
                description_label.text += "\n" + language.get_divers(44) + ": " + settings.get_value_arcane_next_level(value);
            }
            if (value != GameSettingsScript.arcane.bonus_exp_level && value != GameSettingsScript.arcane.bonus_gold_level)
                price_label.text = string.Empty + settings.get_arcane_price(value);
            else
                price_label.text = string.Empty + settings.get_arcane_price_rubys(value);
        }
        else
        {
            chan_upgrade.SetActive(false);
        }
    }

    public void upgrade()
    {
      
       // When can_buy_arcane returns false, give_me_time is shown. The panel redraws either way,
       // so any level change appears.
       if(!settings.can_buy_arcane(save_value))
            give_me_time.SetActive(true);
       
        aff_description(save_value);
        define_level_on_button();
    }
}

/*
 * Generates a ruby item, records it with the item generator and displays it. The display shows a
 * background chosen by quality, an icon chosen from the first two stats, and up to five stat lines
 * colored by quality. Items are '@'-separated strings read through parse_arobase: field 1 is the
 * quality level, and the fields after it are pairs of stat name and amount. hide_item clears the
 * same image and label slots.
 */
using UnityEngine;

public class AreaRubysScript : MonoBehaviour 
{
    private ItemGeneratorScript item_generator;
    private LanguageScript language;
    public UISprite[] item_img;
    public UILabel[] item_stats;

	// Use this for initialization
	void Awake () 
    {
        item_generator = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();
        language = GameObject.Find("__Language").GetComponent<LanguageScript>();
	}


    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void hide_item()
    {
        item_img[0].enabled = false;
        item_img[1].enabled = false;
        item_stats[0].text = string.Empty;
        item_stats[1].text = string.Empty;
        item_stats[2].text = string.Empty;
        item_stats[3].text = string.Empty;
        item_stats[4].text = string.Empty;
    }

    public void show_item()
    {
        string item = item_generator.generate_rubys();
        item_generator.add_item(item);
        define_background_color(item_img[0], item);
        define_item(item_img[1], item);
        // Field 1 must parse as an integer, and level L shows L+1 stat pairs. For example,
        // "0@2@fire@5@ice@3@mana@4" shows "+5", "+3" and "+4" with the translated fire, ice and
        // mana names, all in blue.
        int level_item = int.Parse(parse_arobase(item)[1]);
        item_stats[0].text = "+" + parse_arobase(item)[3] + " " + traduct_word(parse_arobase(item)[2]);
        item_stats[1].text = "+" + parse_arobase(item)[5] + " " + traduct_word(parse_arobase(item)[4]);
        item_stats[2].text = string.Empty;
        item_stats[3].text = string.Empty;
        item_stats[4].text = string.Empty;
        if (level_item >= 2)
            item_stats[2].text = "+" + parse_arobase(item)[7] + " " + traduct_word(parse_arobase(item)[6]);
        if (level_item >= 3)
            item_stats[3].text = "+" + parse_arobase(item)[9] + " " + traduct_word(parse_arobase(item)[8]);
        if (level_item >= 4)
            item_stats[4].text = "+" + parse_arobase(item)[11] + " " + traduct_word(parse_arobase(item)[10]);
        color_text(level_item);
    }

    /// <summary>
    /// Compares the type against the enum names as strings; any other type gives an empty string.
    /// </summary>
    public string traduct_word(string type)
    {
        if (type == RubysScript.stats.fire.ToString())
            return language.get_divers(63);
        if (type == RubysScript.stats.ice.ToString())
            return language.get_divers(64);
        if (type == RubysScript.stats.electricity.ToString())
            return language.get_divers(65);
        if (type == RubysScript.stats.earth.ToString())
            return language.get_divers(66);
        if (type == RubysScript.stats.light.ToString())
            return language.get_divers(67);
        if (type == RubysScript.stats.shadow.ToString())
            return language.get_divers(68);
        if (type == RubysScript.stats.critic.ToString())
            return language.get_divers(69);
        if (type == RubysScript.stats.mana.ToString())
            return language.get_divers(70);
        if (type == RubysScript.stats.power.ToString())
            return language.get_divers(71);
        return string.Empty;

    }

   
    private void color_text(int quality)
    {
        Color new_color = Color.green;
        // Levels outside 1 to 4 keep green. Every label is colored, including the empty ones.
        if(quality == 1)
            new_color = Color.green;
        else if(quality == 2)
            new_color = Color.blue;
        else if (quality == 3)
            new_color = Color.magenta;
        else if (quality == 4)
            new_color = new Color(1, 0.5f, 0,1);
        for (int i = 0; i < item_stats.Length; i++)
        {
            item_stats[i].color = new_color;
        }
    }

    private void define_item(UISprite image,string item)
    {
        string stat_1 = parse_arobase(item)[2];
        string stat_2 = parse_arobase(item)[4];
        // If the name read back differs from the one set, the reversed stat order is tried, so
        // either order of the same two stats can lead to one sprite.
        image.spriteName = "rubys_" + stat_1 + "_" + stat_2; 
        if(image.spriteName != "rubys_" + stat_1 + "_" + stat_2)
            image.spriteName =  "rubys_" + stat_2 + "_" + stat_1;
    }

    private void define_background_color(UISprite image, string item)
    {
        // Any other level leaves the background sprite unchanged.
        if (parse_arobase(item)[1] == "1")
            image.spriteName = "background_green";
        else if (parse_arobase(item)[1] == "2")
            image.spriteName = "background_blue";
        else if (parse_arobase(item)[1] == "3")
            image.spriteName = "background_purple";
        else if (parse_arobase(item)[1] == "4")
            image.spriteName = "background_orange";
    }

    public string[] parse_arobase(string web_text)
    {
        int nbr_arobase = 0;
        for (int i = 0; i < web_text.Length; i++)
        {
            if (web_text[i] == '@')
            {
                nbr_arobase++;
            }
        }
        // n '@' characters give n+1 fields. Adjacent '@' characters leave a null field between
        // them, and an empty input yields a single null field.
        string[] all_value = new string[nbr_arobase + 1];
        int j = 0;
        for (int i = 0; i < web_text.Length; i++)
        {

            if (web_text[i] != '@')
            {
                all_value[j] += web_text[i];

            }
            else
            {
                j++;
            }
        }
        return all_value;
    }
    

  
}

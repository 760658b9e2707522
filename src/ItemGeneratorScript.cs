/*
 * Keeps the gem (rubys) economy across scenes: it loads the merchant stock, the eight-slot player
 * inventory and the equipped slot from PlayerPrefs, generates random gems, and turns the equipped
 * gem into nine bonus values. A gem is stored as one '@'-joined string of level, quality and
 * stat/value pairs, built by generate_rubys and read back through parse_arobase in equip.
 * give_me_stats and verif_stats share curr_rubys_stats and pos_stats so that no stat repeats
 * inside one gem, and the pair must be reset before each new gem. Each change to inventory, stock
 * or equipment is written straight back to PlayerPrefs.
 */
using UnityEngine;

public class ItemGeneratorScript : MonoBehaviour {

    GameSettingsScript settings;
    LanguageScript language;

    /// <summary>
    /// Holds up to five stat indices already drawn for the gem being built; -1 marks an empty slot,
    /// and pos_stats is the next index to fill.
    /// </summary>
    int[] curr_rubys_stats;
    int pos_stats;

    public string[] merchant_items;
    string[] player_items;
    /// <summary>
    /// Holds nine bonuses in a fixed order: fire, ice, electricity, earth, light and shadow, then
    /// power, critic and mana. equip and best_item fill it.
    /// </summary>
    int[] value_equip_item;

    public int item_equip = -1; 

	// Use this for initialization
	void Awake () {
        // Only the object that Find returns under this name survives; any other copy destroys
        // itself before it reads saved data.
        if (GameObject.Find("__Item_generator") != gameObject)
        {
            DestroyObject(gameObject);
            return;
        }

        // Persists across scene loads, so the loaded inventory and equipment stay in memory.
        DontDestroyOnLoad(transform.gameObject);

        // Must exist before reset_curr_rubys_stats runs below, because the first generated gem
        // relies on the -1 fill it gets there.
        curr_rubys_stats = new int[5];

        language = GameObject.Find("__Language").GetComponent<LanguageScript>();
        settings = (GameObject.Find("__GameSettings")).GetComponent<GameSettingsScript>();

        //construit
        reset_curr_rubys_stats();

        //charge equipement
        item_equip = PlayerPrefs.GetInt("rubys_equip", -1);

        //charges achat
        merchant_items = new string[8];
        // A missing key loads as "-1", which is the marker checked below to decide whether to
        // generate fresh stock.
        for (int i = 0; i < merchant_items.Length; ++i)
            merchant_items[i] = PlayerPrefs.GetString("merchants_items_" + i, "-1");

        //charge inventaire
        player_items = new string[8];
        // A missing key loads as an empty string, which add_item treats as a free slot.
        for (int i = 0; i < player_items.Length; ++i)
            player_items[i] = PlayerPrefs.GetString("player_items_" + i, string.Empty);

        // Stays all zero until equip or best_item fills it.
        value_equip_item = new int[9];

        //New
        //créer item
        if (merchant_items[0] == "-1")
            create_new_item();
        else
        {
            for (int i = 0; i < merchant_items.Length; ++i)
            { 
            }
        }
        
    }

    /// <summary>
    /// Sets fixed bonuses without touching item_equip; the next equip call zeros and overwrites
    /// them.
    /// </summary>
    public void best_item()
    {
        value_equip_item[0] = 10; //fire
        value_equip_item[1] = 10; //ice
        value_equip_item[2] = 10; //electricity
        value_equip_item[3] = 10; //earth
        value_equip_item[4] = 10; //lumière
        value_equip_item[5] = 10; //obscurité
        value_equip_item[6] = 6; //power
        value_equip_item[7] = 10; //critic
        value_equip_item[8] = 30; //mana
    }

	void Start()
    {}

    public int get_item_equip()
    {
        return item_equip;
    }

    public int[] value_equip_item_acces()
    {
        // Returns the array itself, so a caller holding it sees later changes made by equip.
        return value_equip_item;
    }
    
    /// <summary>
    /// The slot must hold a gem string. An empty slot parses to a single field, so reading field
    /// [1] would throw. Field [1] is the quality (1-4) and decides how many extra pairs are read.
    /// -1 (no slot) clears the equipment and reads nothing.
    /// </summary>
    public void equip(int last)
    {
        item_equip = last;
        // Saved before the range check, so -1 is stored as well and reloads as nothing equipped.
        PlayerPrefs.SetInt("rubys_equip", item_equip);

        //RAZ
        // Cleared first so bonuses from the previously equipped gem do not carry over to stats
        // this gem lacks.
        for (int i = 0; i < value_equip_item.Length; ++i)
            value_equip_item[i] = 0;

        if (item_equip < 0)
            return;
        // Each lookup re-parses the same slot. For the quality-2 gem "12@2@fire@4@ice@5@mana@9",
        // this method sets fire (index 0) to 4, ice (index 1) to 5 and mana (index 8) to 9.
        int quality = int.Parse(parse_arobase(player_items[item_equip])[1]);

        // Fields [2] and [4] hold the two element stats, which come from the spell-only draws in
        // generate_rubys_color; the element name in each selects the target index.
        if (parse_arobase(player_items[item_equip])[2] == "fire")
            value_equip_item[0] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "fire")
            value_equip_item[0] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        if (parse_arobase(player_items[item_equip])[2] == "ice")
            value_equip_item[1] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "ice")
            value_equip_item[1] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        if (parse_arobase(player_items[item_equip])[2] == "electricity")
            value_equip_item[2] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "electricity")
            value_equip_item[2] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        if (parse_arobase(player_items[item_equip])[2] == "earth")
            value_equip_item[3] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "earth")
            value_equip_item[3] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        if (parse_arobase(player_items[item_equip])[2] == "light")
            value_equip_item[4] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "light")
            value_equip_item[4] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        if (parse_arobase(player_items[item_equip])[2] == "shadow")
            value_equip_item[5] = int.Parse(parse_arobase(player_items[item_equip])[3]);

        if (parse_arobase(player_items[item_equip])[4] == "shadow")
            value_equip_item[5] = int.Parse(parse_arobase(player_items[item_equip])[5]);

        //deuxieme robys
        //power 6
        if (quality >= 2)
        {
            // Quality 2 or more adds the pair at [6]/[7], and each further quality level adds the
            // next pair, so these gates keep every read inside the parsed array.
            if (parse_arobase(player_items[item_equip])[6] == "power")
                value_equip_item[6] = int.Parse(parse_arobase(player_items[item_equip])[7]);

            //critic 7
            if (parse_arobase(player_items[item_equip])[6] == "critic")
                value_equip_item[7] = int.Parse(parse_arobase(player_items[item_equip])[7]);

            //mana 8
            if (parse_arobase(player_items[item_equip])[6] == "mana")
                value_equip_item[8] = int.Parse(parse_arobase(player_items[item_equip])[7]);
        }

        if (quality >= 3)
        {
            if (parse_arobase(player_items[item_equip])[8] == "power")
                value_equip_item[6] = int.Parse(parse_arobase(player_items[item_equip])[9]);

            //critic 7
            if (parse_arobase(player_items[item_equip])[8] == "critic")
                value_equip_item[7] = int.Parse(parse_arobase(player_items[item_equip])[9]);

            //mana 8
            if (parse_arobase(player_items[item_equip])[8] == "mana")
                value_equip_item[8] = int.Parse(parse_arobase(player_items[item_equip])[9]);
        }

        if (quality >= 4)
        {
            // Quality 4 reads the last pair at [10]/[11], the longest string that generate_rubys
            // writes.
            if (parse_arobase(player_items[item_equip])[10] == "power")
                value_equip_item[6] = int.Parse(parse_arobase(player_items[item_equip])[11]);

            //critic 7
            if (parse_arobase(player_items[item_equip])[10] == "critic")
                value_equip_item[7] = int.Parse(parse_arobase(player_items[item_equip])[11]);

            //mana 8
            if (parse_arobase(player_items[item_equip])[10] == "mana")
                value_equip_item[8] = int.Parse(parse_arobase(player_items[item_equip])[11]);
        }
    }

    public string[] player_items_acces()
    {
        return player_items;
    }

    public bool add_item(string new_item)
    {
        // Fills the first empty slot only; when all eight slots are taken it stores nothing and
        // returns false.
        for (int i = 0; i < player_items.Length; ++i)
        {
            if (player_items[i] == string.Empty)
            {
                player_items[i] = new_item;
                PlayerPrefs.SetString("player_items_" + i, new_item);
                return true;
            }
        }

        return false;
    }

    public void sell_item(int pos)
    {
        // pos must be 0 to 7; the slot becomes empty, so add_item can reuse it.
        player_items[pos] = string.Empty;
        PlayerPrefs.SetString("player_items_" + pos, string.Empty);
    }

   
    public void create_new_item()
    {
        // Replaces all eight merchant slots with new gems and saves each one under its own key.
        for (int i = 0; i < merchant_items.Length; ++i)
        {
            string item_rubys = generate_rubys();
            merchant_items[i] = item_rubys;
            PlayerPrefs.SetString("merchants_items_" + i, item_rubys);
        }
    }

    public string generate_rubys()
    {
        //choisit la couleur
        int rubys_chance = Random.Range(0, 1000);

        RubysScript new_rubys;

        // Range(0, 1000) yields 0 to 999, which gives 50% quality 1, 30% quality 2 (500-799), 15%
        // quality 3 (800-949) and 5% quality 4 (950-999).
        if (rubys_chance < 500)
        {
            new_rubys = generate_rubys_color(0);
        }
        else if (rubys_chance < 800)
        {
            new_rubys = generate_rubys_color(1);
        }
        else if (rubys_chance < 950)
        {
            new_rubys = generate_rubys_color(2);
        }
        else 
        {
            new_rubys = generate_rubys_color(3);
        }

        // Level and quality come first, then the pairs; only as many extra pairs are appended as
        // the quality allows, which is what equip relies on when it reads by quality.
        string whole_rubys = new_rubys.rubys_level + "@" + new_rubys.rubys_quality + "@" + new_rubys.rubys_stat_1 + "@" + new_rubys.rubys_value_1;
        whole_rubys += "@" + new_rubys.rubys_stat_2 + "@" + new_rubys.rubys_value_2;
        if (new_rubys.rubys_quality >= 2)
            whole_rubys += "@" + new_rubys.rubys_stat_3 + "@" + new_rubys.rubys_value_3;

        if (new_rubys.rubys_quality >= 3)
            whole_rubys += "@" + new_rubys.rubys_stat_4 + "@" + new_rubys.rubys_value_4;

        if (new_rubys.rubys_quality >= 4)
            whole_rubys += "@" + new_rubys.rubys_stat_5 + "@" + new_rubys.rubys_value_5;

        //genere l'ensemble des stats -> "niveau - rareté - spell/stat@%[-2] - spell/stats@%[-2]"
        return whole_rubys;
    }

    /// <summary>
    /// color is the quality step: 0 gives two element stats, and each step up to 3 adds one stat
    /// from power, critic or mana, with quality set to color plus one.
    /// </summary>
    RubysScript generate_rubys_color(int color)
    {
        //5 pos
        RubysScript new_rubys = new RubysScript();

        //premier stats dans tout les cas
        new_rubys.rubys_stat_1 = give_me_stats(true, false).ToString();
        // The enum name, such as "fire", is stored as text; give_me_value and equip both match on
        // these lowercase names.
        new_rubys.rubys_value_1 = give_me_value(new_rubys.rubys_stat_1);

        new_rubys.rubys_stat_2 = give_me_stats(true, false).ToString();
        new_rubys.rubys_value_2 = give_me_value(new_rubys.rubys_stat_2);

        new_rubys.rubys_quality = 1;
        
        //3 stats
        if (color >= 1)
        {
            // At most three extra stats are drawn from power, critic and mana, so a quality-4 gem
            // uses all three and the duplicate check still finds a free choice each time.
            new_rubys.rubys_stat_3 = give_me_stats(false, true).ToString();
            new_rubys.rubys_value_3 = give_me_value(new_rubys.rubys_stat_3);
            new_rubys.rubys_quality = 2;
        }
        if (color >= 2)
        {
            new_rubys.rubys_stat_4 = give_me_stats(false, true).ToString();
            new_rubys.rubys_value_4 = give_me_value(new_rubys.rubys_stat_4);
            new_rubys.rubys_quality = 3;
        }

        if (color >= 3)
        {
            new_rubys.rubys_stat_5 = give_me_stats(false, true).ToString();
            new_rubys.rubys_value_5 = give_me_value(new_rubys.rubys_stat_5);
            new_rubys.rubys_quality = 4;
        }

        // The level is the player's level at generation time, the same value give_me_value used
        // for its ranges; the used-stat record is cleared right after, so the next gem can draw
        // any stat again.
        new_rubys.rubys_level = settings.player_level;
        
        //RAZ
        reset_curr_rubys_stats();

        return new_rubys;
    }

    RubysScript.stats give_me_stats(bool only_spell, bool only_stats)
    {

        // Integer Range excludes max, so spells come from 0-5 and other stats from 6-8; with both
        // flags false, all nine are possible.
        int max = 9;
        int min = 0;
        if (only_spell)
            max = 6;

        if (only_stats)
            min = 6;

        //pos_rubys
        int stats_res = Random.Range(min, max);

        // Redraws until the index is not among this gem's earlier stats; without a reset between
        // gems, the indices already used would stay excluded.
        while (!verif_stats(stats_res)) 
        {
            stats_res = Random.Range(min, max);
        }

        // pos_stats reaches at most 5, because a gem draws at most five stats.
        curr_rubys_stats[pos_stats] = stats_res;
        pos_stats++;

        // These numbers follow this method's own order, which differs from the enum's declaration
        // order; only the returned name is stored.
        if (stats_res == 0)
            return RubysScript.stats.fire;

        if (stats_res == 1)
            return RubysScript.stats.ice;

        if (stats_res == 2)
            return RubysScript.stats.earth;

        if (stats_res == 3)
            return RubysScript.stats.electricity;

        if (stats_res == 4)
            return RubysScript.stats.light;

        if (stats_res == 5)
            return RubysScript.stats.shadow;

        if (stats_res == 6)
            return RubysScript.stats.power;

        if (stats_res == 7)
            return RubysScript.stats.critic;

        return RubysScript.stats.mana;
    }

    bool verif_stats(int value)
    { 
        for (int i = 0; i < curr_rubys_stats.Length; ++i)
        {
            if (curr_rubys_stats[i] == value)
                return false;
        }

        return true;
    }

    int give_me_value(string type)
    { 
        // Integer Range excludes the top, so an element stat at level 15 rolls 3 to 6 and mana at
        // level 25 rolls 16 to 25.
        int player_level = settings.player_level;

        if ((type == "fire") || 
            (type == "ice") || 
            (type == "electricity") || 
            (type == "earth") || 
            (type == "light") || 
            (type == "shadow"))
        {
        
            if (player_level < 10)
                return Random.Range(1, 4);
            
            if (player_level < 20)
                return Random.Range(3, 7);

            if (player_level < 30)
                return Random.Range(4, 9);

            // Only exactly 30 gets the top range for each type.
            if (player_level == 30)
                return Random.Range(6, 11);
        }
        else if (type == "power") //6
        {
            if (player_level < 10)
                return Random.Range(1, 3);

            if (player_level < 20)
                return Random.Range(2, 4);

            if (player_level < 30)
                return Random.Range(3, 5);

            if (player_level == 30)
                return Random.Range(4, 7);
        }
        else if (type == "critic") //7
        {
            if (player_level < 10)
                return Random.Range(1, 4);

            if (player_level < 20)
                return Random.Range(3, 7);

            if (player_level < 30)
                return Random.Range(4, 9);

            if (player_level == 30)
                return Random.Range(6, 11);
        }
        else if (type == "mana") //8
        {
            if (player_level < 10)
                return Random.Range(1, 11);

            if (player_level < 20)
                return Random.Range(5, 16);

            if (player_level < 30)
                return Random.Range(16, 26);

            if (player_level == 30)
                return Random.Range(21, 31);
        }
        // Reached for a level above 30, or for a type that matches none of the names.
        return 1;
    }

    void reset_curr_rubys_stats()
    {
        // -1 never equals a real stat index 0-8, so cleared slots never block a draw.
        for (int i = 0; i < curr_rubys_stats.Length; ++i)
            curr_rubys_stats[i] = -1;

        pos_stats = 0;
    }

    public string[] parse_arobase(string web_text)
    {
        int find_arobase = 0;

        for (int i = 0; i < web_text.Length; ++i)
        {
            if (web_text[i] == '@')
            {
                ++find_arobase;
            }

        }

        string[] arobase_res;
        arobase_res = new string[find_arobase + 1];

        int i_res = 0;

        for (int i = 0; i < web_text.Length; ++i)
        {
            if (web_text[i] == '@')
                i_res++;
            else
                arobase_res[i_res] += web_text[i];
        }

        return arobase_res;
    }
}

/// <summary>
/// Holds one gem while it is built; generate_rubys flattens it into the stored string.
/// </summary>
public class RubysScript
{

    /// <summary>
    /// Only the names are used, through ToString, so the order of these members does not change
    /// stored gems.
    /// </summary>
    public enum stats { power, critic, fire, ice, electricity, earth, light, shadow, mana }

    private string title;
    private string stat_1;
    private string stat_2;
    private string stat_3;
    private string stat_4;
    private string stat_5;

    private int value_1;
    private int value_2;
    private int value_3;
    private int value_4;
    private int value_5;

    private int level;
    /// <summary>
    /// Runs from 1 to 4 and tells how many of stat_3 to stat_5 are set.
    /// </summary>
    private int quality;

    public string rubys_title
    {
        get { return title; }
        set { this.title = value; }
    }
    public string rubys_stat_1
    {
        get { return stat_1; }
        set { this.stat_1 = value; }
    }
    public string rubys_stat_2
    {
        get { return stat_2; }
        set { this.stat_2 = value; }
    }
    public string rubys_stat_3
    {
        get { return stat_3; }
        set { this.stat_3 = value; }
    }
    public string rubys_stat_4
    {
        get { return stat_4; }
        set { this.stat_4 = value; }
    }
    public string rubys_stat_5
    {
        get { return stat_5; }
        set { this.stat_5 = value; }
    }

    public int rubys_value_1
    {
        get { return value_1; }
        set { this.value_1 = value; }
    }
    public int rubys_value_2
    {
        get { return value_2; }
        set { this.value_2 = value; }
    }
    public int rubys_value_3
    {
        get { return value_3; }
        set { this.value_3 = value; }
    }
    public int rubys_value_4
    {
        get { return value_4; }
        set { this.value_4 = value; }
    }
    public int rubys_value_5
    {
        get { return value_5; }
        set { this.value_5 = value; }
    }
    public int rubys_level
    {
        get { return level; }
        set { this.level = value; }
    }
    public int rubys_quality 
    {
        get { return quality; }
        set { this.quality = value; }
    }
}

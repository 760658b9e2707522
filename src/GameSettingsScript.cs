/*
 * Holds the player's saved progress and loadout for the whole game. A single object named
 * __GameSettings survives scene loads, reads its saved values from PlayerPrefs in Awake, and
 * writes most of them back as soon as a property setter or a purchase changes them. Other scripts
 * read stats through get_value_player and the player_* properties, spend gold or rubies through
 * the can_buy_* and arcane methods, and pick spells through player_spell_1/2, which also resolve
 * the projectile prefabs and the combo prefab in spell3. Awake must run first, since it builds the
 * price and experience tables, the per-element unlock flags and save_perso.
 */
using UnityEngine;

public class GameSettingsScript : MonoBehaviour {
    /// <summary>
    /// Packs the two equipped spells into their numeric codes through spell_to_int, slot 1 at index
    /// 0 and slot 2 at index 1; fire and ice give {0, 1}.
    /// </summary>
    public int[] int_value_spell()
    {
        int[] save = new int[2];

        save[0] = spell_to_int(spell_1);
        save[1] = spell_to_int(spell_2);
        return save;
    }
    /// <summary>
    /// Codes follow the declaration order of spells, fire 0 through shadow 5; -1 comes back only
    /// for a value outside the enum, such as a cast integer.
    /// </summary>
    int spell_to_int(spells s)
    {
        if (s == spells.fire)
            return 0;
        if (s == spells.ice)
            return 1;
        if (s == spells.energy)
            return 2;
        if (s == spells.rock)
            return 3;
        if (s == spells.light)
            return 4;
        if (s == spells.shadow)
            return 5;
        return -1; 

    }

    /// <summary>
    /// The member names double as PlayerPrefs text. The spell setters store ToString() and
    /// getValueSpell parses it back, and the unlock keys are built from these names, so renaming a
    /// member orphans saved data.
    /// </summary>
    public enum spells
    {
        fire, ice, energy,rock,light,shadow
    }

    /// <summary>
    /// The first four upgrades are bought with gold through arcane_price and the last two with
    /// rubies through arcane_price_rubys, as can_buy_arcane decides.
    /// </summary>
    public enum arcane
    {
        life_level,
        mana_q_level,
        mana_stone_q_level,
        mana_stone_slow_level,
        bonus_gold_level,
        bonus_exp_level
    }


    /// <summary>
    /// Found in Awake from the object named __Item_generator. get_value_player adds its equipped
    /// accessory values to power and critical, so that object must exist when Awake runs.
    /// </summary>
    ItemGeneratorScript item_bonus;
    #region GAMEOBJECT_
    /// <summary>
    /// Combo prefabs indexed by selected_combo; define_combo falls back to entry 0 when the index
    /// is past the end of the array.
    /// </summary>
    public GameObject[] Combo;
    public int selected_combo;
    public GameObject spell1;
    public GameObject spell2;
    public GameObject spell3;
    public GameObject fireBall;
    public GameObject iceBall;
    public GameObject earthBall;
    public GameObject energyBall;
    public GameObject shadowBall;
    public GameObject lightBall;
    #endregion
    #region player
    string pseudo;
    public int lvl;
    /// <summary>
    /// Experience needed to leave each level, indexed by lvl - 1. Awake fills it as 100 + 100 * i,
    /// so level 1 needs 100 and level 30 needs 3000.
    /// </summary>
    int [] exp_req;
    int curr_exp;
    /// <summary>
    /// Gold cost of the next power or critical point, indexed by the stat's current value. Awake
    /// fills it as 100 + 142 * i, giving 100, 242, 384 and so on up to 4218 at index 29.
    /// </summary>
    int [] price;
    int lvl_power;
    int lvl_critical;
    int lvl_speed;
    public int wave;
    int bestscore;
    int gold;
    int ruby;
    #endregion
    #region SPELLS ARRAY
    spells spell_1;
    spells spell_2;
    /// <summary>
    /// Ten unlock flags per element, each mirrored in PlayerPrefs under the element name plus the
    /// slot index, such as fire0 to fire9.
    /// </summary>
    bool[] tab_fire;
    bool[] tab_ice;
    bool[] tab_energy;
    bool[] tab_rock;
    bool[] tab_light;
    bool[] tab_shadow;
    #endregion
    #region BONUS M_TURRETS
    /// <summary>
    /// These bonuses live only in memory, because their setters do not write to PlayerPrefs, so
    /// they are back at zero on the next launch. get_value_player truncates damage and crit to int
    /// before adding them.
    /// </summary>
    float bonus_damage;
    float bonus_crit;
    float bonus_cast;
    #endregion
    #region OF THE SETTINGS GAME
    /// <summary>
    /// Loaded from the reset key with a default of 1 and exposed through reset_spells.
    /// </summary>
    int reset; 
    int maximum_mana;
    int maximum_life;

    public int map_survival = 1;
    public bool tutorial_finish;
    public bool on_game;
    /// <summary>
    /// Set by player_curr_exp on each level gained; nothing in this class sets it back to false.
    /// </summary>
    public bool level_up;
    public bool survival;
    public bool exist;
    public int played_survival;
    public int played_normal;
    public int save_time_value;
    /// <summary>
    /// Wave thresholds read by get_info_wave, which returns the first entry that is not below the
    /// current wave.
    /// </summary>
    public int [] nbr_wave;
    public bool on_boss;
   #endregion

    #region CHARACTER
    int perso;
    public int [] price_perso;
    /// <summary>
    /// Rebuilt in Awake with one entry per price_perso element. True means the character is
    /// unlocked, and entry 0 is forced to true.
    /// </summary>
    public bool [] save_perso;
#endregion
    #region ARCANE
    int life_level;
    int mana_q_level;
    int mana_stone_q_level;
    int mana_stone_slow_level;
    int bonus_gold_level;
    int bonus_exp_level;

    int aff_ads;
    /// <summary>
    /// Effect value per arcane level, indexed by the current level starting at 0. arcane_level_up
    /// stops at 5, so each table needs at least six entries for get_value_arcane.
    /// </summary>
    public int[] life_level_value;
    public int[] mana_q_level_value;
    public int[] mana_stone_q_level_value;
    public int[] mana_stone_slow_level_value;
    public int[] bonus_gold_level_value;
    public int[] bonus_exp_level_value;
    /// <summary>
    /// Indexed by the current level of the upgrade being bought, so entry n is the price of going
    /// from level n to n + 1.
    /// </summary>
    public int[] arcane_price;
    public int[] arcane_price_rubys;
    
    #endregion 
    public bool sound_allowed;
    public int nbr_game;
    void Awake () {
        // A copy loaded with a later scene is not the object Find returns, so it flags exist and
        // destroys itself. The loads below still run on both paths.
        if (GameObject.Find ("__GameSettings") != this.gameObject) {
            exist = true;
            Object.DestroyObject (this.gameObject);
        } else {
            this.nbr_game = PlayerPrefs.GetInt ("nbr_game", 0);
            // Goes through the player_game setter, which saves the incremented count back under
            // nbr_game.
            this.player_game++;
        }
        lvl = PlayerPrefs.GetInt ("lvl", 1);
        wave = PlayerPrefs.GetInt ("wave", 1);
        gold = PlayerPrefs.GetInt ("gold", 0);
        ruby = PlayerPrefs.GetInt ("ruby", 0);
        perso = PlayerPrefs.GetInt("perso", 0);
        curr_exp = PlayerPrefs.GetInt("curr_exp", 0);
        // When nothing is saved, power and critical start at 1 while speed starts at 0.
        lvl_power = PlayerPrefs.GetInt ("lvl_power", 1);
        lvl_critical = PlayerPrefs.GetInt ("lvl_critical", 1);
        lvl_speed = PlayerPrefs.GetInt ("lvl_speed", 0);
        pseudo = PlayerPrefs.GetString ("pseudo", "Nemo");
        maximum_life = PlayerPrefs.GetInt ("maximum_life", 100);
        maximum_mana = PlayerPrefs.GetInt ("maximum_mana", 100);
        bestscore = PlayerPrefs.GetInt ("bestscore", 0);
        // Assigned through the properties, so each value read here is written straight back to
        // PlayerPrefs.
        player_played_normal = PlayerPrefs.GetInt ("played_normal", 0);
        player_played_survival = PlayerPrefs.GetInt("played_survival", 0);
        life_level = PlayerPrefs.GetInt("life_level", 0);
        mana_q_level = PlayerPrefs.GetInt("mana_q_level", 0);
        mana_stone_q_level = PlayerPrefs.GetInt("mana_stone_q_level", 0);
        mana_stone_slow_level = PlayerPrefs.GetInt("mana_stone_slow_level", 0);
        bonus_gold_level = PlayerPrefs.GetInt("bonus_gold_level", 0);
        bonus_exp_level = PlayerPrefs.GetInt("bonus_exp_level", 0);
        aff_ads = PlayerPrefs.GetInt("aff_ads", 1);
        item_bonus = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();
        // Sized from the inspector's price_perso, so both arrays have the same length; saved
        // perso_lock flags beyond that length are not read.
        save_perso = new bool[price_perso.Length];
        for (int i = 0; i < save_perso.Length; i++)
        {
            if(PlayerPrefs.GetInt("perso_lock" + i, 0) == 0)
                save_perso[i] = false;
            else
                save_perso[i] = true;
        }
        // The first character is unlocked whatever its saved flag says.
        save_perso[0] = true;
        if (PlayerPrefs.GetInt ("tuto", 0) == 1)
            tutorial_finish = true;
        else
            tutorial_finish = false;
        // getValueSpell turns any unrecognised saved string into fire.
        spell_1 = getValueSpell(PlayerPrefs.GetString("spell_1", "fire"));
        spell_2 = getValueSpell(PlayerPrefs.GetString("spell_2", "ice"));
       
        reset = PlayerPrefs.GetInt("reset", 1);
        // Keeps this object and its loaded state alive across scene loads.
        DontDestroyOnLoad (this.transform.gameObject);
        price = new int[30];
        for (int i = 0; i < price.Length; i++) {
            price[i] = 100 + (i * 142);
        }
        exp_req = new int[30];
        for (int i = 0; i < exp_req.Length; i++) {
            exp_req[i] = 100 + 100 * i;
        }
        // The unlock flags must be loaded before define_combo runs; define_combo resolves both
        // prefabs again itself before it chooses spell3.
        spell1 = return_spell(spell_1);
        spell2 = return_spell(spell_2);
        define_spells();
        define_combo();
    }

    void OnDestroy()
    {
        // Commits the PlayerPrefs writes made by the setters and purchases when the object goes
        // away, including the duplicate that destroys itself in Awake.
        PlayerPrefs.Save();

    }


    /// <summary>
    /// Gold price of the next level for the four gold-bought upgrades, read at their current level;
    /// the ruby upgrades and anything else give -1. The level must be below arcane_price.Length, or
    /// the index is out of range.
    /// </summary>
    public int get_arcane_price(arcane value)
    {
        if (value == arcane.life_level)
            return arcane_price [life_level];
        if (value == arcane.mana_q_level)
            return arcane_price [mana_q_level];
        if (value == arcane.mana_stone_q_level)
            return arcane_price [mana_stone_q_level];
        if (value == arcane.mana_stone_slow_level)
            return arcane_price [mana_stone_slow_level];
        return -1;
    }
    
    /// <summary>
    /// Ruby counterpart for the experience and gold bonuses, indexed the same way by their current
    /// level; other upgrades give -1.
    /// </summary>
    public int get_arcane_price_rubys(arcane value)
    {
        if (value == arcane.bonus_exp_level)
            return arcane_price_rubys [bonus_exp_level];
        if (value == arcane.bonus_gold_level)
            return arcane_price_rubys [bonus_gold_level];
        return -1;
    }

    /// <summary>
    /// Returns the stored level, which stays within 0 to 5 when changed only through
    /// arcane_level_up, or -1 for a value outside the enum.
    /// </summary>
    public int get_arcane_level(arcane value)
    {
        if (value == arcane.life_level)
            return life_level;
        if (value == arcane.mana_q_level)
            return mana_q_level;
        if (value == arcane.mana_stone_q_level)
            return mana_stone_q_level;
        if (value == arcane.mana_stone_slow_level)
            return mana_stone_slow_level;
        if (value == arcane.bonus_exp_level)
            return bonus_exp_level;
        if (value == arcane.bonus_gold_level)
            return bonus_gold_level;
        return -1;
    }

    /// <summary>
    /// Each branch raises its level by at most one and stops at 5. It saves the level even when
    /// capped, so a call at level 5 changes nothing.
    /// </summary>
    public void arcane_level_up(arcane value)
    {
        if (value == arcane.life_level) {
            if(life_level < 5)
                life_level++;
            PlayerPrefs.SetInt("life_level", life_level);
        }
        else if (value == arcane.mana_q_level) {
            if(mana_q_level < 5)
                mana_q_level++;
            PlayerPrefs.SetInt("mana_q_level", mana_q_level);
        }
        else if (value == arcane.mana_stone_q_level) {
            if(mana_stone_q_level < 5)
                mana_stone_q_level++;
            PlayerPrefs.SetInt("mana_stone_q_level", mana_stone_q_level);
        }
        else if (value == arcane.mana_stone_slow_level) {
            if(mana_stone_slow_level < 5)
                mana_stone_slow_level++;
            PlayerPrefs.SetInt("mana_stone_slow_level", mana_stone_slow_level);
        }
        else if (value == arcane.bonus_exp_level) {
            if(bonus_exp_level < 5)
                bonus_exp_level++;
            PlayerPrefs.SetInt("bonus_exp_level", bonus_exp_level);
        }
        else if (value == arcane.bonus_gold_level) {
            if(bonus_gold_level < 5)
                bonus_gold_level++;
            PlayerPrefs.SetInt("bonus_gold_level", bonus_gold_level);
        }
    }
    /// <summary>
    /// Sets both bonus upgrades straight to the top level, 5, and saves them, without checking any
    /// currency.
    /// </summary>
    public void inapp_instant_xp_gold()
    {
        bonus_exp_level = 5;
        bonus_gold_level = 5;
        PlayerPrefs.SetInt("bonus_gold_level", bonus_gold_level);
        PlayerPrefs.SetInt("bonus_exp_level", bonus_exp_level);
    }

    /// <summary>
    /// Current effect of an upgrade, read from its value table at the current level; level 0 reads
    /// the first entry.
    /// </summary>
    public int get_value_arcane(arcane value)
    {
        if (value == arcane.life_level)
            return life_level_value[life_level];
        if (value == arcane.mana_q_level)
            return mana_q_level_value[mana_q_level];
        if (value == arcane.mana_stone_q_level)
            return mana_stone_q_level_value[mana_stone_q_level];
        if (value == arcane.mana_stone_slow_level)
            return mana_stone_slow_level_value[mana_stone_slow_level];
        if (value == arcane.bonus_exp_level)
            return bonus_exp_level_value[bonus_exp_level];
        if (value == arcane.bonus_gold_level)
            return bonus_gold_level_value[bonus_gold_level];
        return -1;
    }
    /// <summary>
    /// Effect one level higher, or -1 when the current level is the table's last index. For a
    /// six-entry table, level 5 gives 5 + 1 == 6 and so returns -1.
    /// </summary>
    public int get_value_arcane_next_level(arcane value)
    {
        if (value == arcane.life_level) {
            if(life_level + 1 != life_level_value.Length)
                return life_level_value[life_level + 1];
            else
                return -1;
        }
        if (value == arcane.mana_q_level) {
            if(mana_q_level + 1 != mana_q_level_value.Length)
                return mana_q_level_value[mana_q_level + 1];
            else
                return -1;
        }
        if (value == arcane.mana_stone_q_level) {
            if(mana_stone_q_level + 1 != mana_stone_q_level_value.Length)
                return mana_stone_q_level_value[mana_stone_q_level + 1];
            else
                return -1;
        }
        if (value == arcane.mana_stone_slow_level) {
            if(mana_stone_slow_level + 1 != mana_stone_slow_level_value.Length)
                return mana_stone_slow_level_value[mana_stone_slow_level + 1];
            else
                return -1;
        }
        if (value == arcane.bonus_exp_level) {
            if(bonus_exp_level + 1 != bonus_exp_level_value.Length)
                return bonus_exp_level_value[bonus_exp_level + 1];
            else
                return -1;
        }
        if (value == arcane.bonus_gold_level) {
            if(bonus_gold_level + 1 != bonus_gold_level_value.Length)
                return bonus_gold_level_value[bonus_gold_level + 1];
            else
                return -1;
        }
        return -1;
    }

    /// <summary>
    /// Tries to buy the next level. Gold upgrades go to verif_arcane_buy and ruby ones to
    /// verif_arcane_buy_rubys, each of which takes the price and raises the level on success; false
    /// means nothing changed.
    /// </summary>
    public bool can_buy_arcane(arcane value)
    {
        if (value == arcane.life_level)
            return verif_arcane_buy(value, life_level);
        if (value == arcane.mana_q_level)
            return verif_arcane_buy(value, mana_q_level);
        if (value == arcane.mana_stone_q_level)
            return verif_arcane_buy(value, mana_stone_q_level);
        if (value == arcane.mana_stone_slow_level)
            return verif_arcane_buy(value, mana_stone_slow_level);
        if (value == arcane.bonus_exp_level)
            return verif_arcane_buy_rubys(value, bonus_exp_level);
        if (value == arcane.bonus_gold_level)
            return verif_arcane_buy_rubys(value, bonus_gold_level);
        return false;
    }

    /// <summary>
    /// select is the upgrade's current level, used as the price index, so a level at or past the
    /// end of the table cannot be bought. Gold is taken through player_gold, which saves it, before
    /// the level rises.
    /// </summary>
    bool verif_arcane_buy(arcane value, int select)
    {
        if (select < arcane_price.Length)
        {
            if (arcane_price [select] <= gold)
            {
                player_gold -= arcane_price[select];
                arcane_level_up(value);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as the gold path but against ruby. It subtracts from the field directly, so the
    /// balance is saved only by the explicit SetInt after the level-up.
    /// </summary>
    bool verif_arcane_buy_rubys(arcane value, int select)
    {
        if (select < arcane_price_rubys.Length) {
            if (arcane_price_rubys [select] <= ruby) {
                ruby -= arcane_price_rubys [select];
                arcane_level_up (value);
                PlayerPrefs.SetInt ("ruby", ruby);
                return true;
            }
        }
        return false;
    }


    public enum map
    {
        valley,
        bridge,
        forest,
        cave,
        camp,
        castle,
        boss,
    }

    /// <summary>
    /// Every fifteenth wave from 15 to 90 is a boss stage. Other waves fall in bands of fifteen, so
    /// wave 16 is bridge and wave 44 is forest; every wave from 76 on is castle, so wave 105 is
    /// castle, not boss.
    /// </summary>
    public map curr_stage()
    {
        if (wave == 15 || wave == 30 || wave == 45 || wave == 60 || wave == 75 || wave == 90)
            return map.boss;
        if (wave < 15)
            return map.valley;
        if (wave < 30)
            return map.bridge;
        if (wave < 45)
            return map.forest;
        if (wave < 60)
            return map.cave;
        if (wave < 75)
            return map.camp;
        return map.castle;

    }
    /// <summary>
    /// Scans nbr_wave in order and returns the first threshold at or above the current wave, or -1
    /// if the wave is past all of them. With thresholds {10, 20} and wave 12 it returns 20.
    /// </summary>
    public int get_info_wave()
    {
        for (int i = 0; i < nbr_wave.Length; i++)
        {
            if (wave <= nbr_wave[i])
                return nbr_wave[i];
        }
        return -1;
    }

    /// <summary>
    /// Parses the names written by the spell setters; any other text gives fire.
    /// </summary>
    private spells getValueSpell(string save)
    {
        if (save == "fire")
            return spells.fire;
        if (save == "ice")
            return spells.ice;
        if (save == "energy")
            return spells.energy;
        if (save == "rock")
            return spells.rock;
        if (save == "light")
            return spells.light; 
        if (save == "shadow")
            return spells.shadow; 
        return spells.fire;
    }
    void Start () {

    }
    #region PLAYER_VALUE
    /// <summary>
    /// Selects what get_value_player returns. Only the two-argument overload answers price, and
    /// neither overload answers pseudo, which gives -1.
    /// </summary>
    public enum values
    {
        lvl,
        curr_exp,
        exp_req,
        gold,
        ruby,
        lvl_power,
        lvl_critical,
        lvl_speed,
        wave,
        price,
        pseudo,
        bestscore
    }
    /// <summary>
    /// Most setters below write the new value both to the field and to PlayerPrefs under the
    /// field's key. The bonus properties change only memory, and player_bestscore and
    /// player_tutorial write only under a condition.
    /// </summary>
    public int player_perso
    {
        get
        {
            return perso;
        }
        set
        {
            perso = value;
            PlayerPrefs.SetInt("perso", value);
        }
    }

    public int player_played_normal
    {
        get
        {
            return played_normal;
        }
        set
        {
            played_normal = value;
            PlayerPrefs.SetInt("played_normal", value);
        }
    }
    public int player_played_survival
    {
        get
        {
            return played_survival;
        }
        set
        {
            played_survival = value;
            PlayerPrefs.SetInt("played_survival", value);
        }
    }

    public int player_maximum_mana
    {
        get
        {
            return maximum_mana;
        }
        set
        {
            maximum_mana = value;
            PlayerPrefs.SetInt("maximum_mana", value);
        }
    }

    public int player_maximum_life
    {
        get
        {
            return maximum_life;
        }
        set
        {
            maximum_life = value;
            PlayerPrefs.SetInt("maximum_life", value);
        }
    }

    public int player_lvl_power
    {
        get
        {
            return lvl_power;
        }
        set
        {
            lvl_power = value;
            PlayerPrefs.SetInt("lvl_power", value);
        }
    }
    public int player_lvl_critical
    {
        get
        {
            return lvl_critical;
        }
        set
        {
            lvl_critical = value;
            PlayerPrefs.SetInt("lvl_critical", value);
        }
    }
    public int player_lvl_speed
    {
        get
        {
            return lvl_speed;
        }
        set
        {
            lvl_speed = value;
            PlayerPrefs.SetInt("lvl_speed", value);
        }
    }

    public int player_gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            PlayerPrefs.SetInt("gold", value);
        }
    }
    public int player_ruby
    {
        get
        {
            return ruby;
        }
        set
        {
            ruby = value;
            PlayerPrefs.SetInt("ruby", value);
        }
    }
    public int player_wave
    {
        get
        {
            return wave;
        }
        set
        {
            wave = value;
            PlayerPrefs.SetInt("wave", value);
        }
    }

    public string player_pseudo
    {
        get
        {
            return pseudo; 
        }
        set
        {
            pseudo = value; 
            PlayerPrefs.SetString("pseudo", value);
        }
    }
    public float player_bonus_damage
    {
        get
        {
            return bonus_damage;
        }
        set
        {
            bonus_damage = value;
        }
    }

    public float player_bonus_crit
    {
        get
        {
            return bonus_crit;
        }
        set
        {
            bonus_crit = value;
        }
    }
    public float player_bonus_cast
    {
        get
        {
            return bonus_cast;
        }
        set
        {
            bonus_cast = value;
        }
    }

    public int player_bestscore
    {
        get
        {
            return bestscore; 
        }
        set
        {
            // Only a higher score is kept and saved, so lower or equal values can be assigned
            // without effect.
            if(value > bestscore)
            {
                PlayerPrefs.SetInt("bestscore", value);
                bestscore = value;
            }
        }
    }
    public int player_game
    {
        get
        {
            return nbr_game;
        }
        set
        {
            nbr_game = value;
            PlayerPrefs.SetInt("nbr_game", value);
        }
    }
    public int reset_spells
    {
        get
        {
            return reset;
        }
        set
        {
            reset = value;
            PlayerPrefs.SetInt("reset", value);
        }
    }

    public int game_aff_ads
    {
        get
        {
            return aff_ads;
        }
        set
        {
            aff_ads = value;
            PlayerPrefs.SetInt("aff_ads", value);
        }
    }
    public bool player_tutorial
    {
        get
        {
            return tutorial_finish;
        }
        set
        {
            tutorial_finish = value;
            // Only true is saved. Setting false changes the field for this session only, and the
            // next launch reloads whatever tuto holds.
            if(value)
                PlayerPrefs.SetInt("tuto", 1);
        }
    }
    public int player_level
    {
        get
        {
            return lvl;
        }
        set
        {
            // Values above 30 are ignored, matching the 30 entries of exp_req that
            // get_value_player reads at lvl - 1; there is no lower bound.
            if (value <= 30)
            {
                lvl = value;
                PlayerPrefs.SetInt("lvl", value);
            }
        }
    }
    public spells player_spell_1
    {
        get
        {
            return spell_1;
        }
        set
        {
            spell_1 = value; 
            spell1 = return_spell(spell_1);
            // Stores the enum name so that getValueSpell can read it back, after resolving the
            // prefab in spell1.
            PlayerPrefs.SetString("spell_1", value.ToString());
        }
    }
    public spells player_spell_2
    {
        get
        {
            return spell_2;
        }
        set
        {
            spell_2 = value;
            spell2 = return_spell(spell_2);
            PlayerPrefs.SetString("spell_2", value.ToString());
            // Besides saving, recomputes selected_combo and spell3 from both slots.
            define_combo();
        }
    }
    /// <summary>
    /// Maps an element to its projectile prefab. Rock maps to earthBall, and a value outside the
    /// enum gives null.
    /// </summary>
    public GameObject return_spell(spells s)
    {
        if (s == spells.fire)
        {
            return fireBall;
        }
        if (s == spells.ice)
        {
            return iceBall;
        }
        if (s == spells.energy)
        {
            return energyBall;
        }
        if (s == spells.rock)
        {
            return earthBall;
        }
        if (s == spells.light)
        {
            return lightBall;
        }
        if (s == spells.shadow)
        {
            return shadowBall;
        }
        return null;
    }

    /// <summary>
    /// Unlocks a character by index and saves perso_lock plus the index. It takes no payment
    /// itself, and pos must be inside save_perso.
    /// </summary>
    public void buy_character(int pos)
    {
        PlayerPrefs.SetInt("perso_lock" + (pos), 1);
        save_perso[pos] = true;
    }
   
    public int player_curr_exp
    {
        get
        {
            return curr_exp;
        }
        set
        {
            // Past the threshold, the remainder is passed back through this same setter, so a
            // large gain can cascade into several level-ups. Each pass takes off exp_req for the
            // level in force, raises the level by one before the next pass and sets level_up for
            // the caller to notice.
            if (value >= get_value_player(values.exp_req))
            {
                // Example: at level 1 with 0 exp, setting 250 subtracts 100, moves to level 2 and
                // recurses with 150, which is below 200 and is stored. At level 30 the level
                // setter refuses 31, so further passes keep subtracting 3000 until the rest fits.
                value -= get_value_player(values.exp_req);
                this.player_level++;
                level_up = true;
                this.player_curr_exp = value;
            }
            else
                curr_exp = value;
            // Runs at every depth of the recursion, each time saving the curr_exp left by the
            // innermost pass.
            PlayerPrefs.SetInt("curr_exp", curr_exp);
        }
    }

    /// <summary>
    /// Returns raw stats without bonuses, plus the price of the next point of the stat named by s.
    /// Price is 0 when that stat has reached 30 or s is not power, critical or speed; with
    /// lvl_power 3 it gives 100 + 142 * 3 = 526.
    /// </summary>
    public int get_value_player(values v, values s)
    {
        if (v == values.curr_exp)
            return curr_exp;
        else if (v == values.exp_req)
            return exp_req[lvl - 1];
        else if (v == values.gold)
            return gold;
        else if (v == values.lvl)
            return lvl;
        else if (v == values.lvl_critical)
            return lvl_critical;
        else if (v == values.lvl_power)
            return lvl_power;
        else if (v == values.lvl_speed)
            return lvl_speed;
        else if (v == values.price)
        {
            if (lvl_power < 30 && s == values.lvl_power)
                return price[lvl_power];
            else if (lvl_critical < 30 && s == values.lvl_critical)
                return price[lvl_critical];
            else if (lvl_speed < 30 && s == values.lvl_speed)
                return price[lvl_speed];
            return 0;
            
        }
        else if (v == values.ruby)
            return ruby;
        else if (v == values.wave)
            return wave;
        else
            return -1;
    }
    /// <summary>
    /// Returns effective stats. Power adds the truncated bonus_damage and entry 6 of
    /// value_equip_item_acces, critical adds bonus_crit and entry 7, and the other values are raw.
    /// exp_req is the threshold of the current level, so level 1 gives 100.
    /// </summary>
    public int get_value_player(values v)
    {
        if (v == values.curr_exp)
            return curr_exp;
        else if (v == values.exp_req)
            return exp_req[lvl - 1];
        else if (v == values.gold)
            return gold;
        else if (v == values.lvl)
            return lvl;
        else if (v == values.lvl_critical)
            return lvl_critical + (int)bonus_crit + item_bonus.value_equip_item_acces()[7];
        else if (v == values.lvl_power)
            return lvl_power + (int)bonus_damage + item_bonus.value_equip_item_acces() [6];
        else if (v == values.lvl_speed)
            return lvl_speed;
        else if (v == values.ruby)
            return ruby;
        else if (v == values.wave)
            return wave;
        else if (v == values.bestscore)
            return bestscore;
        return -1;
    }

    /// <summary>
    /// Takes q rubies through player_ruby, which saves the balance, only when the balance covers q,
    /// and returns whether it did.
    /// </summary>
    public bool can_buy_ruby(int q)
    {
        if (q <= this.player_ruby) {
            player_ruby -= q;
            return true;
        }
        return false;
    }
    /// <summary>
    /// A point of power or critical can be bought only while the stat is below the player's level
    /// and its price, read at the stat's current value, fits the gold. At level 5 with power 5 the
    /// purchase is refused whatever the gold; speed and other values give false.
    /// </summary>
    public bool can_buy_values(values value)
    {
        if(value == values.lvl_power)
        {
            if (lvl_power < player_level && price[lvl_power] <= gold)
            {
                player_gold -= price [lvl_power];
                player_lvl_power++;
                return true;
            }
            return false;
        }
        else if (value == values.lvl_critical)
        {
            if (lvl_critical < player_level && price[lvl_critical] <= gold)
            {
                player_gold -= price[lvl_critical];
                player_lvl_critical++;
                 return true;
            }
            return false;
        }
        return false;
    }
#endregion
    /// <summary>
    /// Allocates the six ten-slot flag arrays and fills them from PlayerPrefs; this must happen
    /// before set_value_spells or get_value_spells index them.
    /// </summary>
    private void define_spells()
    {
        tab_fire = new bool[10];
        tab_ice = new bool[10];
        tab_energy = new bool[10];
        tab_rock = new bool[10];
        tab_light = new bool[10];
        tab_shadow = new bool[10];
        this.restore_value_spells(this.tab_fire, spells.fire);
        this.restore_value_spells(this.tab_ice, spells.ice);
        this.restore_value_spells(this.tab_energy, spells.energy);
        this.restore_value_spells(this.tab_rock, spells.rock);
        this.restore_value_spells(this.tab_light, spells.light);
        this.restore_value_spells(this.tab_shadow, spells.shadow);
    }
    private void restore_value_spells(bool[] tab, spells type)
    {
        int save;
        for (int i = 0; i < 10; i++)
        {
            // The key joins the element name and the slot, such as ice4; any nonzero saved value
            // counts as unlocked.
            save = PlayerPrefs.GetInt(string.Empty + type + i, 0);
            if (save == 0)
                tab[i] = false;
            else
                tab[i] = true;
        }
    }
    /// <summary>
    /// tab and type are not checked against each other: the array cleared in memory is tab, while
    /// the keys cleared are those of type.
    /// </summary>
    public void reset_one_value_spells(bool[] tab, spells type)
    {
        for (int i = 0; i < 10; i++)
        {
            tab[i] = false;
            PlayerPrefs.SetInt(string.Empty + type + i, 0);
        }
    }
    public void reset_all_value_spells()
    {
        this.reset_one_value_spells(this.tab_fire, spells.fire);
        this.reset_one_value_spells(this.tab_ice, spells.ice);
        this.reset_one_value_spells(this.tab_energy, spells.energy);
        this.reset_one_value_spells(this.tab_rock, spells.rock);
        this.reset_one_value_spells(this.tab_light, spells.light);
        this.reset_one_value_spells(this.tab_shadow, spells.shadow);
    }
    /// <summary>
    /// Only value 1 sets the in-memory flag and any other value clears it. The raw value is saved
    /// under the same element-and-slot key that restore_value_spells reads, and pos must be 0 to 9.
    /// </summary>
    public void set_value_spells(int pos, spells type, int value)
    {
        if (type == spells.fire)
        {
            if (value == 1)
                tab_fire[pos] = true;
            else
                tab_fire[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
        else if (type == spells.ice)
        {
            if (value == 1)
                tab_ice[pos] = true;
            else
                tab_ice[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
        else if (type == spells.energy)
        {
            if (value == 1)
                tab_energy[pos] = true;
            else
                tab_energy[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
        else if (type == spells.rock)
        {
            if (value == 1)
                tab_rock[pos] = true;
            else
                tab_rock[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
        else if (type == spells.light)
        {
            if (value == 1)
                tab_light[pos] = true;
            else
                tab_light[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
        else if (type == spells.shadow)
        {
            if (value == 1)
                tab_shadow[pos] = true;
            else
                tab_shadow[pos] = false;
            PlayerPrefs.SetInt(string.Empty + type + (pos), value);
        }
    }
    public void get_value_spell_1()
    {
    }
    /// <summary>
    /// Reads the in-memory flag for slot 0 to 9; nothing is read from PlayerPrefs here.
    /// </summary>
    public bool get_value_spells(int pos, spells type)
    {
        if (type == spells.fire)
            return tab_fire[pos];
        else if (type == spells.ice)
            return tab_ice[pos];
        else if (type == spells.energy)
            return tab_energy[pos];
        else if (type == spells.rock)
            return tab_rock[pos];
        else if (type == spells.light)
            return tab_light[pos];
        else if (type == spells.shadow)
            return tab_shadow[pos];
        else
            return false;

    }
    /// <summary>
    /// Resolves both prefabs again, then matches the unordered pair against the fifteen two-element
    /// combinations of the six spells, so fire with ice and ice with fire both give 0. If both
    /// slots hold the same spell, no branch matches and selected_combo keeps its previous value.
    /// </summary>
    void define_combo()
    {

        spell1 = return_spell(spell_1);
        spell2 = return_spell(spell_2);
        if ((spell1 == fireBall && spell2 == iceBall) || (spell1 == iceBall && spell2 == fireBall))
            selected_combo = 0;
        else if ((spell1 == fireBall && spell2 == earthBall) || (spell1 == earthBall && spell2 == fireBall))
            selected_combo = 1;
        else if ((spell1 == fireBall && spell2 == energyBall) || (spell1 == energyBall && spell2 == fireBall))
            selected_combo = 2;
        else if ((spell1 == fireBall && spell2 == shadowBall) || (spell1 == shadowBall && spell2 == fireBall))
            selected_combo = 3;
        else if ((spell1 == fireBall && spell2 == lightBall) || (spell1 == lightBall && spell2 == fireBall))
            selected_combo = 4;
        else if ((spell1 == earthBall && spell2 == iceBall) || (spell1 == iceBall && spell2 == earthBall))
            selected_combo = 5;
        else if ((spell1 == energyBall && spell2 == iceBall) || (spell1 == iceBall && spell2 == energyBall))
            selected_combo = 6;
        else if ((spell1 == shadowBall && spell2 == iceBall) || (spell1 == iceBall && spell2 == shadowBall))
            selected_combo = 7;
        else if ((spell1 == lightBall && spell2 == iceBall) || (spell1 == iceBall && spell2 == lightBall))
            selected_combo = 8;
        else if ((spell1 == energyBall && spell2 == earthBall) || (spell1 == earthBall && spell2 == energyBall))
            selected_combo = 9;
        else if ((spell1 == shadowBall && spell2 == earthBall) || (spell1 == earthBall && spell2 == shadowBall))
            selected_combo = 10;
        else if ((spell1 == lightBall && spell2 == earthBall) || (spell1 == earthBall && spell2 == lightBall))
            selected_combo = 11;
        else if ((spell1 == shadowBall && spell2 == energyBall) || (spell1 == energyBall && spell2 == shadowBall))
            selected_combo = 12;
        else if ((spell1 == lightBall && spell2 == energyBall) || (spell1 == energyBall && spell2 == lightBall))
            selected_combo = 13;
        else if ((spell1 == lightBall && spell2 == shadowBall) || (spell1 == shadowBall && spell2 == lightBall))
            selected_combo = 14;

        // A Combo array shorter than the chosen index falls back to its first entry.
        if (selected_combo < Combo.Length)
            spell3 = Combo [selected_combo];
        else
            spell3 = Combo [0];
    }
    void Update(){
    }
}

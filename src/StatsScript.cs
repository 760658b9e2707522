/*
 * Keeps the player's lifetime game counters as one object that persists across scenes. These cover
 * deaths per monster kind (plain and with ruby), fifteen combo tiers, spells, specials, gold,
 * games played and challenge tallies. Awake loads every counter from PlayerPrefs. After that, each
 * change is written back at once under a key equal to the field's name. Other code reads a counter
 * with stats_get_value, or raises it by one with stats_set_value, which also keeps the two totals
 * in step and then calls quests.refresh. A few counters also have properties that overwrite the
 * value outright and save it.
 */
using UnityEngine;

public class StatsScript : MonoBehaviour
{
	public enum Monsters	{ dirko, quicko, velckro, vaudo, ulto, oyo, liano, torto, glaco, fleco };
	/// <summary>
	/// Selects one counter for stats_get_value and stats_set_value. combo_0 to combo_14 map to
	/// combo indexes 0 to 14. nbr_combo has no field of its own; it reads as the sum of those
	/// fifteen slots.
	/// </summary>
	public enum Value
	{ nbr_dirko_dead, nbr_quicko_dead, nbr_velckro_dead, nbr_vaudo_dead, nbr_ulto_dead, nbr_monsters_dead,
		nbr_dirko_dead_with_ruby, nbr_quicko_dead_with_ruby, nbr_velckro_dead_with_ruby, nbr_vaudo_dead_with_ruby, nbr_monsters_dead_with_ruby,
		combo_0, combo_1, combo_2, combo_3, combo_4, combo_5, combo_6, combo_7, combo_8, combo_9,
		combo_10, combo_11, combo_12, combo_13, combo_14, nbr_combo,
		nbr_spell, nbr_special, rubys_end_game, total_gold, nbr_normal_game, nbr_survival,
		full_mana_stones, only_one_mana_stone, no_ulti, full_life, perfect_wave, rune_mana, miss_target, mana_low,
		avoid_projectiles, catch_projectiles,
		nbr_double_hit, nbr_triple_hit, nbr_quadra_hit, nbr_mega_hit	}

	public int nbr_dirko_dead;
	public int nbr_quicko_dead;
	public int nbr_velckro_dead;
	public int nbr_vaudo_dead;
	public int nbr_ulto_dead;
	/// <summary>
	/// Running total that stats_set_value raises together with the dirko, quicko, velckro and vaudo
	/// counts; nbr_ulto_dead does not feed it.
	/// </summary>
	public int nbr_monsters_dead;
	public int nbr_dirko_dead_with_ruby;
	public int nbr_quicko_dead_with_ruby;
	public int nbr_velckro_dead_with_ruby;
	public int nbr_vaudo_dead_with_ruby;
	/// <summary>
	/// Running total that stats_set_value raises together with any of the four with-ruby counts.
	/// </summary>
	public int nbr_monsters_dead_with_ruby;
	/// <summary>
	/// Fifteen per-tier tallies, created in Awake and saved under keys combo_0 to combo_14. Every
	/// index used here is fixed at 0 to 14, so the array must keep length 15.
	/// </summary>
	public int[] combo;
	public int nbr_combo;
	public int nbr_spell;
	public int nbr_special;
	public int rubys_end_game;
	public int total_gold;
	public int nbr_normal_game;
	public int nbr_survival;
	// Stats for success and challenges
	public int full_mana_stones;
	public int only_one_mana_stone;
	public int no_ulti;
	public int full_life;
	public int perfect_wave;
	public int rune_mana;
	public int miss_target;
	public int mana_low;
	public int avoid_projectiles;
	public int catch_projectiles;
	public int nbr_double_hit;
	public int nbr_triple_hit;
	public int nbr_quadra_hit;
	public int nbr_mega_hit;

	/// <summary>
	/// Looked up once in Awake and called at the end of every stats_set_value. If no object named
	/// __Quests with a QuestsScript exists, Awake throws at the lookup.
	/// </summary>
	QuestsScript quests;

	/// <summary>
	/// Order matters: the quests link is found first. This object is destroyed when it is not the
	/// one GameObject.Find returns for __Stats. It is then marked to survive scene loads, and every
	/// counter is reloaded, with 0 for any key never saved.
	/// </summary>
	void Awake()
	{
		quests = GameObject.Find ("__Quests").GetComponent<QuestsScript> ();

		if(GameObject.Find("__Stats") != this.gameObject)
			DestroyObject(gameObject);
		
		DontDestroyOnLoad (transform.gameObject);
		
		nbr_dirko_dead = PlayerPrefs.GetInt("nbr_dirko_dead", 0);
		nbr_quicko_dead = PlayerPrefs.GetInt("nbr_quicko_dead", 0);
		nbr_velckro_dead = PlayerPrefs.GetInt("nbr_velckro_dead", 0);
		nbr_vaudo_dead = PlayerPrefs.GetInt("nbr_vaudo_dead", 0);
		nbr_ulto_dead = PlayerPrefs.GetInt("nbr_ulto_dead", 0);
		nbr_monsters_dead = PlayerPrefs.GetInt("nbr_monsters_dead", 0);
		nbr_dirko_dead_with_ruby = PlayerPrefs.GetInt("nbr_dirko_dead_with_ruby", 0);
		nbr_quicko_dead_with_ruby = PlayerPrefs.GetInt("nbr_quicko_dead_with_ruby", 0);
		nbr_velckro_dead_with_ruby = PlayerPrefs.GetInt("nbr_velckro_dead_with_ruby", 0);
		nbr_vaudo_dead_with_ruby = PlayerPrefs.GetInt("nbr_vaudo_dead_with_ruby", 0);
		nbr_monsters_dead_with_ruby = PlayerPrefs.GetInt("nbr_monsters_dead_with_ruby", 0);
		// Allocated here rather than at declaration, so both accessors need Awake to have run
		// first. Keys are built as combo_ plus the index, for example combo_3 for index 3.
		combo = new int[15];
		for(int i = 0; i < combo.Length; i++)
			combo[i] = PlayerPrefs.GetInt("combo_" + i, 0);
		nbr_spell = PlayerPrefs.GetInt("nbr_spell", 0);
		nbr_special = PlayerPrefs.GetInt("nbr_special", 0);
		rubys_end_game = PlayerPrefs.GetInt("rubys_end_game", 0);
		total_gold = PlayerPrefs.GetInt("total_gold", 0);
		nbr_normal_game = PlayerPrefs.GetInt("nbr_normal_game", 0);
		nbr_survival = PlayerPrefs.GetInt("nbr_survival", 0);
		nbr_double_hit = PlayerPrefs.GetInt("nbr_double_hit", 0);
		nbr_triple_hit = PlayerPrefs.GetInt("nbr_triple_hit", 0);
		nbr_quadra_hit = PlayerPrefs.GetInt("nbr_quadra_hit", 0);
		nbr_mega_hit = PlayerPrefs.GetInt("nbr_mega_hit", 0);
		// Stats for success and challenges
		full_mana_stones = PlayerPrefs.GetInt("full_mana_stones", 0);
		only_one_mana_stone = PlayerPrefs.GetInt("only_one_mana_stone", 0);
		no_ulti = PlayerPrefs.GetInt("no_ulti", 0);
		full_life = PlayerPrefs.GetInt("full_life", 0);
		perfect_wave = PlayerPrefs.GetInt("perfect_wave", 0);
		rune_mana = PlayerPrefs.GetInt("rune_mana", 0);
		miss_target = PlayerPrefs.GetInt("miss_target", 0);
		mana_low = PlayerPrefs.GetInt("mana_low", 0);
		avoid_projectiles = PlayerPrefs.GetInt("avoid_projectiles", 0);
		catch_projectiles = PlayerPrefs.GetInt("catch_projectiles", 0);
		}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tests v against each Value member in turn and returns the matching field. A value that
	/// matches none, such as an integer cast outside the enum, yields 0.
	/// </summary>
	public int stats_get_value(Value v)
	{
		if(v == Value.nbr_dirko_dead)
			return (nbr_dirko_dead);
		if(v == Value.nbr_quicko_dead)
			return (nbr_quicko_dead);
		if(v == Value.nbr_velckro_dead)
			return (nbr_velckro_dead);
		if(v == Value.nbr_vaudo_dead)
			return (nbr_vaudo_dead);
		if(v == Value.nbr_ulto_dead)
			return (nbr_ulto_dead);
		if(v == Value.nbr_monsters_dead)
			return (nbr_monsters_dead);
		if(v == Value.nbr_dirko_dead_with_ruby)
			return (nbr_dirko_dead_with_ruby);
		if(v == Value.nbr_quicko_dead_with_ruby)
			return (nbr_quicko_dead_with_ruby);
		if(v == Value.nbr_velckro_dead_with_ruby)
			return (nbr_velckro_dead_with_ruby);
		if(v == Value.nbr_vaudo_dead_with_ruby)
			return (nbr_vaudo_dead_with_ruby);
		if(v == Value.nbr_monsters_dead_with_ruby)
			return (nbr_monsters_dead_with_ruby);
		if(v == Value.combo_0)
			return (combo[0]);
		if(v == Value.combo_1)
			return (combo[1]);
		if(v == Value.combo_2)
			return (combo[2]);
		if(v == Value.combo_3)
			return (combo[3]);
		if(v == Value.combo_4)
			return (combo[4]);
		if(v == Value.combo_5)
			return (combo[5]);
		if(v == Value.combo_6)
			return (combo[6]);
		if(v == Value.combo_7)
			return (combo[7]);
		if(v == Value.combo_8)
			return (combo[8]);
		if(v == Value.combo_9)
			return (combo[9]);
		if(v == Value.combo_10)
			return (combo[10]);
		if(v == Value.combo_11)
			return (combo[11]);
		if(v == Value.combo_12)
			return (combo[12]);
		if(v == Value.combo_13)
			return (combo[13]);
		if(v == Value.combo_14)
			return (combo[14]);
		// Summed on every call rather than stored. If combo holds 2 at index 0, 1 at index 5 and 0
		// elsewhere, the result is 3.
		if(v == Value.nbr_combo)
			return (combo[0] + combo[1] + combo[2] + combo[3] + combo[4] + combo[5] + combo[6] + combo[7] + combo[8] + combo[9] +
				combo[10] + combo[11] + combo[12] + combo[13] + combo[14]);
		if(v == Value.nbr_spell)
			return (nbr_spell);
		if(v == Value.nbr_special)
			return (nbr_special);
		if(v == Value.rubys_end_game)
			return (rubys_end_game);
		if(v == Value.total_gold)
			return (total_gold);
		if(v == Value.nbr_normal_game)
			return (nbr_normal_game);
		if(v == Value.nbr_survival)
			return (nbr_survival);
		if(v == Value.full_mana_stones)
			return (full_mana_stones);
		if(v == Value.only_one_mana_stone)
			return (only_one_mana_stone);
		if(v == Value.no_ulti)
			return (no_ulti);
		if(v == Value.full_life)
			return (full_life);
		if(v == Value.perfect_wave)
			return (perfect_wave);
		if(v == Value.rune_mana)
			return (rune_mana);
		if(v == Value.miss_target)
			return (miss_target);
		if(v == Value.mana_low)
			return (mana_low);
		if(v == Value.avoid_projectiles)
			return (avoid_projectiles);
		if(v == Value.catch_projectiles)
			return (catch_projectiles);
		if(v == Value.nbr_double_hit)
			return (nbr_double_hit);
		if(v == Value.nbr_triple_hit)
			return (nbr_triple_hit);
		if(v == Value.nbr_quadra_hit)
			return (nbr_quadra_hit);
		if(v == Value.nbr_mega_hit)
			return (nbr_mega_hit);
		return (0);
	}

	/// <summary>
	/// Adds exactly one to the chosen counter and saves it at once under its own key. A rise of
	/// more than one goes through the matching property, where one exists. Always returns 0.
	/// </summary>
	public int stats_set_value(Value v)
	{
		if(v == Value.nbr_dirko_dead)
		{
			nbr_dirko_dead++;
			PlayerPrefs.SetInt("nbr_dirko_dead", nbr_dirko_dead);
		}
		else if(v == Value.nbr_quicko_dead)
		{
			nbr_quicko_dead++;
			PlayerPrefs.SetInt("nbr_quicko_dead", nbr_quicko_dead);
		}
		else if(v == Value.nbr_velckro_dead)
		{
			nbr_velckro_dead++;
			PlayerPrefs.SetInt("nbr_velckro_dead", nbr_velckro_dead);
		}
		else if(v == Value.nbr_vaudo_dead)
		{
			nbr_vaudo_dead++;
			PlayerPrefs.SetInt("nbr_vaudo_dead", nbr_vaudo_dead);
		}
		else if(v == Value.nbr_ulto_dead)
		{
			nbr_ulto_dead++;
			PlayerPrefs.SetInt("nbr_ulto_dead", nbr_ulto_dead);
		}
		else if(v == Value.nbr_dirko_dead_with_ruby)
		{
			nbr_dirko_dead_with_ruby++;
			PlayerPrefs.SetInt("nbr_dirko_dead_with_ruby", nbr_dirko_dead_with_ruby);
		}
		else if(v == Value.nbr_quicko_dead_with_ruby)
		{
			nbr_quicko_dead_with_ruby++;
			PlayerPrefs.SetInt("nbr_quicko_dead_with_ruby", nbr_quicko_dead_with_ruby);
		}
		else if(v == Value.nbr_velckro_dead_with_ruby)
		{
			nbr_velckro_dead_with_ruby++;
			PlayerPrefs.SetInt("nbr_velckro_dead_with_ruby", nbr_velckro_dead_with_ruby);
		}
		else if(v == Value.nbr_vaudo_dead_with_ruby)
		{
			nbr_vaudo_dead_with_ruby++;
			PlayerPrefs.SetInt("nbr_vaudo_dead_with_ruby", nbr_vaudo_dead_with_ruby);
		}
		// A separate check outside the first chain: any with-ruby kind also raises the ruby total.
		// For example, nbr_dirko_dead_with_ruby moves both that count and
		// nbr_monsters_dead_with_ruby by one.
		if(v == Value.nbr_dirko_dead_with_ruby || v == Value.nbr_quicko_dead_with_ruby ||
			v == Value.nbr_vaudo_dead_with_ruby || v == Value.nbr_velckro_dead_with_ruby)
		{
			nbr_monsters_dead_with_ruby++;
			PlayerPrefs.SetInt("nbr_monsters_dead_with_ruby", nbr_monsters_dead_with_ruby);
		}
		// Starts a second if/else chain: the four plain death kinds raise nbr_monsters_dead, and
		// only other values reach the branches below. Passing nbr_monsters_dead,
		// nbr_monsters_dead_with_ruby or nbr_combo changes no counter. nbr_ulto_dead and the
		// with-ruby kinds also pass through this chain without a further match.
		if(v == Value.nbr_dirko_dead || v == Value.nbr_quicko_dead || v == Value.nbr_vaudo_dead || v == Value.nbr_velckro_dead)
		{
			nbr_monsters_dead++;
			PlayerPrefs.SetInt("nbr_monsters_dead", nbr_monsters_dead);
		}
		else if(v == Value.combo_0)
		{
			combo[0]++;
			PlayerPrefs.SetInt("combo_0", combo[0]);
		}
		else if(v == Value.combo_1)
		{
			combo[1]++;
			PlayerPrefs.SetInt("combo_1", combo[1]);
		}
		else if(v == Value.combo_2)
		{
			combo[2]++;
			PlayerPrefs.SetInt("combo_2", combo[2]);
		}
		else if(v == Value.combo_3)
		{
			combo[3]++;
			PlayerPrefs.SetInt("combo_3", combo[3]);
		}
		else if(v == Value.combo_4)
		{
			combo[4]++;
			PlayerPrefs.SetInt("combo_4", combo[4]);
		}
		else if(v == Value.combo_5)
		{
			combo[5]++;
			PlayerPrefs.SetInt("combo_5", combo[5]);
		}
		else if(v == Value.combo_6)
		{
			combo[6]++;
			PlayerPrefs.SetInt("combo_6", combo[6]);
		}
		else if(v == Value.combo_7)
		{
			combo[7]++;
			PlayerPrefs.SetInt("combo_7", combo[7]);
		}
		else if(v == Value.combo_8)
		{
			combo[8]++;
			PlayerPrefs.SetInt("combo_8", combo[8]);
		}
		else if(v == Value.combo_9)
		{
			combo[9]++;
			PlayerPrefs.SetInt("combo_9", combo[9]);
		}
		else if(v == Value.combo_10)
		{
			combo[10]++;
			PlayerPrefs.SetInt("combo_10", combo[10]);
		}
		else if(v == Value.combo_11)
		{
			combo[11]++;
			PlayerPrefs.SetInt("combo_11", combo[11]);
		}
		else if(v == Value.combo_12)
		{
			combo[12]++;
			PlayerPrefs.SetInt("combo_12", combo[12]);
		}
		else if(v == Value.combo_13)
		{
			combo[13]++;
			PlayerPrefs.SetInt("combo_13", combo[13]);
		}
		else if(v == Value.combo_14)
		{
			combo[14]++;
			PlayerPrefs.SetInt("combo_14", combo[14]);
		}
		else if(v == Value.nbr_spell)
		{
			nbr_spell++;
			PlayerPrefs.SetInt("nbr_spell", nbr_spell);
		}
		else if(v == Value.nbr_special)
		{
			nbr_special++;
			PlayerPrefs.SetInt("nbr_special", nbr_special);
		}
		else if(v == Value.rubys_end_game)
		{
			rubys_end_game++;
			PlayerPrefs.SetInt("rubys_end_game", rubys_end_game);
		}
		else if(v == Value.total_gold)
		{
			total_gold++;
			PlayerPrefs.SetInt("total_gold", total_gold);
		}
		else if(v == Value.nbr_normal_game)
		{
			nbr_normal_game++;
			PlayerPrefs.SetInt("nbr_normal_game", nbr_normal_game);
		}
		else if(v == Value.nbr_survival)
		{
			nbr_survival++;
			PlayerPrefs.SetInt("nbr_survival", nbr_survival);
		}
		else if(v == Value.full_mana_stones)
		{
			full_mana_stones++;
			PlayerPrefs.SetInt("full_mana_stones", full_mana_stones);
		}
		else if(v == Value.only_one_mana_stone)
		{
			only_one_mana_stone++;
			PlayerPrefs.SetInt("only_one_mana_stone", only_one_mana_stone);
		}
		else if(v == Value.no_ulti)
		{
			no_ulti++;
			PlayerPrefs.SetInt("no_ulti", no_ulti);
		}
		else if(v == Value.full_life)
		{
			full_life++;
			PlayerPrefs.SetInt("full_life", full_life);
		}
		else if(v == Value.perfect_wave)
		{
			perfect_wave++;
			PlayerPrefs.SetInt("perfect_wave", perfect_wave);
		}
		else if(v == Value.rune_mana)
		{
			rune_mana++;
			PlayerPrefs.SetInt("rune_mana", rune_mana);
		}
		else if(v == Value.miss_target)
		{
			miss_target++;
			PlayerPrefs.SetInt("miss_target", miss_target);
		}
		else if(v == Value.mana_low)
		{
			mana_low++;
			PlayerPrefs.SetInt("mana_low", mana_low);
		}
		else if(v == Value.avoid_projectiles)
		{
			avoid_projectiles++;
			PlayerPrefs.SetInt("avoid_projectiles", avoid_projectiles);
		}
		else if(v == Value.catch_projectiles)
		{
			catch_projectiles++;
			PlayerPrefs.SetInt("catch_projectiles", catch_projectiles);
		}
		else if(v == Value.nbr_double_hit)
		{
			nbr_double_hit++;
			PlayerPrefs.SetInt("nbr_double_hit", nbr_double_hit);
		}
		else if(v == Value.nbr_triple_hit)
		{
			nbr_triple_hit++;
			PlayerPrefs.SetInt("nbr_triple_hit", nbr_triple_hit);
		}
		else if(v == Value.nbr_quadra_hit)
		{
			nbr_quadra_hit++;
			PlayerPrefs.SetInt("nbr_quadra_hit", nbr_quadra_hit);
		}
		else if(v == Value.nbr_mega_hit)
		{
			nbr_mega_hit++;
			PlayerPrefs.SetInt("nbr_mega_hit", nbr_mega_hit);
		}
		// Runs on every call, even when no branch matched v.
		quests.refresh ();
		return (0);
	}

	/// <summary>
	/// Replaces the counter outright and saves it. Unlike stats_set_value, it does not call
	/// quests.refresh.
	/// </summary>
	public int stats_nbr_spell
	{
		set
		{
			nbr_spell = value;
			PlayerPrefs.SetInt("nbr_spell", value);
		}
		get
		{
			return (nbr_spell);
		}
	}

	/// <summary>
	/// Same pattern as stats_nbr_spell: assignment overwrites the field and PlayerPrefs together,
	/// and the getter only reads the field.
	/// </summary>
	public int stats_nbr_special
	{
		set
		{
			nbr_special = value;
			PlayerPrefs.SetInt("nbr_special", value);
		}
		get
		{
			return (nbr_special);
		}
	}

	/// <summary>
	/// Gold grows by whole amounts here, since stats_set_value adds only one. A gain of 50 is
	/// written as stats_total_gold = stats_total_gold + 50.
	/// </summary>
	public int stats_total_gold
	{
		set
		{
			total_gold = value;
			PlayerPrefs.SetInt("total_gold", value);
		}
		get
		{
			return (total_gold);
		}
	}
	/// <summary>
	/// Overwrites and saves the games-played count. Any value, including a negative one, is stored
	/// as given.
	/// </summary>
	public int stats_nbr_normal_game
	{
		set
		{
			nbr_normal_game = value;
			PlayerPrefs.SetInt("nbr_normal_game", value);
		}
		get
		{
			return (nbr_normal_game);
		}
	}
	/// <summary>
	/// Same overwrite-and-save pattern, for nbr_survival.
	/// </summary>
	public int stats_nbr_survival
	{
		set
		{
			nbr_survival = value;
			PlayerPrefs.SetInt("nbr_survival", value);
		}
		get
		{
			return (nbr_survival);
		}
	}
	/// <summary>
	/// Each assignment writes PlayerPrefs, even when the value is unchanged.
	/// </summary>
	public int stats_nbr_double_hit
	{
		set
		{
			nbr_double_hit = value;
			PlayerPrefs.SetInt("nbr_double_hit", value);
		}
		get
		{
			return (nbr_double_hit);
		}
	}
	/// <summary>
	/// Same overwrite-and-save pattern, for nbr_triple_hit.
	/// </summary>
	public int stats_nbr_triple_hit
	{
		set
		{
			nbr_triple_hit = value;
			PlayerPrefs.SetInt("nbr_triple_hit", value);
		}
		get
		{
			return (nbr_triple_hit);
		}
	}
	/// <summary>
	/// Same overwrite-and-save pattern, for nbr_quadra_hit.
	/// </summary>
	public int stats_nbr_quadra_hit
	{
		set
		{
			nbr_quadra_hit = value;
			PlayerPrefs.SetInt("nbr_quadra_hit", value);
		}
		get
		{
			return (nbr_quadra_hit);
		}
	}
	/// <summary>
	/// Same overwrite-and-save pattern, for nbr_mega_hit. As with the other properties, no quests
	/// refresh follows.
	/// </summary>
	public int stats_nbr_mega_hit
	{
		set
		{
			nbr_mega_hit = value;
			PlayerPrefs.SetInt("nbr_mega_hit", value);
		}
		get
		{
			return (nbr_mega_hit);
		}
	}
}

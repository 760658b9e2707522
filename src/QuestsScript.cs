using UnityEngine;

/// <summary>
/// Three quest slots, each a list of StatsScript counters to reach, kept across scenes like
/// StatsScript. quest_1..3 is the quest each slot is on (1 to max_quest; past max_quest the slot is
/// done), saved in PlayerPrefs. refresh reads the counters after every change.
/// </summary>
public class QuestsScript : MonoBehaviour {

	public string string_quest_1;
	public string string_quest_2;
	public string string_quest_3;
	public bool quest_1_finish;
	public bool quest_2_finish;
	public bool value_quest_3_finish;
	public int quest_1;
	public int quest_2;
	public int quest_3;
	public int max_quest = 5;

	private StatsScript stats;

	// The counter, goal and text of each slot's quests, in order.
	private StatsScript.Value[][] quest_value = new StatsScript.Value[][] {
		new StatsScript.Value[] { StatsScript.Value.nbr_monsters_dead, StatsScript.Value.nbr_monsters_dead, StatsScript.Value.nbr_monsters_dead, StatsScript.Value.nbr_monsters_dead_with_ruby, StatsScript.Value.nbr_monsters_dead },
		new StatsScript.Value[] { StatsScript.Value.nbr_spell, StatsScript.Value.nbr_special, StatsScript.Value.nbr_spell, StatsScript.Value.nbr_combo, StatsScript.Value.nbr_special },
		new StatsScript.Value[] { StatsScript.Value.full_life, StatsScript.Value.nbr_double_hit, StatsScript.Value.rune_mana, StatsScript.Value.only_one_mana_stone, StatsScript.Value.nbr_mega_hit }
	};
	private int[][] quest_goal = new int[][] {
		new int[] { 10, 50, 150, 20, 500 },
		new int[] { 20, 10, 300, 10, 100 },
		new int[] { 3, 10, 5, 1, 5 }
	};
	private string[][] quest_text = new string[][] {
		new string[] { "Kill 10 monsters", "Kill 50 monsters", "Kill 150 monsters", "Kill 20 stone carriers", "Kill 500 monsters" },
		new string[] { "Cast 20 spells", "Cast 10 special shots", "Cast 300 spells", "Cast 10 ultimates", "Cast 100 special shots" },
		new string[] { "End 3 waves with full life", "Land 10 double hits", "Stand in 5 mana sources", "End a wave with one mana stone left", "Land 5 mega hits" }
	};

	void Awake () {
		// Only the object named __Quests is kept; a copy from a reloaded scene removes itself at
		// the end of the frame.
		if (GameObject.Find("__Quests") != gameObject) {
			DestroyObject(gameObject);
		}
		DontDestroyOnLoad(transform.gameObject);
		quest_1 = PlayerPrefs.GetInt("quest_1", 1);
		quest_2 = PlayerPrefs.GetInt("quest_2", 1);
		quest_3 = PlayerPrefs.GetInt("quest_3", 1);
	}

	// The counters are loaded in StatsScript.Awake, so the first reading waits for Start.
	void Start () {
		refresh();
	}

	public void refresh () {
		if (stats == null) {
			stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
		}
		string_quest_1 = quest_string(0, quest_1);
		string_quest_2 = quest_string(1, quest_2);
		string_quest_3 = quest_string(2, quest_3);
		quest_1_finish = is_finish(0, quest_1);
		quest_2_finish = is_finish(1, quest_2);
		value_quest_3_finish = is_finish(2, quest_3);
	}

	bool is_finish (int slot, int quest) {
		return quest <= max_quest && stats.stats_get_value(quest_value[slot][quest - 1]) >= quest_goal[slot][quest - 1];
	}

	// e.g. "Kill 10 monsters (4/10)"; a slot past its last quest shows nothing.
	string quest_string (int slot, int quest) {
		if (quest > max_quest) {
			return string.Empty;
		}
		int goal = quest_goal[slot][quest - 1];
		int value = stats.stats_get_value(quest_value[slot][quest - 1]);
		return quest_text[slot][quest - 1] + " (" + (value < goal ? value : goal) + "/" + goal + ")";
	}

	/// <summary>
	/// Counts the finished quests and moves each finished slot on to its next quest (after the
	/// last one the slot is done), saved at once.
	/// </summary>
	public int nbr_quest_valid () {
		int count = 0;
		if (quest_1_finish) {
			count++;
			quest_1++;
			PlayerPrefs.SetInt("quest_1", quest_1);
		}
		if (quest_2_finish) {
			count++;
			quest_2++;
			PlayerPrefs.SetInt("quest_2", quest_2);
		}
		if (value_quest_3_finish) {
			count++;
			quest_3++;
			PlayerPrefs.SetInt("quest_3", quest_3);
		}
		refresh();
		return count;
	}
}

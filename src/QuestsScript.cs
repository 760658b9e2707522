using UnityEngine;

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
	public int max_quest;

	public void refresh () {
	}

	public int nbr_quest_valid () {
		return 0;
	}
}

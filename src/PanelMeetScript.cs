using UnityEngine;

public class PanelMeetScript : MonoBehaviour {

	public void define_enemy (StatsScript.Monsters monster) {
	}
}

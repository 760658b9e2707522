using UnityEngine;

public class ScoreScript : MonoBehaviour {

	public void hit_on () {
	}

	public void reset_multiplicator () {
	}

	public int get_score () {
		return 0;
	}
}

using UnityEngine;

/// <summary>
/// The score of a round, on "survival_scr": each hit scores the current multiplier, every
/// hits_by_level hits in a row raise it by one, and a hit on the player sets it back to 1.
/// </summary>
public class ScoreScript : MonoBehaviour {

	public UILabel label_score;
	public int hits_by_level = 10;
	private int score;
	private int multiplicator = 1;
	private int hits;

	public void hit_on () {
		score += multiplicator;
		hits++;
		// e.g. with 10: hits 1 to 10 score 1 each, hits 11 to 20 score 2 each.
		if (hits % hits_by_level == 0) {
			multiplicator++;
		}
		label_score.text = score + " x" + multiplicator;
	}

	public void reset_multiplicator () {
		multiplicator = 1;
		hits = 0;
		label_score.text = score + " x" + multiplicator;
	}

	public int get_score () {
		return score;
	}
}

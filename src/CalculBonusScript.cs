using UnityEngine;

public class CalculBonusScript : MonoBehaviour {

	public int exp_bonus_level (int level) {
		return 0;
	}
}

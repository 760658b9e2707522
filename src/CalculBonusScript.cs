using UnityEngine;

public class CalculBonusScript : MonoBehaviour {

	/// <summary>
	/// The experience a wave gives at that player level: 40 at level 1, 60 at level 5, 185 at 30.
	/// </summary>
	public int exp_bonus_level (int level) {
		return 35 + 5 * level;
	}
}

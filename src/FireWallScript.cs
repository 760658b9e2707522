using UnityEngine;
using System.Collections;

/// <summary>
/// Fire + electricity ultimate: a wall of fire and lightning that rises across the way ahead of the
/// arm (its collider stands forward of it) for 5 s. Each living monster that crosses it is shocked,
/// stunned a second, and burnt by a hit. Nobody sets a crit for it. It hides by itself, ready to be
/// cast again.
/// </summary>
public class FireWallScript : MonoBehaviour {

	public float damage = 30;
	public float duration = 5;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		StartCoroutine(active_false());
	}

	void OnTriggerEnter (Collider other) {
		if (other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			other.GetComponent<EnemyScript>().stun(1);
			other.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(duration);
		gameObject.SetActive(false);
	}
}

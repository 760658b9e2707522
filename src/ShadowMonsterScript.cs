using UnityEngine;
using System.Collections;

/// <summary>
/// Shadow + ice ultimate: a shadow monster that runs forward through the monsters. Each living
/// monster it attacks freezes and takes a hit, doubled on a crit, and if it lives it is weakened,
/// taking 50% more damage for 7 s (EnemyScript.increase_damage_receive). It hides by itself after
/// 3 s, ready to be cast again.
/// </summary>
public class ShadowMonsterScript : MonoBehaviour {

	public bool crit;
	public float speed = 15;
	public float damage = 30;
	public float frost_duration = 4;

	private bool ready;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		ready = true;
		StartCoroutine(active_false());
	}

	void Update () {
		// ButtonWScript turns it to the arm's rotation after setReady, before this first Update.
		if (ready)
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void OnTriggerEnter (Collider other) {
		EnemyScript enemy = other.GetComponent<EnemyScript>();
		if (ready && enemy && !enemy.is_dead)
		{
			enemy.frost(frost_duration);
			other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			other.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
			if (!enemy.is_dead)
				enemy.increase_damage_receive(0.5f);
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(3);
		ready = false;
		gameObject.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Fire + light ultimate: a beam of burning light that pierces forward through the monsters. Each
/// living monster in its way takes a hit, doubled on a crit, and if it lives it is marked: its next
/// hit takes a quarter of the beam's damage more (EnemyScript.receive_mark). It hides by itself
/// after 1 s, ready to be cast again.
/// </summary>
public class KameaScript : MonoBehaviour {

	public bool crit;
	public float speed = 80;
	public float damage = 60;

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
			other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			other.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
			if (!enemy.is_dead)
				enemy.receive_mark(damage / 4);
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(1);
		ready = false;
		gameObject.SetActive(false);
	}
}

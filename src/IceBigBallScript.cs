using UnityEngine;
using System.Collections;

/// <summary>
/// Fire + ice ultimate: a huge ball that rolls forward through the monsters. Each living monster
/// it meets freezes and takes a hit, doubled on a crit; the ball goes on and hides by itself
/// after 2 s, ready to be cast again.
/// </summary>
public class IceBigBallScript : MonoBehaviour {

	public bool crit;
	public float speed = 25;
	public float damage = 40;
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
		if (ready && other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			other.GetComponent<EnemyScript>().frost(frost_duration);
			other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			other.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(2);
		ready = false;
		gameObject.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// A taunt: aggro_ae draws the living monsters within size_taunt to it (EnemyScript.aggro: they
/// stop and face it) for time_taunt seconds, then lets them go (resume) and hides. The earth ball's
/// crit sets one on the monster struck. As the electricity + earth ultimate, setReady sets the trap
/// distance ahead and shocks the monsters it holds each second: stunned half a second and hit.
/// Nobody sets a crit for it.
/// </summary>
public class TrapScript : MonoBehaviour {

	public float size_taunt;
	public float time_taunt = 5;
	public float damage = 15;
	public float distance = 23;

	private Collider[] taunted = new Collider[0];

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		// ButtonWScript leaves its rotation alone: it is set ahead the way the player faces the
		// portal.
		transform.position += transform.forward * distance;
		aggro_ae();
		StartCoroutine(shock());
	}

	public void aggro_ae () {
		// A new taunt first lets the last one's monsters go, then takes those around it now.
		release();
		StopCoroutine("end_taunt");
		taunted = Physics.OverlapSphere(transform.position, size_taunt, 256); // 256 == enemy
		foreach (Collider c in taunted)
		{
			if (c.GetComponent<EnemyScript>())
				c.GetComponent<EnemyScript>().aggro(gameObject);
		}
		StartCoroutine("end_taunt");
	}

	IEnumerator shock () {
		// A shock each second while it holds them, the last one before it lets them go.
		for (int i = 0; i < time_taunt - 1; i++)
		{
			yield return new WaitForSeconds(1);
			foreach (Collider c in taunted)
			{
				EnemyScript enemy = c.GetComponent<EnemyScript>();
				if (enemy && !enemy.is_dead && enemy.target == gameObject)
				{
					enemy.stun(0.5f);
					c.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	IEnumerator end_taunt () {
		yield return new WaitForSeconds(time_taunt);
		release();
		gameObject.SetActive(false);
	}

	/// <summary>Only the monsters still held by this taunt resume their way; a reused one has a new target.</summary>
	void release () {
		foreach (Collider c in taunted)
		{
			if (c.GetComponent<EnemyScript>() && c.GetComponent<EnemyScript>().target == gameObject)
				c.GetComponent<EnemyScript>().resume();
		}
	}
}

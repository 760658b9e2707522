/*
 * Applies the ice-spell upgrades once in Awake. Each explode call then queries enemies in the
 * collider's radius, plays both particle systems, and schedules deactivation 1.5 s later. Each
 * enemy found takes damage (doubled on a crit), is frozen, and may be stunned depending on
 * upgrades and its life. A kill places the next pool_effect entry on the enemy, handing it this
 * enemy's freeze time, and pos_effect wraps so the oldest entry is reused.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Damages and freezes every enemy within its sphere collider's radius. Kills may drop pooled frost
/// areas or ice cubes.
/// </summary>
public class IceBallExplosionScript : MonoBehaviour {

	public GameObject frost_area;
	public float damage;
	public bool crit;
	public float frost_duration;
	public GameObject IceCube;
	private GameSettingsScript settings;
	private Collider[] collider;

	public GameObject[] pool_effect;
	public int pos_effect = 0;

	private ParticleSystem particles_emitter;
	private ParticleSystem particles_emitter2;

	void  Awake () {
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		// Example: radius 4 with upgrades 2 and 7 becomes 4*1.3*1.3 = 6.76; crit counts only as it
		// stands when Awake runs.
		if (settings.get_value_spells(2, GameSettingsScript.spells.ice))
		{
			GetComponent<SphereCollider>().radius *= 1.3f;
		}
		if (settings.get_value_spells(3, GameSettingsScript.spells.ice))
		{
			frost_duration *= 1.5f;
		}
		if (crit && settings.get_value_spells(7, GameSettingsScript.spells.ice))
		{
			GetComponent<SphereCollider>().radius *= 1.3f;
		}
		particles_emitter = transform.Find ("Particles").GetComponent<ParticleSystem>();
		particles_emitter2 = transform.Find ("Particles2").GetComponent<ParticleSystem>();
	}

	void  Start () {
	
	}

	public void explode () {
		// Uses the collider radius, which already includes the upgrades.
		collider = Physics.OverlapSphere(transform.position, GetComponent<SphereCollider>().radius, 256); // 256 == enemy
		particles_emitter.Play();
		particles_emitter2.Play();

		foreach (Collider c in collider){
			damage_collider(c, damage);
		}

		StartCoroutine(set_active_false());
	}

	IEnumerator set_active_false () {
		yield return new WaitForSeconds(1.5f);
		gameObject.SetActive(false);
	}

	private void damage_collider (Collider other, float tmp_damage) {
		if (other.GetComponent<EnemyScript>()) // Is enemy ?
		{
			float frost = frost_duration;
			if (other.GetComponent<EnemyScript>().more_than_50life())
			{
				if (settings.get_value_spells(4, GameSettingsScript.spells.ice))
				{
					// Only this enemy's freeze is lengthened: 2 s becomes 3.
					frost *= 1.5f;
				}
				// Random.Range on integers returns 0 to 100, and above 50 keeps 50 of those 101
				// values, a chance of about 49.5%.
				if (settings.get_value_spells(5, GameSettingsScript.spells.ice) && Random.Range(0,101)>50)
				{
					other.GetComponent<EnemyScript>().stun(1);
				}
			}
			// This crit stun ignores the enemy's life, so an enemy can get both stuns.
			if (crit && settings.get_value_spells(6, GameSettingsScript.spells.ice))
			{
				other.GetComponent<EnemyScript>().stun(1);
			}
			
			other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			if (crit) // if crit == true
			{
				other.SendMessageUpwards("receiveDamage",damage *2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				other.SendMessageUpwards("receiveDamage",damage, SendMessageOptions.DontRequireReceiver);
			}

			// The freeze is sent after the damage, so it reaches enemies this hit killed.
			other.SendMessageUpwards("frost", frost, SendMessageOptions.DontRequireReceiver);

			// With upgrades 0 and 1 both set, one kill uses two pool slots at the same spot; the
			// entry used must hold the matching script among its children.
			if (other.GetComponent<EnemyScript>() && other.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(0, GameSettingsScript.spells.ice))
			{
				pool_effect[pos_effect].transform.position = other.transform.position;
				pool_effect[pos_effect].SetActive(true);
				pool_effect[pos_effect].GetComponentInChildren<FrostAreaScript>().frost_duration = frost;
				pos_effect++;
				// Example: with a pool of 3, index 2 moves to 3 and wraps to 0.
				if (pos_effect >= pool_effect.Length){
					pos_effect = 0;
				}
			}
			if (other.GetComponent<EnemyScript>() && other.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(1, GameSettingsScript.spells.ice))
			{
				pool_effect[pos_effect].transform.position = other.transform.position;
				pool_effect[pos_effect].SetActive(true);
				pool_effect[pos_effect].GetComponentInChildren<IceCubeScript>().frost_duration = frost;
				pos_effect++;
				if (pos_effect >= pool_effect.Length){
					pos_effect = 0;
				}
			}
		}
	}
	
	void  Update () {
	
	}

	void  OnTriggerEnter ( Collider other  ){
	}
}

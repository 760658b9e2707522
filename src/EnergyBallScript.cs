using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled electric ball. setReady launches it, and the first living enemy it touches sets off a
/// blast on every enemy within collider_radius. The enemy struck is stunned; on a crit with
/// upgrade 6 every enemy hit is. restart must run before the ball is reused.
/// </summary>
public class EnergyBallScript : MonoBehaviour {

	public float speed_cast;
	public bool crit;
	public bool special = false;
	public float load;
	public float speed = 50;
	public float damage = 10;
	public bool ready = false;

	private float save_damage;
	private float calculate_dmg;
	private float collider_radius;
	private float time_stun;
	private BonusScript bonus;
	private GameSettingsScript settings;
	private ItemGeneratorScript item_bonus;
	private GameObject body;
	private Collider myCollider;
	private TrailRenderer myTrail;
	private ParticleSystem[] particles_explosion;

	void Awake () {
		bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		item_bonus = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();
		body = transform.Find("Sphere").gameObject;
		myCollider = GetComponent<SphereCollider>();
		myTrail = transform.Find("Trail").GetComponent<TrailRenderer>();
		particles_explosion = transform.Find("particles_explosion").GetComponentsInChildren<ParticleSystem>();
		save_damage = damage;
		// The electricity gem's value plus power level times 1.5, as for the fireball.
		calculate_dmg = item_bonus.value_equip_item_acces()[2] + settings.get_value_player(GameSettingsScript.values.lvl_power) * 5 * 0.3f;
	}

	void Update () {
		if (ready)
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	public void restart () {
		// Cancels the hide timer of the previous shot.
		StopAllCoroutines();
		ready = false;
		special = false;
		load = 0;
		body.transform.localScale = new Vector3(1, 1, 1);
		body.SetActive(true);
		myCollider.enabled = true;
		myTrail.enabled = true;
	}

	public void setReady () {
		// Guard so the multipliers and the hide timer apply only once per launch.
		if (!ready)
		{
			// Rebuilt on every launch so multipliers never stack across reuses. The stun lasts
			// 0.5 s, twice that on a crit with upgrade 7.
			damage = save_damage + calculate_dmg;
			collider_radius = 5;
			time_stun = 0.5f;
			if (settings.get_value_spells(9, GameSettingsScript.spells.energy))
			{
				damage *= 1.15f;
			}
			if (special)
			{
				body.transform.localScale *= 3;
				damage *= 2;
				if (settings.get_value_spells(2, GameSettingsScript.spells.energy))
				{
					collider_radius *= 1.3f;
				}
				if (settings.get_value_spells(3, GameSettingsScript.spells.energy))
				{
					damage *= 1.3f;
				}
			}
			if (crit && settings.get_value_spells(7, GameSettingsScript.spells.energy))
			{
				time_stun *= 2;
			}
			// Hides the ball 1.5 s after launch; restart cancels this.
			StartCoroutine(active_false());
			ready = true;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.isTrigger == false && ready && other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			foreach (ParticleSystem p in particles_explosion)
			{
				p.Play();
			}
			foreach (Collider c in Physics.OverlapSphere(transform.position, collider_radius, 256)) // 256 == enemy
			{
				damage_collider(c, c == other);
			}
			// Only stops and hides the ball; active_false deactivates it later.
			myTrail.enabled = false;
			body.SetActive(false);
			myCollider.enabled = false;
			ready = false;
		}
	}

	private void damage_collider (Collider c, bool struck) {
		EnemyScript enemy = c.GetComponent<EnemyScript>();
		if (enemy)
		{
			float tmp_damage = damage;
			float tmp_stun = time_stun;
			if (enemy.more_than_50life())
			{
				if (settings.get_value_spells(4, GameSettingsScript.spells.energy))
				{
					tmp_stun *= 1.5f;
				}
				if (settings.get_value_spells(5, GameSettingsScript.spells.energy))
				{
					tmp_damage *= 1.2f;
				}
			}
			c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			if (crit)
			{
				c.SendMessageUpwards("receiveDamage", tmp_damage * 2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				c.SendMessageUpwards("receiveDamage", tmp_damage, SendMessageOptions.DontRequireReceiver);
			}

			if (crit && settings.get_value_spells(6, GameSettingsScript.spells.energy))
			{
				enemy.stun(1);
			}
			else if (struck)
			{
				enemy.stun(tmp_stun);
			}

			// SendMessageUpwards runs the receiver at once, so a kill from this hit shows in
			// is_dead. Dead enemies' colliders are off, so the stun reaches the living around.
			if (enemy.is_dead && settings.get_value_spells(0, GameSettingsScript.spells.energy))
			{
				foreach (Collider around in Physics.OverlapSphere(c.transform.position, 5, 256))
				{
					around.SendMessageUpwards("stun", 1f, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (enemy.is_dead && settings.get_value_spells(1, GameSettingsScript.spells.energy))
			{
				bonus.increase_crit_time_3(10);
			}
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(1.5f);
		myTrail.enabled = false;
		gameObject.SetActive(false);
	}
}

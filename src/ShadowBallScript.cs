using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled shadow ball. setReady launches it, and the first living enemy it touches sets off a blast
/// on every enemy within collider_radius. The enemy struck is weakened, taking more damage for 7
/// s (EnemyScript.increase_damage_receive); on a crit with upgrade 7 every enemy hit is. restart
/// must run before the ball is reused.
/// </summary>
public class ShadowBallScript : MonoBehaviour {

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
	private float weaken;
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
		// The shadow gem's value plus power level times 1.5, as for the fireball.
		calculate_dmg = item_bonus.value_equip_item_acces()[5] + settings.get_value_player(GameSettingsScript.values.lvl_power) * 5 * 0.3f;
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
			// Rebuilt on every launch so multipliers never stack across reuses. A weakened enemy
			// takes 25% more damage.
			damage = save_damage + calculate_dmg;
			weaken = 0.25f;
			collider_radius = 5;
			if (settings.get_value_spells(8, GameSettingsScript.spells.shadow))
			{
				collider_radius *= 1.3f;
			}
			if (settings.get_value_spells(9, GameSettingsScript.spells.shadow))
			{
				damage *= 1.15f;
			}
			if (special)
			{
				body.transform.localScale *= 3;
				damage *= 2;
				if (settings.get_value_spells(2, GameSettingsScript.spells.shadow))
				{
					collider_radius *= 1.3f;
				}
				if (settings.get_value_spells(3, GameSettingsScript.spells.shadow))
				{
					weaken *= 2;
				}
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
			float tmp_weaken = weaken;
			if (enemy.more_than_50life())
			{
				if (settings.get_value_spells(4, GameSettingsScript.spells.shadow))
				{
					tmp_weaken *= 2;
				}
				if (settings.get_value_spells(5, GameSettingsScript.spells.shadow))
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

			// Weakened after the hit. A dead enemy would keep the weakness through its reuse, so
			// it gets none.
			if (!enemy.is_dead)
			{
				if (struck || (crit && settings.get_value_spells(7, GameSettingsScript.spells.shadow)))
				{
					enemy.increase_damage_receive(tmp_weaken);
				}
				if (struck && crit && settings.get_value_spells(6, GameSettingsScript.spells.shadow))
				{
					enemy.receive_late_explode(tmp_damage);
				}
			}

			// SendMessageUpwards runs the receiver at once, so a kill from this hit shows in
			// is_dead. Dead enemies' colliders are off, so the explosion reaches the living around:
			// a quarter of the damage, 3 s later.
			if (enemy.is_dead && settings.get_value_spells(0, GameSettingsScript.spells.shadow))
			{
				foreach (Collider around in Physics.OverlapSphere(c.transform.position, 5, 256))
				{
					around.SendMessageUpwards("receive_late_explode", damage / 4, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (enemy.is_dead && settings.get_value_spells(1, GameSettingsScript.spells.shadow))
			{
				bonus.increase_damage_time_3(1);
			}
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(1.5f);
		myTrail.enabled = false;
		gameObject.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled ice ball. setReady launches it, and the first living enemy it touches sets off its
/// explosion (IceBallExplosionScript), which hits and freezes every enemy around. A special shot is
/// three times the size and hits twice as hard. restart must run before the ball is reused.
/// </summary>
public class IceBallScript : MonoBehaviour {

	public float speed_cast;
	public bool crit;
	public bool special = false;
	public float size;
	public float speed = 50;
	public float damage = 10;
	public bool ready = false;
	public GameObject explosion;

	private float save_damage;
	private float calculate_dmg;
	private IceBallExplosionScript explosion_script;
	private GameSettingsScript settings;
	private ItemGeneratorScript item_bonus;
	private GameObject body;
	private Collider myCollider;
	private TrailRenderer myTrail;

	void Awake () {
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		item_bonus = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();
		body = transform.Find("Sphere").gameObject;
		myCollider = GetComponent<SphereCollider>();
		myTrail = transform.Find("Trail").GetComponent<TrailRenderer>();
		save_damage = damage;

		// One explosion per ball, moved to each hit. Its pool holds what a kill leaves: ice cubes
		// with upgrade 1, else frost areas (upgrade 0).
		explosion = Instantiate(explosion) as GameObject;
		explosion_script = explosion.GetComponent<IceBallExplosionScript>();
		explosion_script.pool_effect = new GameObject[5];
		for (int i = 0; i < explosion_script.pool_effect.Length; i++)
		{
			if (settings.get_value_spells(1, GameSettingsScript.spells.ice))
			{
				explosion_script.pool_effect[i] = Instantiate(explosion_script.IceCube) as GameObject;
			}
			else
			{
				explosion_script.pool_effect[i] = Instantiate(explosion_script.frost_area) as GameObject;
			}
			explosion_script.pool_effect[i].SetActive(false);
		}
		explosion.SetActive(false);

		// The ice gem's value plus power level times 1.5, as for the fireball.
		calculate_dmg = item_bonus.value_equip_item_acces()[1] + settings.get_value_player(GameSettingsScript.values.lvl_power) * 5 * 0.3f;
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
		size = 1;
		body.transform.localScale = new Vector3(1, 1, 1);
		body.SetActive(true);
		myCollider.enabled = true;
		myTrail.enabled = true;
	}

	public void setReady () {
		// Guard so the multipliers and the hide timer apply only once per launch.
		if (!ready)
		{
			// Rebuilt from save_damage on every launch so multipliers never stack across reuses.
			damage = save_damage + calculate_dmg;
			if (special)
			{
				size *= 3;
				damage *= 2;
			}
			body.transform.localScale = new Vector3(size, size, size);
			// Hides the ball 1.5 s after launch; restart cancels this.
			StartCoroutine(active_false());
			ready = true;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.isTrigger == false && ready && other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			// The explosion doubles a crit and sends the frost itself.
			explosion.transform.position = transform.position;
			explosion.SetActive(true);
			explosion_script.damage = damage;
			explosion_script.crit = crit;
			explosion_script.explode();
			// Only stops and hides the ball; active_false deactivates it later.
			myTrail.enabled = false;
			body.SetActive(false);
			myCollider.enabled = false;
			ready = false;
		}
	}

	IEnumerator active_false () {
		yield return new WaitForSeconds(1.5f);
		myTrail.enabled = false;
		gameObject.SetActive(false);
	}
}

/*
 * Fireball spell projectile. Repeated charge calls grow its sphere, and setReady works out this
 * shot's damage and launches it forward. When it touches a solid enemy, it deals splash damage to
 * every enemy within collider_radius and starts a burn coroutine on each one. Kills can grant a
 * damage bonus or set off further quarter-damage splashes through explode_enemy, and the burns
 * read tmp_damage, the damage snapshot taken at impact. The object deactivates itself through
 * active_false, DOT or DOT_INSTANT, and restart must be called before reuse to undo the charge
 * growth, the special sizing and the hidden visuals.
 */
using UnityEngine;
using System.Collections;


public class FireBallScript : MonoBehaviour {

	public ParticleSystem[] particles_explosion;
	/// <summary>
	/// Units per second along local forward while ready; restart turns a negative value positive.
	/// </summary>
	public float speed = 50;
	/// <summary>
	/// Lets only one charge step run at a time; it stays false for speed_cast/20 seconds after each
	/// step.
	/// </summary>
	private bool can_load = true;
	/// <summary>
	/// True only in flight: Update moves the ball, OnTriggerEnter reacts to hits, and setReady
	/// refuses to fire again.
	/// </summary>
	public bool ready = false;
	/// <summary>
	/// Rebuilt from save_damage in each setReady, so multipliers never compound across shots.
	/// </summary>
	public float damage = 5;
	public bool fully_charge;
	public bool crit;
	/// <summary>
	/// Charge progress; it reaches speed_cast after 20 steps of speed_cast/20.
	/// </summary>
	public float load;
	private float save_damage;

	public bool special = false;
	private BonusScript bonus;
	private GameSettingsScript settings;

	/// <summary>
	/// Charge target and step size. Example: 2 gives steps of 0.1 load and 0.05 scale per axis, 0.1
	/// s apart, so a full charge adds 1 to the scale.
	/// </summary>
	public float speed_cast;
	public bool destroy;
	public Collider[] collider;

	public AudioClip[] clip_hit;

	private GameObject body;
	private Collider myCollider;
	private TrailRenderer myTrail;
	/// <summary>
	/// Damage at impact. The burn coroutines read this field rather than the amount passed to
	/// damage_collider, so chained splashes still burn at the impact value.
	/// </summary>
	private float tmp_damage;
	private float collider_radius;
	private float save_radius;
	private Transform sphere;

	private ItemGeneratorScript item_bonus;
	private float calculate_dmg;

	public ParticleSystem[] particles_emitter;

	void  Awake () {
		// find objects, get components, etc.
		bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		item_bonus = GameObject.Find ("__Item_generator").GetComponent<ItemGeneratorScript>();
		particles_explosion = transform.Find ("particles_explosion").GetComponentsInChildren<ParticleSystem>();
		body = transform.Find ("Sphere").gameObject;
		myCollider = GetComponent<SphereCollider>();
		save_damage = damage;
		myTrail = transform.Find ("Trail").GetComponent<TrailRenderer>();
		// Base splash radius is 5, and fire upgrade 8 makes it 6.5; restart returns to it. A special
		// shot doubles it in setReady.
		collider_radius = 5;
		if (settings.get_value_spells(8, GameSettingsScript.spells.fire))
		{
			collider_radius *= 1.3f;
		}
		save_radius = collider_radius;
		sphere = transform.Find ("Sphere").transform;
		particles_emitter = transform.Find ("particles_emitter").GetComponentsInChildren<ParticleSystem>();

		// Computed once per object. Example: a first item value of 10 and power level 4 add 10 +
		// 4*5*0.3 = 16 to every shot.
		calculate_dmg = item_bonus.value_equip_item_acces()[0] + GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5 * 0.3f;
	}

	void  Start () {
	
	}
	
	void  Update () {
		if (ready)
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	public void  setReady () {
		if (!ready)
		{
			// Example: base 5 plus 16 is 21; upgrade 9 makes it 24.15, a special shot 48.3, and
			// upgrade 3 62.79.
			damage = save_damage + calculate_dmg;

			if (settings.get_value_spells(9, GameSettingsScript.spells.fire))
			{
				damage *= 1.15f;
			}
			if (special)
			{
				AudioSource.PlayClipAtPoint(clip_hit[1], transform.position);
				myTrail.endWidth = 3;
				myTrail.startWidth = 3;
				sphere.localScale *= 3;
				// With upgrades 8 and 2, the radius goes 6.5, then 13, then 16.9.
				collider_radius *= 2;
				damage *= 2;
				if (settings.get_value_spells(2, GameSettingsScript.spells.fire))
				{
					collider_radius *= 1.3f;
				}
				if (special && settings.get_value_spells(3, GameSettingsScript.spells.fire))
				{
					damage *= 1.3f;
				}
			}
			else
			{
				AudioSource.PlayClipAtPoint(clip_hit[0], transform.position);
			}

			// Hides the ball 1.5 s after launch even if it never hits; restart cancels it.
			StartCoroutine("active_false");
			ready = true;
		}
	}

	public void pause_emitter () {
		// pause emitter
		foreach (ParticleSystem p in particles_emitter){
			p.Stop();
		}
	}

	public void explosion_particles_emit () {
		// Start particles
		foreach (ParticleSystem p in particles_explosion){
			p.Play();
		}
	}

	void  OnTriggerEnter ( Collider other  ){
		// Trigger colliders are ignored, so only solid bodies set off the explosion.
		if(other.isTrigger == false && ready) // if collider isn't trigger and is ready == true
		{
			if (other.GetComponent<EnemyScript>()) // Is enemy ?
			{
				AudioSource.PlayClipAtPoint(clip_hit[1], transform.position);
				tmp_damage = damage;
				// The splash is centred on the ball and can reach enemies other than the one
				// touched.
				collider = Physics.OverlapSphere(transform.position, collider_radius, 256); // 256 == enemy
				explosion_particles_emit ();
				pause_emitter();
				foreach (Collider c in collider){
					damage_collider(c, tmp_damage);
				}
				// Visuals and collider go off, but the object stays active so the burn coroutines
				// keep running; setting ready to false stops movement and further hits.
				myTrail.enabled = false;
				body.SetActive(false);
				myCollider.enabled = false;
				ready = false;
			}
		}
	}

	public void  restart () {
		myTrail.endWidth = 1;
		myTrail.startWidth = 1;
		// Cancels a pending active_false and any burns left from the last shot.
		StopAllCoroutines();
		if (speed < 0)
		{
			speed *= -1;
		}
		ready = false;
		collider_radius = save_radius;
		special = false;
		// Undoes both the charge growth and the special tripling.
		sphere.localScale = new Vector3 (1, 1, 1);
		myTrail.enabled = true;
		load = 0;
		body.SetActive(true);
		myCollider.enabled = true;
		fully_charge = false;
	}

	private void  damage_collider ( Collider c,   float tmp_damage  ){
		// An enemy that is already dead takes nothing, so its kill sets off no second splash.
		if (gameObject.activeSelf && !c.GetComponent<EnemyScript>().is_dead)
		{
			// A crit doubles the hit, and is_crit goes out before the damage message.
			if(crit) // if crit == true
			{
				c.SendMessageUpwards("is_crit", true, SendMessageOptions.DontRequireReceiver);
				c.SendMessageUpwards("receiveDamage",tmp_damage*2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				c.SendMessageUpwards("receiveDamage",tmp_damage, SendMessageOptions.DontRequireReceiver);
			}

		 	// Crits with fire upgrade 6 take the single delayed hit instead of the burn ticks.
		 	if (crit && settings.get_value_spells(6, GameSettingsScript.spells.fire))
			{
				StartCoroutine(DOT_INSTANT(c)); // Do damage over 2 seconds
			}
			else
			{
				StartCoroutine(DOT(c)); // Do damage over 2 seconds
			}

			// SendMessageUpwards runs its receivers at once, so is_dead already reflects this hit.
			if (c.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(1, GameSettingsScript.spells.fire))
			{
				bonus.increase_damage_time_3(1);
			}

			if (c.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(0, GameSettingsScript.spells.fire))
			{
				// Each kill adds another splash at damage/4; since dead enemies are skipped, the
				// chain ends once a splash kills nobody.
				explode_enemy(0);
			}
		}
	}

	private void explode_enemy (float l) {
		// Centred on the fireball, not on the dead enemy. A kill here can set off another splash.
		// damage_collider starts each enemy's burn.
		Collider[] around = Physics.OverlapSphere(transform.position, 5, 256); // 256 == enemy
		float dmg = damage;
		// Example: with l = 0 and damage 20, each enemy within the fixed radius 5 takes 5; any
		// other l passes the full 20.
		if (l!=0){
			dmg = damage;
		}
		else{
			dmg = damage/4;
		}
		foreach (Collider c in around){
		damage_collider(c, dmg);
		}
	}

	// affect enemy when he takes the spell
	private IEnumerator  DOT_INSTANT ( Collider c  ){
		float tmp_dmg;
		// Example: tmp_damage 20 gives 8, or 12 for an enemy above half life with upgrade 4 or 5;
		// the value is doubled if crit is still set a second later.
		if (c.GetComponent<EnemyScript>() && c.GetComponent<EnemyScript>().more_than_50life() && (settings.get_value_spells(4, GameSettingsScript.spells.fire) || settings.get_value_spells(5, GameSettingsScript.spells.fire)))
		{
			tmp_dmg = tmp_damage * 0.6f;
		}
		else
		{
			tmp_dmg = tmp_damage * 0.4f;
		}

		yield return new WaitForSeconds(1); // wait 1 second

		if(crit) // if crit == true
		{
			c.SendMessageUpwards("is_crit", true, SendMessageOptions.DontRequireReceiver);
			c.SendMessageUpwards("receiveDamage",tmp_dmg*2, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			c.SendMessageUpwards("receiveDamage",tmp_dmg, SendMessageOptions.DontRequireReceiver);
		}
		
		yield return new WaitForSeconds(1); // wait 1 second

		// Special shots stay active here; otherwise the fireball hides 2 s after this enemy was
		// hit.
		if (!special) // if not special mode, hide fireball
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Ticks at 0.5 s and 1 s. At 1.5 s, an enemy above half life with upgrade 4 gets a third tick,
	/// and the ball then hides a second later even on a special shot. Each enemy has its own DOT,
	/// and deactivating the object stops every coroutine on it, so the first DOT to hide it ends
	/// the rest.
	/// </summary>
	private IEnumerator DOT ( Collider c  ){
		yield return new WaitForSeconds(0.5f);
		damage_burn(c);
		yield return new WaitForSeconds(0.5f);
		damage_burn(c);
		yield return new WaitForSeconds(0.5f);

		if (c.GetComponent<EnemyScript>() && c.GetComponent<EnemyScript>().more_than_50life() && settings.get_value_spells(4, GameSettingsScript.spells.fire))
		{
			damage_burn(c);
			yield return new WaitForSeconds(1);
			gameObject.SetActive(false);
		}
		else if (!special) // if not special mode, hide fireball
		{
			gameObject.SetActive(false);
		}
	}

	private void  damage_burn ( Collider enemy  ){

		// Example: tmp_damage 20 gives 4; upgrade 5 on an enemy above half life makes 4.8, a crit
		// with upgrade 7 makes 6, and the crit doubles the sent value to 12.
		float _damage = tmp_damage * 0.2f;

		if (enemy.GetComponent<EnemyScript>() && enemy.GetComponent<EnemyScript>().more_than_50life() && settings.get_value_spells(5, GameSettingsScript.spells.fire))
		{
			_damage *= 1.2f;
		}
		if (crit && settings.get_value_spells(7, GameSettingsScript.spells.fire))
		{
			_damage *= 1.25f;
		}
		// Keeps each tick at least 1 when the damage is zero or negative.
		if (_damage <= 0)
		{
			_damage = 1;
		}

		if(enemy.GetComponent<EnemyScript>() && !enemy.GetComponent<EnemyScript>().is_dead) // if enemy isn't dead
		{
			enemy.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			if (crit) // if crit == true
			{
				enemy.SendMessageUpwards("receiveDamage",_damage*2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				enemy.SendMessageUpwards("receiveDamage",_damage, SendMessageOptions.DontRequireReceiver);
			}

			// Kills from a tick trigger the same bonus and splash as a direct hit.
			if (enemy.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(1, GameSettingsScript.spells.fire))
			{
				bonus.increase_damage_time_3(1);
			}

			if (enemy.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(0, GameSettingsScript.spells.fire))
			{
				explode_enemy(0);
			}
		}
	}

	/// <summary>
	/// Called by charge just once, with the reached load, when the charge completes.
	/// </summary>
	public void  load_spell ( float value  ){

	}

	// charge
	public void  charge (){
		// Meant to be called repeatedly while charging. A new step starts only after the previous
		// step's wait is over, and once load reaches speed_cast, fully_charge is set a single
		// time. A speed_cast of 0 counts as fully charged at once.
		if (load < speed_cast)
		{
			if (can_load)
			{
				StartCoroutine(load_spell());
			}
		}
		else
		{
			if (!fully_charge)
			{
				load_spell(load);
				fully_charge = true;
			}
		}
	}

	// increase load and grow the sphere
	private IEnumerator  load_spell (){
		load += speed_cast/20;
		sphere.localScale += new Vector3 (speed_cast/40, speed_cast/40, speed_cast/40);
		can_load = false;
		yield return new WaitForSeconds(speed_cast/20);
		can_load = true;
	}

	// Hide the fireball after a delay
	private IEnumerator  active_false (){
		yield return new WaitForSeconds(1.5f);
		myTrail.enabled = false;
		gameObject.SetActive(false);
	}
}

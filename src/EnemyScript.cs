/*
 * Runs one enemy. It walks toward a randomly chosen crystal, takes a mana stone there and carries
 * it back to its spawn, while other scripts hit, stun, frost or taunt it. Several paths change
 * speed and can overlap: frost, carrying, sidestepping around another enemy and blocking behind a
 * carrier. Some of them undo their own factor and others reset from save_speed. receiveDamage
 * applies the damage bonuses, reports to the dps and statistics scripts, then plays either the
 * death or the hit reaction. After kill() deactivates the object, reset_monster returns it to full
 * health with a new target so it can be reused.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {

	public 		float 								health;
	public 		float 								maxHealth;
	/// <summary>
	/// Multiplies save_health on every reset: maxHealth = save_health * multi_health.
	/// </summary>
	public 		float 								multi_health;
	/// <summary>
	/// Base max health, kept apart from maxHealth so resets do not compound. With 100 and
	/// multi_health 1.5, every reset gives 150, never 225.
	/// </summary>
	private 	float 								save_health;
	private 	TweenScale 							scale_manastone;
	public 		GameObject 							target;
	private 	GameObject 							save_target;
	public 		Transform 							spawn;
	/// <summary>
	/// True while the enemy carries a stone. back_to_portal sets it; teleport and reset_monster
	/// clear it.
	/// </summary>
	public 		bool 								rubys_ready = false;
	private 	Transform 							plane;
	private 	float 								cast_width = 1;
	public 		float								speed;
	public 		float 								save_speed;
	/// <summary>
	/// Speed before a sidestep halved it. OnCollisionExit reads it only to tell whether a halving
	/// is still waiting to be undone.
	/// </summary>
	public 		float 								temp_speed;
	private 	bool 								dead;
	private 	bool 								crit;
	public 		bool 								debug = false;

	public 		bool 								is_taunt;
	public 		bool 								speed_up;
	public 		FrostEnemyScript 					enemy;
	public 		DpsCalculatorScript 				dps;
	public 		MultiHitScript 						multi_hit;

	/// <summary>
	/// Flat damage added to the next hit only; receiveDamage clears it afterwards.
	/// </summary>
	public 		float 								damage_mark = 0;
	/// <summary>
	/// Fraction added to incoming damage: 0.5 turns a hit of 10 into 15.
	/// </summary>
	private 	float 								bonus_damage = 0;
	private 	Vector3 							tmp_pos_dmg;
	
	private 	GameObject 							shadow;
	private 	ScoreScript 						survival_scr;
	private 	EnemyAnimationSpeedScript 			animation_speed;
	
	private 	GameObject 							tempHealthBar;
	private 	HealthBar3Scrip 					healthbar;
	private 	GameObject 							show_damage;
	private 	DamageGeneratorScript 				show_damage_script;
	private 	StatsScript 						stats;
	
	
	
	private 	GameObject 							child_mana_stone;
	private 	TweenPosition 						mana_stone_transform;
	private 	Vector3 							mana_stone_save_transform;
	
	private 	FrostEnemyScript 					frost_script;
	public 		StatsScript.Monsters 				value;
	
	private 	LineRenderer 						vaudo_cast;
	/// <summary>
	/// Direction of the beam width pulse: false grows the width, true shrinks it.
	/// </summary>
	private 	bool 								change_direction_cast = false;
	
	public 		AudioClip 							clip_mana_stone;
	public 		AudioClip[] 						clip_hit;
	

	
	private 	bool 								is_stun = false;
	public 		bool 								immobile;
	public 		bool 								turn_left;
	public 		bool 								turn_right;
	public 		bool 								block;
	public 		bool 								idle;
	
	public 		Animator 							animator;
	
	
	public 		float 								gravity;
	private		Vector3 							_moveDirection = Vector3.zero;
	private		CharacterController 				_controller;

	public 		bool 								go_down;
	public 		UILabel 							score;
	private 	GameSettingsScript 					settings;

	
	
	private	CharacterController charController;
	
	private	Vector3 moveDirection = Vector3.zero;
	private	Transform myTransform;
	private	bool is_frost;
	private	AttackScript attackScript;
	/// <summary>
	/// Records that the torto shield has been used in this life. Only reset_monster clears it.
	/// </summary>
	private bool torto_protect;
	/// <summary>
	/// True while the torto shield is up; it stops forward movement.
	/// </summary>
	private bool protect;
	private RestoreManaGeneratorScript restore_mana_script;

	void Awake()
	{
		myTransform = transform;
		
		if(GetComponent<AttackScript>())
		{
			attackScript = GetComponent<AttackScript>();
	
		}
		
		
		// value has to be set before Awake, because the cast child is looked up only for vaudo.
		if(value == StatsScript.Monsters.vaudo)
			vaudo_cast = transform.Find("cast").GetComponent<LineRenderer>();
		
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		
		restore_mana_script = GameObject.Find("restore_generator").GetComponent<RestoreManaGeneratorScript>();
	
		survival_scr = GameObject.Find("survival_scr").GetComponent<ScoreScript>();
	
		
		_controller = GetComponent<CharacterController>();
		
		child_mana_stone = transform.Find("manastone").gameObject;
		scale_manastone = child_mana_stone.GetComponent<TweenScale>();
	
		animation_speed = transform.Find("fbxtest").GetComponent<EnemyAnimationSpeedScript>();
		
		frost_script = transform.Find("fbxtest").GetComponent<FrostEnemyScript>();
		animator = transform.Find("fbxtest").GetComponent<Animator>();
		
		tempHealthBar = transform.FindChild("HealthBar2.0").gameObject;
		
		healthbar = tempHealthBar.GetComponent<HealthBar3Scrip>();
		tempHealthBar.SetActive(false);
		healthbar.attach = gameObject;
		
		show_damage = transform.FindChild("DamageGenerator").gameObject;
		show_damage_script = show_damage.GetComponent<DamageGeneratorScript>();
		
		stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
		multi_hit = GameObject.Find("Panel_multi_hit").GetComponent<MultiHitScript>();
		
		shadow = transform.FindChild("shadow").gameObject;
		
		_moveDirection = Vector3.zero;
		
		// The dps calculator is optional, and receiveDamage checks for it before use.
		if(GameObject.Find("__dps_calculator"))
		dps = GameObject.Find("__dps_calculator").GetComponent<DpsCalculatorScript>();
	
		// Inspector speed. The block and cast restores return to it, or to two thirds of it while
		// frosted.
		save_speed = speed;
		
		enemy = GetComponentInChildren<FrostEnemyScript>();
		
		save_health = maxHealth;
	}
	
	// Use this for initialization
	void Start () {
		
		// Scales the health of ulto by boss wave, so wave 45 gives three times the base.
		// save_health is updated too, so the scaling survives resets.
		if(value == StatsScript.Monsters.ulto)
		{
			int multi = 1;
			if(settings.wave == 15)
			multi = 1;
			
			if(settings.wave == 30)
			multi = 2;
			
			if(settings.wave == 45)
			multi = 3;
			
			if(settings.wave == 60)
			multi = 4;
			
			if(settings.wave == 75)
			multi = 5;
			
			if(settings.wave == 90)
			multi = 6;
			
			maxHealth = maxHealth * multi;
			save_health = maxHealth;
		}
		
		// The first spawn goes through the same reset as a reused enemy.
		reset_monster();
		
		if(idle)
		animator.SetBool("idle", true);
	}
	
	
	
	
	
	
	
	public void reset_monster()
	{
		// Cancels pending stun, frost, shield, delayed explosion and kill timers, so none of them
		// fires on the reused enemy.
		StopAllCoroutines();
		enemy.restore_color();
		maxHealth = save_health * multi_health;
		health = maxHealth;
		is_taunt = false;
		
		immobile = false;
		torto_protect = false;
		is_stun = false;
		is_frost = false;
		protect = false;
		block = false; turn_left = false; turn_right = false;
		
		// Undoes the kinematic body, the disabled collider and the dead tag that a death leaves
		// behind.
		gameObject.rigidbody.isKinematic = false;
	
		if(attackScript)
			attackScript.area_fire = false;
	
		rubys_ready = false;
		
		healthbar.max_size = maxHealth;
		healthbar.save_size = maxHealth;
		
		healthbar.size = health;
		
		// The integer Random.Range excludes its maximum, so this yields 1 to 11, one value per
		// crystal. The two chains never both match.
		int rand_target = Random.Range(1, 12);
		if(rand_target == 1)
		target = GameObject.Find("Crystal_1");
		else if(rand_target == 2)
		target = GameObject.Find("Crystal_2");
		else if(rand_target == 3)
		target = GameObject.Find("Crystal_3");
		else if(rand_target == 4)
		target = GameObject.Find("Crystal_4");
		else if(rand_target == 5)
		target = GameObject.Find("Crystal_5");
		else if(rand_target == 6)
		target = GameObject.Find("Crystal_6");
		
		if(rand_target == 7)
		target = GameObject.Find("Crystal_7");
		else if(rand_target == 8)
		target = GameObject.Find("Crystal_8");
		else if(rand_target == 9)
		target = GameObject.Find("Crystal_9");
		else if(rand_target == 10)
		target = GameObject.Find("Crystal_10");
		else if(rand_target == 11)
		target = GameObject.Find("Crystal_11");
		
		// Kept so that resume and teleport can return to this crystal after a taunt or a carry.
		save_target = target;
		if(value == StatsScript.Monsters.vaudo)
		{
			vaudo_cast.enabled = false;
			animator.SetBool("cast", false);

		}
		
		
		if(value == StatsScript.Monsters.torto)
		{
			animator.SetBool("protect", false);
		}
		
		
		
		is_dead = false;
	
		// Resets speed to the inspector value, dropping frost, carry or sidestep changes.
		speed = save_speed;
		animator.SetBool("die", false);
		shadow.SetActive(true);
		gameObject.tag = "Enemy";

		child_mana_stone.SetActive(false);
		
		GetComponent<Collider>().enabled = true;
	}
	
	
	/// <summary>
	/// Sends the enemy back to its spawn and takes away any stone it carried. Health and speed are
	/// left as they are.
	/// </summary>
	public void teleport()
	{
		
		if(value == StatsScript.Monsters.vaudo)
		{
			vaudo_cast.enabled = false;
			animator.SetBool("cast", false);

		}
		
		rubys_ready = false;
		child_mana_stone.SetActive(false);
		target = save_target;
		transform.position = spawn.transform.position;
	}
	
	/// <summary>
	/// Points the enemy at the trap and sets is_taunt. In Update it keeps turning to face the trap
	/// but stops walking forward until resume restores save_target.
	/// </summary>
	public void aggro(GameObject trap)
	{
		
		if(value == StatsScript.Monsters.vaudo)
		{
			vaudo_cast.enabled = false;
			animator.SetBool("cast", false);

		}
		target = trap;
		is_taunt = true;
	}
	
	public void resume()
	{
		is_taunt = false;
		target = save_target;
	}
	
	
	
	/// <summary>
	/// Stopping the running stun by name makes the latest call set the end time. stun(2) followed
	/// by stun(1) one second later ends after that 1 second, two seconds in total.
	/// </summary>
	public void stun(float time_s)
	{
		StopCoroutine("im_stun");
		StartCoroutine("im_stun", time_s);
	}
	
	IEnumerator im_stun(float time_stun)
	{
		is_stun = true;
		animation_speed.stop_anim();
		
		yield return new WaitForSeconds(time_stun);
		// On a death during the stun, is_stun stays set until reset_monster clears it.
		if(!is_dead)
		{
			animation_speed.start_anim();
			is_stun = false;
		}
	}
	
	/// <summary>
	/// Strictly more than half: 50 of 100 returns false.
	/// </summary>
	public bool more_than_50life()
	{
		if(maxHealth/2 < health)
		{
			return true;
		}
		
		return false;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		// While dead the enemy only sinks, during the half second in which kill() sets go_down.
		if(dead)
		{
			if(tempHealthBar)
				tempHealthBar.SetActive(false);
					
			if(go_down)
				myTransform.Translate(Vector3.down * speed * Time.deltaTime);
		
		}else{
		
			// ulto never turns or moves here; it stays where it was placed.
			if(value != StatsScript.Monsters.ulto)
			{
			// target must not be null. reset_monster finds it by crystal name.
			Vector3 direction = target.transform.position - myTransform.position;
			
			Quaternion tempRotation = Quaternion.LookRotation(direction, Vector3.up);

			
			myTransform.rotation = tempRotation;
			
			// A vaudo takes the stone from up to 20 units away instead of walking up to the
			// crystal.
			if(value == StatsScript.Monsters.vaudo && target.tag == "Manastone")
			{

				if(direction.magnitude <= 20)
				{
					// immobile makes sure the two casting coroutines start only once per approach.
					// cour_restor_speed is the 3-second fallback that frees the enemy if the cast
					// is cut off.
					if(!immobile && rubys_ready == false)
					{
						StartCoroutine("cour_restor_speed");
						StartCoroutine(vaudo_start_casting());
						
						animation_speed.stop_anim();
						immobile = true;
					}
		
				// Called every frame while in range, so the beam ends and its width pulse stay
				// current.
				vaudo_cast_line();
				}else{
					
					if(value == StatsScript.Monsters.vaudo)
					{
						vaudo_cast.enabled = false;
						animator.SetBool("cast", false);
					}
				}
			}
			// Any other enemy takes a stone once it stands at its crystal.
			else if(target.tag == "Manastone" && direction.magnitude <= 2)
				back_to_portal();
			
			// Forward motion happens only when no stun, cast, block, taunt or shield holds the
			// enemy.
			if(!is_stun && !immobile && !block && is_taunt == false && !protect)
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
			
			
			// A sidestep adds sideways motion at the current speed on top of the forward motion.
			if(turn_left)
				transform.Translate(Vector3.left * speed * Time.deltaTime);
	
			if(turn_right)
				transform.Translate(Vector3.right * speed * Time.deltaTime);
			
			
			}
		}
	}
	
	
	
	/// <summary>
	/// Draws the beam from the cast child to the target. The end width moves by 0.03 per call
	/// between 0.5 and 1.5; starting from 1, it passes 1.5 after 17 calls.
	/// </summary>
	public void vaudo_cast_line()
	{
		// The beam is enabled only when no stone is carried, so it does not restart once the stone
		// has been taken.
		if(!vaudo_cast.enabled && rubys_ready == false)
		{
			vaudo_cast.enabled = true;
			animator.SetBool("cast", true);
		}
	
		
		vaudo_cast.SetPosition(0, vaudo_cast.transform.position);
		vaudo_cast.SetPosition(1, target.transform.position);
		
		if(!change_direction_cast)
		{
			cast_width = cast_width + 0.03f;
			if(cast_width >= 1.5f)
			change_direction_cast = true;
		}else{
					
			cast_width = cast_width - 0.03f;
			if(cast_width <= 0.5f)
			change_direction_cast = false;
		}
		
		vaudo_cast.SetWidth(1,cast_width);
	}
	
	/// <summary>
	/// If the beam is still on after 2 seconds, meaning aggro, range or death did not cut it, the
	/// vaudo takes the stone from where it stands.
	/// </summary>
	IEnumerator vaudo_start_casting()
	{
		yield return new WaitForSeconds(2.0f);
		if(vaudo_cast.enabled == true)
		{
			// The cast went through, so the fallback restore must not undo the carrying slow.
			StopCoroutine("cour_restor_speed");
			animation_speed.start_anim();
			immobile = false;
			back_to_portal();
			
			vaudo_cast.enabled = false;
			animator.SetBool("cast", false);

			
		}
	}
	
	public bool is_dead
	{
		get{return dead;}
		set{dead = value;}
	}
	
	/// <summary>
	/// A new call replaces the running 7-second window with the new fraction instead of adding to
	/// it.
	/// </summary>
	public void increase_damage_receive(float value)
	{
		bonus_damage = 0;
		StopCoroutine("increase_damage_receive_coroutine");
		StartCoroutine("increase_damage_receive_coroutine", value);
		
	}
	
	IEnumerator increase_damage_receive_coroutine(float dmg)
	{
		bonus_damage = dmg;
		yield return new WaitForSeconds(7);
		bonus_damage = 0;

	}
	
	/// <summary>
	/// Every call starts its own timer, so several delayed hits can be pending at once.
	/// StopAllCoroutines in reset_monster, or in a vaudo death, cancels them.
	/// </summary>
	public void receive_late_explode(float value)
	{
		StartCoroutine(late_explode_coroutine(value));
		
	}
	
	IEnumerator late_explode_coroutine(float dmg)
	{
		yield return new WaitForSeconds(3);
		receiveDamage(dmg);
	}
	
	/// <summary>
	/// Replaces any mark that has not been used yet.
	/// </summary>
	public void receive_mark(float dmg)
	{
		damage_mark = dmg;
		
	}
	

	
	/// <summary>
	/// Worked case: 10.8 damage with a 0.5 bonus gives 16.2. The cast truncates that part to 16 and
	/// a mark of 5 is added, so health drops by 21. dps receives 21.2, which is not truncated.
	/// </summary>
	public void receiveDamage(float damage)
	{
		// The shield zeroes only the scaled damage; a pending mark still lands.
		if(value == StatsScript.Monsters.torto && animator.GetBool("protect"))
		{
			damage = 0;
		}
		damage = damage * (1 + bonus_damage);
		float last_hp = health;
		health -= (int)damage + damage_mark;

		if(dps)
		dps.damage(damage + damage_mark);

		// Combo and survival hit counts go up even when the hit does zero damage.
		multi_hit.hit();
		
		if(value != StatsScript.Monsters.ulto)
		survival_scr.hit_on();
		

		
		// The !dead check keeps a second hit on a corpse from running the death steps again.
		if(health <= 0 && !dead)
		{
			is_dead = true;
			
			if(value == StatsScript.Monsters.vaudo)
			{
				// Runs before kill() is started further down, so kill still runs. It cancels a
				// cast that would otherwise give the dead vaudo a stone.
				StopAllCoroutines();
				vaudo_cast.enabled = false;
				animator.SetBool("cast", false);
			}
			
			animator.SetBool("die", true);
			
			// A stone being carried is passed to restore_mana_script at its current position
			// before it is hidden.
			if(child_mana_stone.activeSelf == true)
			restore_mana_script.restore_one(child_mana_stone.transform);
			child_mana_stone.SetActive(false);
			
			// Death counters by type, with kills made while carrying a stone counted separately.
			// ulto has only the plain counter.
			if(value == StatsScript.Monsters.dirko)
			{
				stats.stats_set_value(StatsScript.Value.nbr_dirko_dead);
				
				if(rubys_ready == true)
				{
					stats.stats_set_value(StatsScript.Value.nbr_dirko_dead_with_ruby);
				}
			}else if(value == StatsScript.Monsters.quicko)
			{
				stats.stats_set_value(StatsScript.Value.nbr_quicko_dead);
				if(rubys_ready == true)
				{
					stats.stats_set_value(StatsScript.Value.nbr_quicko_dead_with_ruby);
				}
			}else if(value == StatsScript.Monsters.velckro)
			{
				stats.stats_set_value(StatsScript.Value.nbr_velckro_dead);
				
				if(rubys_ready == true)
				{
					stats.stats_set_value(StatsScript.Value.nbr_velckro_dead_with_ruby);
				}
			}else if(value == StatsScript.Monsters.vaudo)
			{
				stats.stats_set_value(StatsScript.Value.nbr_vaudo_dead);
				if(rubys_ready == true)
				{
					stats.stats_set_value(StatsScript.Value.nbr_vaudo_dead_with_ruby);
				}
			}else if(value == StatsScript.Monsters.ulto)
			{
				stats.stats_set_value(StatsScript.Value.nbr_ulto_dead);
			}
			shadow.SetActive(false);
			
			
			// Retagging, the kinematic body and the disabled collider stop the corpse from
			// interacting while the death animation and the sink play.
			gameObject.tag = "dead";
			

			gameObject.rigidbody.isKinematic = true;
			GetComponent<Collider>().enabled = false;
			
			StartCoroutine(kill());
		}else if(!dead)
		{
			// The hit animation and the health bar appear only on hits the enemy survives.
			animator.SetBool("hit", true);
			StartCoroutine(animator_hit());
		
			tempHealthBar.SetActive(true);
			healthbar.damage(health);
		}
		
		if(damage_mark != 0)
		{
			damage_mark = 0;
		}
		
		crit = false;
		
		// A torto raises its shield once per life, when a hit leaves it below half health. For 5
		// seconds it takes no damage and does not move.
		if(value == StatsScript.Monsters.torto)
		{
			if(animator.GetBool("protect") == false && torto_protect == false)
			{
				if(health < maxHealth/2)
				{
					torto_protect = true;
					protect = true;
					animator.SetBool("protect", true);	
					StartCoroutine("torto_protect_cour");
				}
			}
		}
		
	}
	
	IEnumerator torto_protect_cour()
	{
		yield return new WaitForSeconds(5.0f);
		protect = false;
		animator.SetBool("protect", false);	
	}


	/// <summary>
	/// Caps health at maxHealth: 95 + 10 with a maximum of 100 gives 100.
	/// </summary>
	public void heal(int value)
	{
		health = health + value;
		if(health > maxHealth)
			health = maxHealth;

		tempHealthBar.SetActive(true);
		healthbar.damage(health);
	}
	/// <summary>
	/// Lets the enemy climb a step. A map contact more than 1 unit above its pivot lifts it 9
	/// units. ulto is excluded.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "map")
		{
			if(value != StatsScript.Monsters.ulto)
			{
				if(collision.contacts[0].point.y > myTransform.position.y +1)
					transform.Translate(Vector3.up * 9 );
			}
		}
		
		
		if(collision.gameObject.GetComponent<EnemyScript>())
		{
			EnemyScript monster = collision.gameObject.GetComponent<EnemyScript>();
			
			// A non-carrier that touches a carrier stops and freezes its Y position. The release
			// timer is restarted by name, so every new contact pushes the 3-second release back.
			if(monster.rubys_ready == true && rubys_ready == false)
			{
				StopCoroutine("cour_restor_speed");
				StartCoroutine("cour_restor_speed");
				rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
				block = true;
				
				
			}else if(monster.rubys_ready == false && rubys_ready == true && turn_left == false)		
			{
				if(speed == save_speed)
				{
					
				// If the other enemy is further along x, the carrier sidesteps left; otherwise it
				// sidesteps right.
				if(collision.transform.position.x > transform.position.x)
				turn_left = true;
				else
				turn_right = true;
				
				temp_speed = speed;
				speed = speed / 2;
				
				}
			}
			

		}
		
	}
	
	
	
	void OnCollisionExit(Collision collision)
	{
		if(collision.gameObject.GetComponent<EnemyScript>())
		{
			EnemyScript monster = collision.gameObject.GetComponent<EnemyScript>();
			
			// Leaving a carrier releases the block straight away instead of waiting for the timer.
			if(monster.rubys_ready == true && block == true)
			{
				block = false;
				immobile = false;
				rigidbody.constraints = RigidbodyConstraints.None;
			}else if(turn_left == true || turn_right == true)
			{
				turn_right = false;
				turn_left = false;
			
				// temp_speed is set to -1 after use, so a value of 1 or less means no speed was
				// saved. Doubling undoes the halving and keeps a frost that began meanwhile.
				if(temp_speed > 1)
				{
					speed = speed * 2;
				}else if(is_frost == true){
					speed = save_speed - save_speed/3;
				}else{
					speed = save_speed;
				}
				
				temp_speed = -1;
				
				
				
			}
		}
		
		
	}
	
	/// <summary>
	/// Public entry point for the 3-second release of a block or cast.
	/// </summary>
	public void restor_speed()
	{
		StartCoroutine("cour_restor_speed");
	}
	
	/// <summary>
	/// Sets speed from save_speed, or two thirds of it while frosted, instead of undoing one
	/// factor.
	/// </summary>
	IEnumerator cour_restor_speed()
	{
		yield return new WaitForSeconds(3f);
		rigidbody.constraints = RigidbodyConstraints.None;
		block = false;
		immobile = false;
		
		if(is_frost == true){
			speed = save_speed - save_speed/3;
		}else{
			speed = save_speed;
		}
	}
	
	
	
	IEnumerator animator_hit()
	{
		yield return new WaitForSeconds(0.4f);
		animator.SetBool("hit", false);
	}
	
	public void is_crit(bool b)
	{
		crit = b;
	}
	
	public void frost(float time_frost)
	{
		// Frost cuts the current speed by a third, once: 6 gives 4. A new frost restarts the timer.
		if(!is_frost)
		speed = speed - speed/3;
		StopCoroutine("restore_speed");
		StartCoroutine("restore_speed", time_frost);
		is_frost = true;
		enemy.frost(time_frost);
	}
	
	IEnumerator restore_speed(float time_frost)
	{
		yield return new WaitForSeconds(time_frost);
		// Gives back the third, keeping what carrying or a sidestep changed meanwhile.
		speed = speed + speed/2;
		is_frost = false;
	}
	

	
	/// <summary>
	/// Turns the enemy back toward its spawn with a stone. liano first doubles its speed, then the
	/// arcane slow level applies as a percentage: 6 doubled is 12, and level 20 leaves 9.6.
	/// </summary>
	public void back_to_portal()
	{
		target = spawn.gameObject;
		rubys_ready = true;
		child_mana_stone.SetActive(true);
		scale_manastone.Reset();
		scale_manastone.Play(true);
		AudioSource.PlayClipAtPoint(clip_mana_stone, transform.position);
		if(value == StatsScript.Monsters.liano)
		speed = speed*2;
		
		speed = speed*(1 - (settings.get_value_arcane(GameSettingsScript.arcane.mana_stone_slow_level))/100f);
	}
	
	/// <summary>
	/// Waits 2 seconds for the death animation and sinks for half a second through Update. It then
	/// moves the object to the origin and deactivates it; reset_monster prepares it for reuse.
	/// </summary>
	IEnumerator kill()
	{
		yield return new WaitForSeconds(2);
		go_down = true;
		yield return new WaitForSeconds(0.5f);
		go_down = false;
		transform.position = Vector3.zero;
		gameObject.SetActive(false);
	}
}

/*
 * Runs a boss's attack cycle. After a 9-second delay, Update drives whichever phase curr_state
 * names, and a phase timer started through change_state_cor switches phase every phase_duration
 * seconds unless the blow attack ends its phase early. Attacks come from pools built once in Awake
 * and reused: ten projectiles fired round-robin, seventeen ground bolts moved to new targets each
 * wave, and one wall. The flags can_cast, can_create_explosion, load_spell and new_state let
 * Update start each coroutine again only after the previous run has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossProjectilesScript : MonoBehaviour
{
	public GameObject projectiles;
	public GameObject wall;
	
	public Transform player_transform;

	/// <summary>
	/// Ten projectile instances are reused in order; pos_pool is the next one to fire and wraps to
	/// 0 after the last.
	/// </summary>
	GameObject[] pool;
	int pos_pool;

	public Transform pos_fire;

	public float fire_rate = 0.5f;

	public enum state
	{
		block,
		rain,
		blow,
		mana_circle
	}
	public state curr_state;

	bool can_cast = true;
	/// <summary>
	/// True means no phase timer is pending. Update then starts change_state_cor, which clears this
	/// flag at once, so only one timer runs at a time.
	/// </summary>
	bool new_state = true;

	bool can_start = false;

	GameObject[] pool_explosion;
	int pos_explosion;

	public GameObject explosion_prefab;

	bool can_create_explosion = true;

	public float time_b_explosion = 0.1f;
	public float time_before_explode = 4f;

	public GameObject around_target_1;
	public GameObject around_target_2;

	public Transform[] all_ground_target_1;
	public Transform[] all_ground_target_2;

	GroundBoltScript[] script_explosion;

	public int value_healing = 100;
	public float rate_healing = 0.5f;

	public bool can_heal = true;

	/// <summary>
	/// Flips after every rain wave, so waves alternate between the two target sets.
	/// </summary>
	bool swap;

	public float phase_duration = 15f;

	bool load_spell = false;

	public ParticleSystem particle_before;
	public ParticleSystem particle_explosion;

	public MeshRenderer mana_circle_go;

	public float save_x;

	public LifeManaScript mana_script;

	public EnemyScript enemy_script;

	public bool active_trap = false;

	void Awake()
	{
		mana_circle_go = GameObject.Find("mana_circle").GetComponent<MeshRenderer>();
		mana_script = GameObject.Find("life_mana").GetComponent<LifeManaScript>();
		enemy_script = GetComponent<EnemyScript>();

		// GetComponentsInChildren also returns the parent's own Transform, so each array includes
		// the around_target object itself as a target.
		all_ground_target_1 = around_target_1.GetComponentsInChildren<Transform>();
		all_ground_target_2 = around_target_2.GetComponentsInChildren<Transform>();

		// Both explosion arrays share an index: script_explosion[i] is the GroundBoltScript on
		// pool_explosion[i]. generate_explosion indexes them by target position, so neither target
		// set may have more entries than these 17 slots.
		script_explosion = new GroundBoltScript[17];

		pool_explosion = new GameObject[17];
		for (int i = 0; i < pool_explosion.Length; i++)
		{
			pool_explosion[i] = Instantiate(explosion_prefab) as GameObject;
			script_explosion[i] = pool_explosion[i].GetComponent<GroundBoltScript>();
			pool_explosion[i].SetActive(false);
		}

		// Replaces the prefab reference with the scene instance; from here on, wall is the object
		// shown during the block phase.
		wall = Instantiate(wall) as GameObject;
		wall.SetActive(false);

		pool = new GameObject[10];
		for (int i = 0; i < pool.Length; i++)
		{
			pool[i] = Instantiate(projectiles) as GameObject;
			pool[i].GetComponent<VoodooProjectileScript>().speed = 130f;
			pool[i].SetActive(false);
		}

		pos_pool = 0;
	}

	void Start()
	{
		StartCoroutine(before_start());
	}

	IEnumerator before_start()
	{
		yield return new WaitForSeconds(9f);

		can_start = true;
	}

	void Update()
	{
		if (can_start)
		{
			if (new_state)
			{
				StartCoroutine("change_state_cor");
			}

			if (curr_state == state.block)
			{
				if (!wall.activeSelf)
				{
					// The wall is placed on the player only while it is hidden, so it stays where
					// it was put for the rest of the phase, turned toward the boss.
					wall.transform.position = player_transform.position;
					wall.transform.LookAt(gameObject.transform);
					wall.SetActive(true);
				}

				if (can_cast)
				{
					StartCoroutine(fire_spell());
				}
			}

			if (curr_state == state.rain)
			{
				if (can_create_explosion)
				{
					StartCoroutine(generate_explosion());
				}

				if (can_cast)
				{
					StartCoroutine(fire_spell());
				}
			}

			// load_spell stays true for the whole charge, so only one prepare_explosion runs per
			// blow phase.
			if (curr_state == state.blow && !load_spell)
			{
				StartCoroutine(prepare_explosion());

				if (!particle_before.isPlaying)
				{
					particle_before.Play();
				}
			}
		}
	}

	IEnumerator stop_before_end_of_phase(float value_time)
	{
		yield return new WaitForSeconds(value_time);

		StopCoroutine("change_state_cor");

		change_state();
	}

	IEnumerator timer_before_burn()
	{
		yield return new WaitForSeconds(1f);

		active_trap = true;
	}

	IEnumerator heal_boss()
	{
		can_heal = false;

		enemy_script.heal(value_healing);
		yield return new WaitForSeconds(rate_healing);

		can_heal = true;
	}

	IEnumerator prepare_explosion()
	{
		load_spell = true;

		yield return new WaitForSeconds(time_before_explode);

		// The 40 damage lands unless the player's CharacterScript reports is_protected at the
		// moment the charge ends.
		if (!player_transform.GetComponent<CharacterScript>().is_protected)
		{
			player_transform.GetComponent<LifeCharScript>().hit(40, true, false);
		}

		particle_before.Stop();
		particle_explosion.Play();

		yield return new WaitForSeconds(2f);

		// Ends the phase itself 2 seconds after the blast. It first stops the pending phase timer,
		// which was started by name and so can be stopped by name, and then picks the next phase.
		StopCoroutine("change_state_cor");
		change_state();

		load_spell = false;
	}

	IEnumerator generate_explosion()
	{
		can_create_explosion = false;

		int pos = 0;

		// The loop runs for the length of target set 1 but also reads target set 2, so set 2 must
		// be at least as long.
		while (pos < all_ground_target_1.Length)
		{
			if (swap)
			{
				pool_explosion[pos].transform.position = all_ground_target_1[pos].transform.position;
			}
			else
			{
				pool_explosion[pos].transform.position = all_ground_target_2[pos].transform.position;
			}

			// Each bolt keeps the one tween it was given, replayed on every wave.
			TweenPosition temp_tween = pool_explosion[pos].GetComponent<TweenPosition>();
			if (temp_tween == null)
			{
				temp_tween = pool_explosion[pos].AddComponent<TweenPosition>();
			}
			// Each bolt rises from 1 unit below its target to 8 units above it; for example, a
			// target at y 0 tweens from -1 to 8.
			temp_tween.from = new Vector3(pool_explosion[pos].transform.position.x,
										  pool_explosion[pos].transform.position.y - 1f,
										  pool_explosion[pos].transform.position.z);
			temp_tween.to = new Vector3(pool_explosion[pos].transform.position.x,
										pool_explosion[pos].transform.position.y + 8f,
								  		pool_explosion[pos].transform.position.z);
			temp_tween.method = UITweener.Method.EaseOut;
			temp_tween.Reset();
			temp_tween.Play(true);

			pool_explosion[pos].SetActive(true);
			// Starts the bolt's 1-second fuse before its damage check.
			script_explosion[pos].restart();

			pos++;
		}

		swap = !swap;

		// With time_b_explosion at 0.1, the next wave follows 0.1 s later and moves the same bolts
		// to the other target set.
		yield return new WaitForSeconds(time_b_explosion);

		can_create_explosion = true;
	}

	IEnumerator change_state_cor()
	{
		new_state = false;

		yield return new WaitForSeconds(phase_duration);

		change_state();
	}

	/// <summary>
	/// Range(0, 2) yields 0 or 1, so each move is a 50/50 choice: block goes to blow or rain, blow
	/// goes to rain or block, and rain goes to blow or block. Leaving block hides the wall and
	/// leaving rain hides all bolts, because nothing else clears them between phases.
	/// </summary>
	void change_state()
	{
		new_state = true;

		int rand = UnityEngine.Random.Range(0, 2);

		if (curr_state == state.block)
		{
			wall.SetActive(false);

			if (rand == 0)
			{
				curr_state = state.blow;
			}
			else if (rand == 1)
			{
				curr_state = state.rain;
			}

			return;
		}

		if (curr_state == state.blow)
		{
			if (rand == 0)
			{
				curr_state = state.rain;
			}
			else if (rand == 1 || rand == 2)
			{
				curr_state = state.block;
			}

			return;
		}

		if (curr_state == state.rain)
		{
			foreach (GameObject item in pool_explosion)
			{
				item.SetActive(false);
			}

			if (rand == 0)
			{
				curr_state = state.blow;
			}
			else if (rand == 1)
			{
				curr_state = state.block;
			}

			return;
		}
	}

	IEnumerator fire_spell()
	{
		can_cast = false;

		yield return new WaitForSeconds(fire_rate);

		// Each projectile is reset before it is moved to pos_fire and shown.
		pool[pos_pool].GetComponent<VoodooProjectileScript>().restart();

		pool[pos_pool].transform.position = pos_fire.position;

		float rand = UnityEngine.Random.RandomRange(0.03f, -0.03f);

		pool[pos_pool].transform.rotation = new Quaternion(transform.rotation.x,
														   transform.rotation.y + rand,
														   transform.rotation.z,
														   transform.rotation.w + rand);


		pool[pos_pool++].SetActive(true);

		// After the 10th shot, pos_pool returns to 0, so the oldest projectile is reused next.
		if (pos_pool >= pool.Length)
		{
			pos_pool = 0;
		}

		can_cast = true;
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// The mana source ("AURA") on "mana_source_generator". Every time_between seconds, or at once on
/// go_spawn, the aura appears at a random x on the player's line for duration seconds. While the
/// player stands within radius of it, mana regenerates regen_multi times as fast with the mana
/// particles playing; each stay counts a rune_mana.
/// </summary>
public class ManaSourceScript : MonoBehaviour {

	public GameObject aura;
	public float radius = 3f;
	public float min_x = -15f;
	public float max_x = 15f;
	public float time_between = 20f;
	public float duration = 8f;
	public int regen_multi = 3;

	private LifeManaScript life_mana;
	private StatsScript stats;
	private Transform player;
	private bool in_aura;
	private int save_regen;
	private bool can_spawn = true;
	private bool end;

	void Awake () {
		life_mana = GameObject.Find("life_mana").GetComponent<LifeManaScript>();
		stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
		player = GameObject.Find("Player").transform;
		aura.SetActive(false);
	}

	void Update () {
		if (can_spawn && !end) {
			StartCoroutine(wait_spawn());
		}
		// Distance on the ground only.
		Vector3 gap = player.position - aura.transform.position;
		gap.y = 0;
		bool inside = aura.activeSelf && gap.magnitude <= radius;
		if (inside && !in_aura) {
			enter_aura();
		} else if (!inside && in_aura) {
			leave_aura();
		}
	}

	IEnumerator wait_spawn () {
		can_spawn = false;
		yield return new WaitForSeconds(time_between);
		if (!end) {
			go_spawn();
		}
		can_spawn = true;
	}

	public void go_spawn () {
		aura.transform.position = new Vector3(Random.Range(min_x, max_x), aura.transform.position.y, player.position.z);
		aura.SetActive(true);
		StopCoroutine("hide_aura");
		StartCoroutine("hide_aura");
	}

	IEnumerator hide_aura () {
		yield return new WaitForSeconds(duration);
		aura.SetActive(false);
	}

	void enter_aura () {
		in_aura = true;
		save_regen = life_mana.mana_regen_quantity;
		life_mana.mana_regen_quantity *= regen_multi;
		life_mana.play_particles_mana();
		stats.stats_set_value(StatsScript.Value.rune_mana);
	}

	void leave_aura () {
		in_aura = false;
		life_mana.mana_regen_quantity = save_regen;
		life_mana.stop_particles_mana();
	}

	/// <summary>
	/// End of the round: no more sources, and the one shown goes.
	/// </summary>
	public void desactive () {
		end = true;
		StopAllCoroutines();
		aura.SetActive(false);
		if (in_aura) {
			leave_aura();
		}
	}
}

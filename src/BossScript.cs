/*
 * Watches the boss's health. When it first reaches zero, this disables the attack script and, 2
 * seconds later, ends the level through the portal with true, while the boss keeps turning to face
 * the player every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossScript : MonoBehaviour
{
	public GameObject player;
	public PortalScript portal;

	public EnemyScript boss_script_life;
	public BossProjectilesScript projectiles_script;
	/// <summary>
	/// Set on the first frame at zero health, so the death branch runs only once.
	/// </summary>
	bool dead;

	public AudioClip clip;

	void Awake()
	{
	}

	void Start()
	{
		AudioSource.PlayClipAtPoint(clip, transform.position);
	}

	void Update()
	{
		if (boss_script_life.health <= 0 && !dead)
		{
			projectiles_script.enabled = false;
			dead = true;

			StartCoroutine(call_end());
		}

		transform.LookAt(player.transform.position);
	}

	IEnumerator call_end()
	{
		yield return new WaitForSeconds(2f);
		portal.call_end(true);
	}
}

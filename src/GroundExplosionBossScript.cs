/*
 * Boss ground attack zone that grows each frame until it explodes. Each call to restart arms it;
 * after time_before_explode seconds it hits the player if inside, plays the explosion, hides the
 * ground, and deactivates half a second later. Trigger enter and exit keep player_inside current.
 */
using UnityEngine;
using System.Collections;

public class GroundExplosionBossScript : MonoBehaviour {

	public bool player_inside;
	bool explode;

	LifeCharScript player;
	public GameObject ground;
	public ParticleSystem explosion;

	public int damage = 20;
	public float time_before_explode = 3;

	void  Awake () {
		player = GameObject.Find("Player").GetComponent<LifeCharScript>();
	}

	void  Start () {
	
	}
	
	void  Update () {
		if (!explode)
		{
			// The growth is per frame, so it depends on frame rate: 3 s at 60 fps adds 0.9 per
			// axis.
			transform.localScale += new Vector3(0.005f, 0.005f, 0.005f);
		}
	}

	public void restart () {
		explode = false;
		transform.localScale = new Vector3(1, 1, 1);
		ground.SetActive (true);
		StartCoroutine(start_explode());
	}

	IEnumerator start_explode () {
		yield return new WaitForSeconds(time_before_explode);
		explode = true;
		if (player_inside)
		{
			player.hit(damage, true, false);
		}
		explosion.Play();
		ground.SetActive (false);
		yield return new WaitForSeconds(0.5f);
		explosion.Stop();
		// No exit comes with the deactivation, so a player inside is let go here.
		player_inside = false;
		gameObject.SetActive(false);
	}

	void  OnTriggerEnter ( Collider other  ){
		if (other.tag != null)
		{
			if(other.tag == "Player") // if player
			{
				player_inside = true;
			}
		}
	}

	void  OnTriggerExit ( Collider other  ){
		if (other.tag != null)
		{
			if(other.tag == "Player") // if player
			{
				player_inside = false;
			}
		}
	}
}

/*
 * While a collider carrying a LifeCharScript is inside this trigger, Update starts damage_player,
 * which calls hit(10, false, false) on the most recently entered one and sets can_damage false for
 * 0.1 seconds, so hits repeat at most every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class BurnPlayerWallBossScript : MonoBehaviour {
	
	private bool player_enter;
	private bool can_damage = true;
	
	private LifeCharScript player;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (player_enter && can_damage) {
			StartCoroutine(damage_player());
		}
	}
	
	IEnumerator damage_player(){
		can_damage = false;
		
		player.hit (10, false, false);
		
		yield return new WaitForSeconds(0.1f);
		can_damage = true;
	}
	
	void OnTriggerEnter(Collider c) {
		if (c.GetComponent<LifeCharScript>()) {
			
			player = c.GetComponent<LifeCharScript>();
			player_enter = true;
		}
	}
	
	void OnTriggerExit(Collider c) {
		if( c.GetComponent<LifeCharScript>()){
			player_enter = false;
		}
	}
}

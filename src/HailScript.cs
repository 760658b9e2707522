/*
 * Hailstone that falls straight down while ready. Its first trigger contact plays the explosion,
 * and a living enemy it touches is frozen for 6 s and takes damage, doubled on a crit. It then
 * hides its plane and collider, deactivates a second later and re-arms itself for the next
 * activation.
 */
using UnityEngine;
using System.Collections;

public class HailScript : MonoBehaviour {

	public float speed = 35;
	bool ready = true;

	public float damage;
	public float multi_dmg;
	public bool crit;

	ParticleSystem explosion;
	GameObject plane;
	SphereCollider myCollider;

	void  Awake () {
		plane = transform.Find ("plane").gameObject;
		myCollider = GetComponent<SphereCollider>();
		explosion = transform.Find ("explosion").GetComponent<ParticleSystem>();
		// Computed once in Awake, with 5 added per power level before the multiplier. Example:
		// damage 10, level 2 and multi_dmg 1.5 give (10+10)*1.5 = 30.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
		damage *= multi_dmg;
	}

	public void setReady () {
		plane.SetActive(true);
		myCollider.enabled = true;
		ready = true;
	}

	void  Start () {
	
	}
	
	void  Update () {
		if (ready)
		{
			transform.position += Vector3.down * Time.deltaTime * speed;
		}
	}

	void OnTriggerEnter (Collider other) {
		// Any trigger contact, enemy or not, plays the explosion and ends the fall.
		explosion.Play();
		if (other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			other.SendMessageUpwards("frost", 6.0f, SendMessageOptions.DontRequireReceiver);
			other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
			if (crit)
			{
				other.SendMessageUpwards("receiveDamage", damage*2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				other.SendMessageUpwards("receiveDamage",damage, SendMessageOptions.DontRequireReceiver);
			}
		}
		ready = false;
		plane.SetActive(false);
		myCollider.enabled = false;
		StartCoroutine(restart_hail());
	}

	IEnumerator restart_hail () {
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
		setReady();
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Light + shadow ultimate: a vortex that opens distance ahead for 4 s. It pulls the living
/// monsters within reach to its centre and hurts them every half second, each hit doubled on a
/// crit. Then it hides by itself, ready to be cast again.
/// </summary>
public class VortexScript : MonoBehaviour {

	public bool crit;
	public float damage = 10;
	public float reach = 12;
	public float distance = 23;
	public float pull = 10;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		// ButtonWScript leaves its rotation alone: it opens ahead the way the player faces the
		// portal.
		transform.position += transform.forward * distance;
		StartCoroutine(hurt());
	}

	void Update () {
		// Faster than the monsters walk, on the ground, up to a unit from the centre.
		foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256)) // 256 == enemy
		{
			Vector3 to_centre = transform.position - c.transform.position;
			to_centre.y = 0;
			if (c.GetComponent<EnemyScript>() && to_centre.magnitude > 1)
				c.transform.position += to_centre.normalized * pull * Time.deltaTime;
		}
	}

	IEnumerator hurt () {
		// Each hit comes after a wait, so crit, set after setReady, is known by the first.
		for (int i = 0; i < 8; i++)
		{
			yield return new WaitForSeconds(0.5f);
			foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256))
			{
				c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
				c.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
			}
		}
		gameObject.SetActive(false);
	}
}

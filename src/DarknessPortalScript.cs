using UnityEngine;
using System.Collections;

/// <summary>
/// Fire + shadow ultimate: a portal of darkness that opens distance ahead and burns the living
/// monsters within reach of it every half second, eight times, each burn doubled on a crit. A
/// monster that lives through a burn is weakened, taking 25% more damage for 7 s
/// (EnemyScript.increase_damage_receive). Then it hides by itself, ready to be cast again.
/// </summary>
public class DarknessPortalScript : MonoBehaviour {

	public bool crit;
	public float damage = 10;
	public float reach = 8;
	public float distance = 23;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		// ButtonWScript leaves its rotation alone: it opens ahead the way the player faces the
		// portal.
		transform.position += transform.forward * distance;
		StartCoroutine(burn());
	}

	IEnumerator burn () {
		// Each burn comes after a wait, so crit, set after setReady, is known by the first.
		for (int i = 0; i < 8; i++)
		{
			yield return new WaitForSeconds(0.5f);
			foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256)) // 256 == enemy
			{
				EnemyScript enemy = c.GetComponent<EnemyScript>();
				if (enemy)
				{
					c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
					c.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
					if (!enemy.is_dead)
						enemy.increase_damage_receive(0.25f);
				}
			}
		}
		gameObject.SetActive(false);
	}
}

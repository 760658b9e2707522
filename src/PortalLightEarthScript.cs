using UnityEngine;
using System.Collections;

/// <summary>
/// Light + earth ultimate: a portal of light where it is cast. Half a second later every living
/// monster within reach takes a hit, doubled on a crit, and each one that lives and came from the
/// portal (it has a spawn; the boss has none) is sent back there, its stone dropped
/// (EnemyScript.teleport). A second later it hides by itself, ready to be cast again.
/// </summary>
public class PortalLightEarthScript : MonoBehaviour {

	public bool crit;
	public float damage = 20;
	public float reach = 60;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		StartCoroutine(send_back());
	}

	IEnumerator send_back () {
		// The wait lets ButtonWScript set crit after setReady.
		yield return new WaitForSeconds(0.5f);
		foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256)) // 256 == enemy
		{
			EnemyScript enemy = c.GetComponent<EnemyScript>();
			if (enemy)
			{
				c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
				c.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
				if (!enemy.is_dead && enemy.spawn)
					enemy.teleport();
			}
		}
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Light + ice ultimate: a prism of ice that stands where it is cast and, each second for 4 s,
/// throws rays of light at every living monster within reach: it freezes 2 s and takes a hit,
/// doubled on a crit, and if it lives it is marked, its next hit taking 5 more
/// (EnemyScript.receive_mark). Then it hides by itself, ready to be cast again.
/// </summary>
public class PrismeScript : MonoBehaviour {

	public bool crit;
	public float damage = 15;
	public float reach = 60;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		StartCoroutine(rays());
	}

	IEnumerator rays () {
		// Each volley comes after a wait, so crit, set after setReady, is known by the first.
		for (int i = 0; i < 4; i++)
		{
			yield return new WaitForSeconds(1);
			foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256)) // 256 == enemy
			{
				EnemyScript enemy = c.GetComponent<EnemyScript>();
				if (enemy)
				{
					enemy.frost(2);
					c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
					c.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
					if (!enemy.is_dead)
						enemy.receive_mark(5);
				}
			}
		}
		gameObject.SetActive(false);
	}
}

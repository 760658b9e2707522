using UnityEngine;
using System.Collections;

/// <summary>
/// Shadow + earth ultimate: a dark tower that rises where it is cast and, every half second for 6
/// s, shoots the nearest living monster within reach: a hit, and if it lives it is weakened,
/// taking 25% more damage for 7 s (EnemyScript.increase_damage_receive). Nobody sets a crit for it.
/// Then it hides by itself, ready to be cast again.
/// </summary>
public class TowerScript : MonoBehaviour {

	public float damage = 10;
	public float reach = 60;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		StartCoroutine(shoot());
	}

	IEnumerator shoot () {
		for (int i = 0; i < 12; i++)
		{
			yield return new WaitForSeconds(0.5f);
			EnemyScript nearest = null;
			foreach (Collider c in Physics.OverlapSphere(transform.position, reach, 256)) // 256 == enemy
			{
				EnemyScript enemy = c.GetComponent<EnemyScript>();
				if (enemy && (nearest == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, nearest.transform.position)))
					nearest = enemy;
			}
			if (nearest)
			{
				nearest.receiveDamage(damage);
				if (!nearest.is_dead)
					nearest.increase_damage_receive(0.25f);
			}
		}
		gameObject.SetActive(false);
	}
}

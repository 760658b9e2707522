using UnityEngine;
using System.Collections;

/// <summary>
/// Light + electricity ultimate: a tempest where it is cast. Every half second for 4 s a bolt of
/// lightning strikes one living monster within reach, picked at random: stunned half a second and
/// hit, doubled on a crit. Then it hides by itself, ready to be cast again.
/// </summary>
public class TempestScript : MonoBehaviour {

	public bool crit;
	public float damage = 15;
	public float reach = 60;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
	}

	public void setReady () {
		StartCoroutine(strike());
	}

	IEnumerator strike () {
		// Each bolt comes after a wait, so crit, set after setReady, is known by the first.
		for (int i = 0; i < 8; i++)
		{
			yield return new WaitForSeconds(0.5f);
			Collider[] targets = Physics.OverlapSphere(transform.position, reach, 256); // 256 == enemy
			if (targets.Length > 0)
			{
				Collider c = targets[Random.Range(0, targets.Length)];
				if (c.GetComponent<EnemyScript>())
					c.GetComponent<EnemyScript>().stun(0.5f);
				c.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
				c.SendMessageUpwards("receiveDamage", crit ? damage * 2 : damage, SendMessageOptions.DontRequireReceiver);
			}
		}
		gameObject.SetActive(false);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Fire + earth ultimate: a rain of meteors. rain_fire drops its ten meteors (MeteoriteScript) one
/// every 0.25 s, each from 18 above a living monster within reach, in turn; a meteor hits the
/// monsters where it lands, doubled on a crit. A second after the last it hides by itself, ready to
/// be cast again.
/// </summary>
public class SpawnMeteorScript : MonoBehaviour {

	public bool crit;
	public GameObject meteor;
	public float damage = 15;
	public float reach = 60;

	private GameObject[] pool;

	void Awake () {
		// Power adds 5 a level, as for the hail.
		damage += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5;
		pool = new GameObject[10];
		for (int i = 0; i < pool.Length; i++)
		{
			pool[i] = Instantiate(meteor) as GameObject;
			pool[i].SetActive(false);
		}
	}

	public void rain_fire () {
		StartCoroutine(rain());
	}

	IEnumerator rain () {
		// Each meteor comes after a wait, so crit, set after rain_fire, is known by the first.
		for (int i = 0; i < pool.Length; i++)
		{
			yield return new WaitForSeconds(0.25f);
			Collider[] targets = Physics.OverlapSphere(transform.position, reach, 256); // 256 == enemy
			if (targets.Length > 0)
			{
				pool[i].GetComponent<MeteoriteScript>().damage = crit ? damage * 2 : damage;
				pool[i].transform.position = targets[i % targets.Length].transform.position + Vector3.up * 18;
				pool[i].SetActive(true);
			}
		}
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
}

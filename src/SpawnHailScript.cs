using UnityEngine;
using System.Collections;

/// <summary>
/// Electricity + ice ultimate: a storm of hail. launch drops its ten hailstones (HailScript) one
/// every 0.2 s, each from 10 above a living monster within reach, in turn; a hailstone freezes and
/// hits the monster it meets, doubled on a crit. A second after the last, the hailstones that met
/// nothing are put away and it hides by itself, ready to be cast again.
/// </summary>
public class SpawnHailScript : MonoBehaviour {

	public bool crit;
	public GameObject hail;
	public float reach = 60;

	private GameObject[] pool;

	void Awake () {
		pool = new GameObject[10];
		for (int i = 0; i < pool.Length; i++)
		{
			pool[i] = Instantiate(hail) as GameObject;
			pool[i].SetActive(false);
		}
	}

	public void launch () {
		StartCoroutine(storm());
	}

	IEnumerator storm () {
		// Each hailstone comes after a wait, so crit, set after launch, is known by the first.
		for (int i = 0; i < pool.Length; i++)
		{
			yield return new WaitForSeconds(0.2f);
			Collider[] targets = Physics.OverlapSphere(transform.position, reach, 256); // 256 == enemy
			if (targets.Length > 0)
			{
				pool[i].transform.position = targets[i % targets.Length].transform.position + Vector3.up * 10;
				pool[i].SetActive(true);
				pool[i].GetComponent<HailScript>().crit = crit;
				// Rearms a hailstone put away before its own restart.
				pool[i].GetComponent<HailScript>().setReady();
			}
		}
		yield return new WaitForSeconds(1);
		foreach (GameObject h in pool)
		{
			h.SetActive(false);
		}
		gameObject.SetActive(false);
	}
}

/*
 * Freezes each living enemy entering its trigger for frost_duration seconds, and deactivates
 * itself that many seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class FrostAreaScript : MonoBehaviour {

	public float frost_duration;

	void  Start () {
		StartCoroutine(kill_me());
	}
	
	void  Update () {
	
	}

	void  OnTriggerEnter ( Collider other  ){
		if (other.GetComponent<EnemyScript>() && !other.GetComponent<EnemyScript>().is_dead)
		{
			other.SendMessageUpwards("frost", frost_duration, SendMessageOptions.DontRequireReceiver);
		}
	}

	IEnumerator  kill_me (){
		yield return new WaitForSeconds(frost_duration);
		gameObject.SetActive(false);
	}
}

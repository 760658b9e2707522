/*
 * Floating health bar that follows attach, turns to face the main camera, and deactivates 2 s
 * after the last damage call. The life bar resizes at once, while the white bar keeps the old size
 * and catches up a second later.
 */
using UnityEngine;
using System.Collections;

public class HealthBar3Scrip : MonoBehaviour {

	public GameObject attach;
	public float size;
	public float max_size;
	public float save_size;
	public float time_hit;

	public GameObject health_bar;
	public GameObject white_bar;

	void  Awake () {
		health_bar = transform.FindChild("life").gameObject;
		white_bar = transform.FindChild("white").gameObject;
	}

	void  Start () {
		StartCoroutine(kill());
	}

	void  Update () {
		if(attach) 
		{
			if (save_size != size)
			{
				// This runs every frame while the sizes differ, so several catch-up coroutines can
				// overlap until save_size updates.
				StartCoroutine(change_size_white());
			}
			transform.position = attach.transform.position;
			Vector3 targetPos = Camera.main.transform.position - transform.position;
			Quaternion newRotation = Quaternion.LookRotation(targetPos * -1.0f);
			transform.rotation = newRotation;

		}
	}

	public void damage ( float new_life  ){
		stay_alive ();
		size = new_life;
		// Width is proportional to life, at 3.3 when full: 50 of a max of 100 gives 1.65.
		health_bar.transform.localScale = new Vector3 ( size/max_size * 3.3f, 1, 0.001f);
	}

	IEnumerator change_size_white () {
		white_bar.transform.localScale = new Vector3 ( save_size/max_size * 3.3f, 1, 0.001f);
		yield return new WaitForSeconds(1);
		save_size = size;
		white_bar.transform.localScale = new Vector3 ( save_size/max_size * 3.3f, 1, 0.001f);
	}

	public void stay_alive () {
		// Stopping every coroutine also cancels a pending white-bar catch-up.
		StopAllCoroutines();
		StartCoroutine(kill());
	}

	IEnumerator kill () {
		yield return new WaitForSeconds(2);
		gameObject.SetActive(false);
	}
}

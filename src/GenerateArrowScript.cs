using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns arrows at the "Bow" transform while Space is held, at most one every fireRate seconds.
/// </summary>
public class GenerateArrowScript : MonoBehaviour {

	public GameObject arrow;
	private Transform bow;
	public float fireRate = 0.3f;
	private bool canFire = true;


	void  Start () {
		bow = GameObject.Find ("Bow").transform;
	}
	
	void  Update () {
		// fire clears canFire before its first yield, so holding the key never overlaps two shots.
		if(Input.GetKey(KeyCode.Space) && canFire == true)
		{
			StartCoroutine(fire());
		}
	}

	// Restart fire after 'fireRate'
	IEnumerator fire (){
		// This particular bullet has been fired
		canFire = false;
		// Instantiates our bullet object at the defined firePoints position, with its forward direction equal to the firePoints forward direction
		Instantiate(arrow, bow.transform.position, bow.rotation);
		// Waits 'fireRate' amount before giving player ability to fire again
		yield return new WaitForSeconds(fireRate);
		canFire = true;
	}
}

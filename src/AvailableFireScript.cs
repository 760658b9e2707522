/*
 * Trigger volume that marks enemies standing inside it. Entering sets area_fire on the enemy's
 * AttackScript and leaving clears it; objects without the Enemy tag or that component are ignored.
 */
using UnityEngine;

public class AvailableFireScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag != null){
			if(other.tag == "Enemy"){
				if(other.GetComponent<AttackScript>())
					other.GetComponent<AttackScript>().area_fire = true;
			}
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Enemy")
			if(other.GetComponent<AttackScript>())
				other.GetComponent<AttackScript>().area_fire = false;
	}
}

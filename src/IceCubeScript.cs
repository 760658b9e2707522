/*
 * Ice block that freezes any collider tagged Enemy for frost_duration seconds on contact, then
 * deactivates itself.
 */
using UnityEngine;

public class IceCubeScript : MonoBehaviour {

	public float frost_duration;

	void  Start () {
	
	}
	
	void  Update () {
	
	}

	void  OnTriggerEnter ( Collider other  ){
		if(other.tag=="Enemy") // if enemy
		{
			other.SendMessageUpwards("frost", frost_duration, SendMessageOptions.DontRequireReceiver);
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

public class SpawnMeteorScript : MonoBehaviour {

	public bool crit;

	public void rain_fire () {
	}
}

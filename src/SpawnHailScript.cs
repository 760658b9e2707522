using UnityEngine;

public class SpawnHailScript : MonoBehaviour {

	public bool crit;

	public void launch () {
	}
}

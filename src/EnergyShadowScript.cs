using UnityEngine;

public class EnergyShadowScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

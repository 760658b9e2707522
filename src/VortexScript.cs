using UnityEngine;

public class VortexScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

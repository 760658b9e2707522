using UnityEngine;

public class ShadowBallScript : MonoBehaviour {

	public float speed_cast;
	public bool crit;
	public bool special = false;
	public float load;

	public void restart () {
	}

	public void setReady () {
	}
}

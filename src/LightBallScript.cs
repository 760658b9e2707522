using UnityEngine;

public class LightBallScript : MonoBehaviour {

	public float speed_cast;
	public bool crit;
	public bool special = false;
	public float size;

	public void restart () {
	}

	public void setReady () {
	}
}

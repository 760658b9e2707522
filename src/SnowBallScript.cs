using UnityEngine;

public class SnowBallScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

using UnityEngine;

public class IceBigBallScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

using UnityEngine;

public class KameaScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

using UnityEngine;

public class TempestScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

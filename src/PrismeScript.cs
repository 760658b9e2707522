using UnityEngine;

public class PrismeScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

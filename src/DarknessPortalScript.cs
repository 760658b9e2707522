using UnityEngine;

public class DarknessPortalScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

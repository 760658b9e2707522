using UnityEngine;

public class PortalLightEarthScript : MonoBehaviour {

	public bool crit;

	public void setReady () {
	}
}

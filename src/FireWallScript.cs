using UnityEngine;

public class FireWallScript : MonoBehaviour {

	public void setReady () {
	}
}

using UnityEngine;

public class TowerScript : MonoBehaviour {

	public void setReady () {
	}
}

using UnityEngine;

public class TrapScript : MonoBehaviour {

	public float size_taunt;

	public void setReady () {
	}

	public void aggro_ae () {
	}
}

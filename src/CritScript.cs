using UnityEngine;

public class CritScript : MonoBehaviour {

	public bool state_aff () {
		return false;
	}

	public void change_state () {
	}
}

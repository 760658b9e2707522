using UnityEngine;

public class RotateAroundScript : MonoBehaviour {

	public bool can_rotate = true;
	public Transform target;

	public void stop_rotation () {
	}
}

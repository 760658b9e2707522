using UnityEngine;

/// <summary>
/// Turns its object while can_rotate: around target when it has one (an earth shield around the
/// player), else on itself (the menu's decor).
/// </summary>
public class RotateAroundScript : MonoBehaviour {

	public bool can_rotate = true;
	public Transform target;
	// Degrees per second.
	private float speed = 90f;

	void Update () {
		if(can_rotate){
			if(target != null){
				transform.RotateAround(target.position, Vector3.up, speed * Time.deltaTime);
			}
			else{
				transform.Rotate(0, speed * Time.deltaTime, 0);
			}
		}
	}

	public void stop_rotation () {
		can_rotate = false;
	}
}

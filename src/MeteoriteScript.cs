using UnityEngine;

/// <summary>
/// A meteor: it falls from where it is activated and, on the ground (height 0, where the monsters
/// walk), hits every living monster within 5 for damage, then hides until it is dropped again.
/// </summary>
public class MeteoriteScript : MonoBehaviour {

	public float damage;
	public float speed = 40;

	void Update () {
		transform.position += Vector3.down * speed * Time.deltaTime;
		if (transform.position.y <= 0)
		{
			foreach (Collider c in Physics.OverlapSphere(transform.position, 5, 256)) // 256 == enemy
			{
				c.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
			}
			gameObject.SetActive(false);
		}
	}
}

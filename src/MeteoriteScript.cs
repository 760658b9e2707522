using UnityEngine;

public class MeteoriteScript : MonoBehaviour {

	public float damage;
}

/*
 * Projectile that moves along its facing every frame until it touches an object tagged Player. It
 * then hides its inner bolt, turns off its collider, stops, plays the explosion particle systems
 * and deals its damage through the player's LifeCharScript. restart() readies it to be fired
 * again.
 */
using UnityEngine;

public class VoodooProjectileScript : MonoBehaviour {
	
	public float speed;
	public int damage = 10;
	private bool move = true;
	private ParticleSystem[] explosion;
	private SphereCollider _my_Collider;
	private GameObject bolt_inner;
	
	void Awake()
	{
		if(transform.Find("bolt_inner"))
			bolt_inner = transform.Find("bolt_inner").gameObject;
		_my_Collider = GetComponent<SphereCollider>();
		explosion = transform.Find("particles_explosion").GetComponentsInChildren<ParticleSystem>();
	}
	
	// Use this for initialization
	void Start () {
 	}
	
	public void restart()
	{
		transform.rotation = Quaternion.identity;
		// Turning 180 degrees from identity points forward along world negative Z.
		transform.Rotate(0, 180, 0);
		bolt_inner.SetActive(true);
		_my_Collider.enabled = true;
		move = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(move)
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag != null)
		{
			if(other.tag == "Player")
			{
				bolt_inner.SetActive(false);
				// Turning the collider off at once keeps one projectile from triggering a second
				// hit.
				_my_Collider.enabled = false;
				move = false;
				play_explosion();
				other.GetComponent<LifeCharScript>().hit(damage, true, false);
			}
		}
	}
	
	public void play_explosion()
	{
		foreach(ParticleSystem ps in explosion)
			ps.Play();
	}
}

/*
 * Controls one pooled ground bolt. restart shows its mesh and, after 1 second, damages every
 * LifeCharScript within radius on layer 10, then hides the mesh and plays both explosion effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundBoltScript : MonoBehaviour
{
	public ParticleSystem explosion_particles;
	public ParticleSystem explosion_ae;

	public MeshRenderer bolt;

	public Collider[] collider;

	public float radius = 5f;

	public int damage = 20;

	void Start()
	{
	}

	void Update()
	{

	}

	public void restart()
	{
		bolt.enabled = true;

		StartCoroutine(explode());
	}

	IEnumerator explode()
	{
		yield return new WaitForSeconds(1f);

		// 1 << 10 is a mask that holds only layer 10.
		collider = Physics.OverlapSphere(transform.position, radius, 1 << 10);

		foreach (Collider c in collider)
		{
			if (c.GetComponent<LifeCharScript>())
			{
				c.GetComponent<LifeCharScript>().hit(damage, false, false);
			}
		}

		bolt.enabled = false;
		explosion_particles.Play();
		explosion_ae.Play();
	}
}

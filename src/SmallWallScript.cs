/*
 * Runs a small earth wall placed on kills. The first living enemy to enter is pushed back 50 ×
 * deltaTime, flagged crit, and damaged, doubled on a crit. The wall then deactivates, so each
 * activation hits once.
 */
using UnityEngine;

public class SmallWallScript : MonoBehaviour {

    public float damage = 25;
    public bool crit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void load(float t)
    {
        // Only t above 1 enlarges the trigger, and each call multiplies the current radius, so
        // repeated calls compound.
        if (t > 1)
            GetComponent<SphereCollider>().radius *= t;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<EnemyScript>() != null && !other.GetComponent<EnemyScript>().is_dead)
        {
            other.transform.Translate(Vector3.back * Time.deltaTime * 50);
            other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
            if (crit)
            {
                other.SendMessageUpwards("receiveDamage", damage * 2, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                other.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
            }
            gameObject.SetActive(false);
        }
    }
}

/*
 * Runs a burn that sticks to one enemy. Every frame it moves to the enemy and, if no tick is
 * pending, starts one that waits 1 s and then deals damage, doubled on a crit. It destroys itself
 * once the enemy is gone, lacks EnemyScript or is dead, and also time seconds after Start. A
 * killing tick may grant a fire bonus and spawn a fire explosion.
 */
using UnityEngine;
using System.Collections;

public class EnemyBurnScript : MonoBehaviour {

    public GameObject enemy;
    public float damage;
    public bool crit;
    public GameObject explosion;
    public float time;

    private bool cd = true;

    private BonusScript bonus;
    private GameSettingsScript settings;
	// Use this for initialization
	void Start () {
        bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
        StartCoroutine(stopFire());
	}
	
	// Update is called once per frame
	void Update () {
        // Each tick deals at least 1, e.g. a quarter of 2 (0.5) is raised to 1.
        if (damage < 1)
        {
            damage = 1;
        }
        if (enemy != null && enemy.GetComponent<EnemyScript>() != null && !enemy.GetComponent<EnemyScript>().is_dead)
        {
            transform.position = enemy.transform.position;
            // cd stays false while a tick waits, so only one DOT runs at a time and ticks come
            // about once per second.
            if (cd)
            {
                StartCoroutine(DOT());
            }
        }
        else
        {
            DestroyObject(this.gameObject);
        }
	}

    IEnumerator DOT()
    {
        cd = false;
        yield return new WaitForSeconds(1);
        enemy.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
        if (crit)
        {
            enemy.SendMessageUpwards("receiveDamage", damage * 2, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            enemy.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
        if (enemy.GetComponent<EnemyScript>() != null)
        {
            // Checked after the damage, so the tick that kills triggers option 1 (bonus) and
            // option 0 (explosion).
            if(enemy.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(1, GameSettingsScript.spells.fire))
            {
                bonus.increase_damage_time_3(1);
                
            }
            if (enemy.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(0, GameSettingsScript.spells.fire))
            {
                explode_enemy();
            }

        }
        cd = true;
    }

    private void explode_enemy()
    {
        GameObject instance = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
        instance.GetComponentInChildren<FireBallExplosionScript>().crit =  crit;
        if (crit == true)
        {
            // The explosion is flagged crit and gets the tick damage, doubled when crit is set.
            instance.GetComponentInChildren<FireBallExplosionScript>().damage = damage * 2;
        }
        else
        {
            instance.GetComponentInChildren<FireBallExplosionScript>().damage = damage;
        }
        
    }

    IEnumerator stopFire()
    {
        // time is read when Start runs, so a value the creator sets right after Instantiate takes
        // effect; with time 2 there is room for about two ticks.
        yield return new WaitForSeconds(time);
        DestroyObject(transform.gameObject);
    }
}

/*
 * Runs a short-lived earth blast. When a living enemy enters its trigger, the blast plays its
 * particles, knocks the enemy back and may stun it. It then sends is_crit and receiveDamage, with
 * damage doubled on a crit, and on a kill it may spawn a small wall or raise a cast bonus. Each
 * option is read from the rock entries of the game settings by index. Start may enlarge the
 * trigger and schedules deactivation 0.5 s later, so the blast only catches enemies inside that
 * window.
 */
using UnityEngine;
using System.Collections;

public class EarthBallExplosionScript : MonoBehaviour
{

    public float damage = 25;
    public GameObject trap_taunt;
    public GameObject wall;
    public bool crit;
    private BonusScript bonus;
    private GameSettingsScript settings;
    
    public ParticleSystem[] particles_explosion;
    
    // Use this for initialization
    void Awake()
    {
        bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();  
        
        // Fills the array from every ParticleSystem under the child particles_explosion,
        // overwriting anything set in the inspector.
        particles_explosion = transform.Find("particles_explosion").GetComponentsInChildren<ParticleSystem>();
    }

    public void explosion_particles_emit()
    {
        foreach(ParticleSystem part in particles_explosion)
        {
            part.Play();
        }
    }

    void Start()
    {


        if(settings.get_value_spells(8, GameSettingsScript.spells.rock))
        {
            // Option 8 grows the trigger by 30%, e.g. radius 5 becomes 6.5, once per instance
            // since Start runs once.
            this.GetComponent<SphereCollider>().radius *= 1.3f;
        }
        StartCoroutine(destroy());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void load(float t)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<EnemyScript>() != null && !other.GetComponent<EnemyScript>().is_dead)
        {
            explosion_particles_emit();

            // The push is along the enemy's own local back axis and scales with frame time; option
            // 5 doubles it from 50 to 100 × deltaTime.
            if (settings.get_value_spells(5, GameSettingsScript.spells.rock))
            {
                other.transform.Translate(Vector3.back * Time.deltaTime * 100);
            }
            else
            {
                other.transform.Translate(Vector3.back * Time.deltaTime * 50);
            }
            //Tout arreter si + de 50% de vie
            if (other.GetComponent<EnemyScript>().more_than_50life())
            {
                if (settings.get_value_spells(4, GameSettingsScript.spells.rock))
                {
                    other.GetComponent<EnemyScript>().stun(1);
                }
                if (settings.get_value_spells(5, GameSettingsScript.spells.rock))
                {
                }
            }
            // is_crit goes out before receiveDamage so the receiver already has the crit flag when
            // the damage arrives.
            other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);
            if (crit)
            {
                if (settings.get_value_spells(6, GameSettingsScript.spells.rock))
                {
                    // On a crit, option 6 adds another 50 × deltaTime push, for a total of 100 or
                    // 150 depending on option 5.
                    other.transform.Translate(Vector3.back * Time.deltaTime * 50);
                }
                if (settings.get_value_spells(7, GameSettingsScript.spells.rock))
                {
                  Instantiate(trap_taunt, transform.position, transform.rotation);
                }
                other.SendMessageUpwards("receiveDamage", damage * 2, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                other.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
            }

            // This is checked after receiveDamage, so a hit that kills the enemy triggers the
            // on-kill options.
            if (other.GetComponent<EnemyScript>().is_dead)
            {
                if (settings.get_value_spells(0, GameSettingsScript.spells.rock))
                {
                    GameObject instance = Instantiate(wall, other.transform.position, transform.rotation) as GameObject;
                    // The wall gets a quarter of this blast's base damage (25 gives 6.25) and the
                    // same crit flag, which SmallWallScript doubles on its own hit.
                    instance.GetComponent<SmallWallScript>().damage = damage / 4;
                    instance.GetComponent<SmallWallScript>().crit = crit;
                }
                if (settings.get_value_spells(1, GameSettingsScript.spells.rock))
                {
                    bonus.increase_cast_3(0.3f);
                }
                
            }

            // Detaching the child Particles means it is no longer deactivated together with this
            // blast.
            if (transform.Find("Particles"))
                transform.Find("Particles").transform.parent = null;


        }
    }


    IEnumerator destroy()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }
}

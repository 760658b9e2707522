/*
 * Runs a fire blast. Start may enlarge it and raise its damage, plays a sound and schedules
 * deactivation after 0.5 s. Each non-trigger collider, or any collider tagged Enemy, that enters
 * gets is_crit, a burn object following it, and direct damage. A kill may grant a bonus and spawn
 * a weaker copy of this blast. Options are the fire entries of the game settings by index.
 */
using UnityEngine;
using System.Collections;

public class FireBallExplosionScript : MonoBehaviour
{
    public float damage = 20;
    public GameObject burn;
    public bool crit;
    private BonusScript bonus;

    public GameSettingsScript settings;

    public float multi_dmg = 3;

    public AudioClip clip;
    // Use this for initialization
    void Awake()
    {
        bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
        if(settings.get_value_spells(8, GameSettingsScript.spells.fire))
        {
            this.GetComponent<SphereCollider>().radius *= 1.3f;
        }
        if (settings.get_value_spells(9, GameSettingsScript.spells.fire))
        {
            // Option 9 multiplies damage by 1.15, e.g. 20 → 23, once per instance in Start.
            damage *= 1.15f;
        }
        StartCoroutine(destroy());
        AudioSource.PlayClipAtPoint(clip, transform.position);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {

        // Any non-trigger collider passes whatever its tag, and its burn object destroys itself on
        // its next Update if the target has no EnemyScript.
        if (!other.isTrigger || other.tag == "Enemy")
        {
            other.SendMessageUpwards("is_crit", crit, SendMessageOptions.DontRequireReceiver);

            GameObject instance;
            float tmp_damage = damage;
            //Si l'ennemi a plus de 50% de vie, les dégâts augmenter de 10%
            if (other.GetComponent<EnemyScript>() != null && other.GetComponent<EnemyScript>().more_than_50life() && settings.get_value_spells(5, GameSettingsScript.spells.fire))
            {
                // Option 5 against an enemy above half life: 20 becomes 22.
                tmp_damage = damage * 1.1f;
            }

            // A crit with option 6 burns for 2 s at a quarter. Otherwise the burn deals a quarter,
            // or a third with option 7, and lasts 4 s with option 4, or else the burn prefab's own
            // time.
            if (crit == true && settings.get_value_spells(6, GameSettingsScript.spells.fire))
            {

                instance = Instantiate(burn, transform.position, transform.rotation) as GameObject;
                instance.GetComponent<EnemyBurnScript>().crit = crit;
                instance.GetComponent<EnemyBurnScript>().enemy = other.gameObject;
                instance.GetComponent<EnemyBurnScript>().damage = tmp_damage / 4;
                instance.GetComponent<EnemyBurnScript>().time = 2;
            }
            else
            {
                instance = Instantiate(burn, transform.position, transform.rotation) as GameObject;
                instance.GetComponent<EnemyBurnScript>().crit = crit;
                instance.GetComponent<EnemyBurnScript>().enemy = other.gameObject;
                if (settings.get_value_spells(7, GameSettingsScript.spells.fire))
                {
                    instance.GetComponent<EnemyBurnScript>().damage = tmp_damage / 3;
                }
                else
                {
                    instance.GetComponent<EnemyBurnScript>().damage = tmp_damage / 4;
                }
                if (settings.get_value_spells(4, GameSettingsScript.spells.fire))
                {

                    instance.GetComponent<EnemyBurnScript>().time = 4;
                }
            }

            // Direct damage is not doubled here on a crit; crit only sets the flag and doubles the
            // burn ticks.
            other.SendMessageUpwards("receiveDamage", tmp_damage, SendMessageOptions.DontRequireReceiver);
            if (other.GetComponent<EnemyScript>() != null)
            {
                if (other.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(1, GameSettingsScript.spells.fire))
                {
                    bonus.increase_damage_time_3(1);

                }
                if (other.GetComponent<EnemyScript>().is_dead && settings.get_value_spells(0, GameSettingsScript.spells.fire))
                {
                    explode_enemy(0);
                }
            }

            // The timer from Start is still running, so this adds a second deactivation and
            // whichever ends first hides the blast.
            StartCoroutine(destroy());


        }
    }

    private void explode_enemy(float l)
    {
        // The clone copies this object's current values, including the already enlarged radius.
        // Its own Start then applies options 8 and 9 again, so the copy deals damage / 4 × 1.15
        // with option 9.
        GameObject instance = Instantiate(this.gameObject, transform.position, transform.rotation) as GameObject;
        instance.GetComponentInChildren<FireBallExplosionScript>().crit = crit;
        instance.GetComponentInChildren<FireBallExplosionScript>().damage = damage / 4;
    }
    IEnumerator destroy()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }
}

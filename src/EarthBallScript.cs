/*
 * Runs an earth projectile that the player charges and then releases. charge builds load in timed
 * steps. setReady computes the launch damage and starts the ball, or for a special ball swaps in a
 * rising wall spell, and Update moves it while ready is set. On touching a living enemy it
 * collects nearby layer-8 colliders, damages each through damage_collider, then hides its mesh and
 * collider until restart reuses it. The explosion, taunt trap, five small walls and the special
 * spell are instantiated once in Awake and reused.
 */
using UnityEngine;
using System.Collections;

public class EarthBallScript : MonoBehaviour
{
    public bool wall_ready;

    /// <summary>
    /// load climbs toward speed_cast through charge steps, and fully_charge is set once it has
    /// reached it.
    /// </summary>
    public float load;
    public bool special;
    public float speed_cast;
    public Collider[] collider;

    public GameObject explosion;
    public float speed = 50;
    public float damage = 50;
    public GameObject wall;
    public GameObject small_taunt;
    private GameObject[] wall_pool;
    private int pos_wall;
    public GameObject special_spell;
    public bool ready = false;
    public bool fully_charge = false;
    public bool crit;

    /// <summary>
    /// The inspector damage is kept here so each setReady recomputes from the base instead of
    /// stacking earlier multipliers.
    /// </summary>
    private float save_damage;

    private BonusScript bonus;
    private GameSettingsScript settings;

    private float collider_radius;

    private EarthSpecialScript special_spell_script;
    public bool original = false;
    private bool can_load = true;

    private GameObject cube;
    private ParticleSystem particles_emitter;
    private TrailRenderer myTrail;

    private float time_stun;
    private float chance_to_stun;

    private ParticleSystem[] particles_explosion;
    private ParticleSystem particles;

    private SphereCollider myCollider;

    public AudioClip[] clip_hit;

    private ShieldScript player_shield;

    private ItemGeneratorScript item_bonus;
    private float calculate_dmg;

    // Use this for initialization
    void Awake()
    {
        particles = transform.Find("particles").GetComponent<ParticleSystem>();
        player_shield = GameObject.Find("Player").GetComponent<ShieldScript>();
        item_bonus = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();

        particles_explosion = transform.Find("particles_explosion").GetComponentsInChildren<ParticleSystem>();


        bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();

        cube = transform.Find("Sphere").gameObject;
        myCollider = GetComponent<SphereCollider>();
        particles_emitter = transform.Find("particles").GetComponentInChildren<ParticleSystem>();
        myTrail = transform.Find("Trail").GetComponent<TrailRenderer>();

        save_damage = damage;

        // Radius of the explosion query; option 8 makes it 6.5 instead of 5.
        collider_radius = 5;
        if (settings.get_value_spells(8, GameSettingsScript.spells.rock))
        {
            collider_radius *= 1.3f;
        }

        // These lines replace the prefab references with one scene instance each, so every hit
        // moves or re-enables the same explosion and taunt.
        explosion = Instantiate(explosion) as GameObject;
        small_taunt = Instantiate(small_taunt) as GameObject;
        small_taunt.GetComponent<TrapScript>().size_taunt = 5;
        small_taunt.SetActive(false);

        //POOL WALL
        wall_pool = new GameObject[5];
        // Five hidden walls are made up front, and pos_wall cycles through them, so a sixth kill
        // moves the first wall.
        for (int i = 0; i < wall_pool.Length; i++)
        {
            wall_pool[i] = Instantiate(wall) as GameObject;
            wall_pool[i].SetActive(false);
        }

        // Only a ball with original set creates the special spell instance and caches its
        // EarthSpecialScript.
        if (original)
        {
            special_spell = Instantiate(special_spell) as GameObject;
            special_spell_script = special_spell.GetComponentInChildren<EarthSpecialScript>();
            special_spell.SetActive(false);
        }

        time_stun = 0.5f;
        chance_to_stun = 20;

        // The flat bonus is accessory entry 3 plus power level × 1.5 (5 × 0.3). For example, level
        // 4 with an accessory value of 10 gives 16.
        calculate_dmg = item_bonus.value_equip_item_acces()[3] + GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_power) * 5 * 0.3f;
    }

    void Start()
    {

    }

    public void explosion_particles_emit()
    {
        foreach (ParticleSystem part in particles_explosion)
        {
            part.Play();
        }
    }

    /// <summary>
    /// Resets a reused ball. chance_to_stun returns to 20 because a crit may have raised it to 60,
    /// and a charge step left pending when the ball was hidden no longer blocks charging.
    /// </summary>
    public void restart()
    {
        particles.Clear();
        chance_to_stun = 20;
        ready = false;
        special = false;
        particles_emitter.Clear();
        myTrail.enabled = true;
        load = 0;
        fully_charge = false;
        can_load = true;
        // Undoes what OnTriggerEnter did on impact: turns the collider and the sphere mesh back
        // on.
        myCollider.enabled = true;
        cube.SetActive(true);
        particles.Play();
    }


    // Update is called once per frame
    void Update()
    {
        if (ready)
        {
            // Moves along the ball's local forward axis at speed units per second.
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }

    public void setReady()
    {

        // The guard keeps repeated calls during flight from starting more hide timers or
        // reapplying multipliers.
        if (!ready)
        {
            StartCoroutine(active_false());
            // With base 50 and a bonus of 16, damage is 66. With option 9 and two active shields
            // it becomes 66 × 1.2 = 79.2.
            damage = save_damage + calculate_dmg;
            if (settings.get_value_spells(9, GameSettingsScript.spells.rock))
            {
                damage *= (1 + (0.1f * player_shield.count_active()));
            }
            if(special)
            {
                // make_wall hides this ball and releases the wall spell, yet ready is still set
                // below.
                make_wall();
                AudioSource.PlayClipAtPoint(clip_hit[1], transform.position);
            }
            else
            {
                AudioSource.PlayClipAtPoint(clip_hit[0], transform.position);
            }
            ready = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        bool stun = false;
        // A special ball ignores contact, because its damage comes from the wall spell instead.
        if (other.collider.GetComponent<EnemyScript>() != null && !other.collider.GetComponent<EnemyScript>().is_dead && !special)
        {
            // The query below uses the mask 1 << 8, so only colliders on layer 8 within
            // collider_radius of the ball are damaged.
            explosion.transform.position = transform.position;
            explosion_particles_emit();

            //retienne dans un tableau tout les perso autour de l'explosion que l'on applique le dégat un par un


            collider = Physics.OverlapSphere(transform.position, collider_radius, 1 << 8);
            // On a crit, option 6 raises the stun chance to 60 until restart, and option 7 moves
            // the pooled taunt onto the touched enemy and fires its area aggro.
            if (crit)
            {
                if (settings.get_value_spells(6, GameSettingsScript.spells.rock))
                {
                    chance_to_stun = 60;
                }
                if(settings.get_value_spells(7, GameSettingsScript.spells.rock))
                {
                    small_taunt.transform.position = other.transform.position;
                    small_taunt.SetActive(true);
                    small_taunt.GetComponent<TrapScript>().aggro_ae();
                }
            }
            // With integer arguments Random.Range gives 0 to 100 inclusive. A chance of 20
            // therefore stuns on 21 of 101 rolls. The roll is passed on so damage_collider can
            // compare it against a widened threshold.
            float value_random = Random.Range(0, 101);
            if (value_random <= chance_to_stun)
                stun = true;
            // All targets share one roll, so they are stunned together or not at all, except for
            // the option-5 widening below.
            foreach (Collider c in collider)
            {
                damage_collider(c, damage, stun, value_random);
            }

            // Disabling the collider keeps the ball from exploding twice; the active_false timer
            // started in setReady still deactivates the object later.
            ready = false;
            myCollider.enabled = false;
            cube.SetActive(false);
            particles.Stop();
        }
    }

    private void damage_collider(Collider c, float tmp_damage, bool stun, float value_random)
    {

        // For enemies above half life, option 4 sets time_stun to 0.6 s (restart does not set it
        // back), and option 5 widens the threshold by 10, so roll 25 against chance 20 still
        // stuns.
        if (c.GetComponent<EnemyScript>() != null && c.GetComponent<EnemyScript>().more_than_50life())
        {
            if (settings.get_value_spells(4, GameSettingsScript.spells.rock))
            {
                time_stun = .6f;
            }
            if (settings.get_value_spells(5, GameSettingsScript.spells.rock) && value_random <= chance_to_stun + 10)
            {
                stun = true;
            }
        }
        if (crit)
        {
            c.SendMessageUpwards("is_crit",true, SendMessageOptions.DontRequireReceiver);
            // Crit damage is doubled; here is_crit is only sent when the hit is a crit.
            c.SendMessageUpwards("receiveDamage", tmp_damage * 2, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            c.SendMessageUpwards("receiveDamage", tmp_damage, SendMessageOptions.DontRequireReceiver);
        }

        if (stun)
        {
            c.GetComponent<EnemyScript>().stun(time_stun);
        }

        if (c.GetComponent<EnemyScript>().is_dead)
        {
            if (settings.get_value_spells(0, GameSettingsScript.spells.rock))
            {
                // The pooled wall gets a quarter of this ball's current damage, e.g. 66 gives
                // 16.5, and pos_wall wraps back to 0 at 5.
                wall_pool[pos_wall].transform.position = c.transform.position;
                wall_pool[pos_wall].GetComponent<SmallWallScript>().damage = damage / 4;
                wall_pool[pos_wall].GetComponent<SmallWallScript>().crit = crit;
                wall_pool[pos_wall].SetActive(true);
                pos_wall++;
                if(pos_wall >= wall_pool.Length)
                {
                    pos_wall = 0;
                }
            }
            if (settings.get_value_spells(1, GameSettingsScript.spells.rock))
            {
                // Option 1 adds one orbiting shield on a kill if a free slot remains.
                player_shield.active_shield();
            }
        }
    }

    public void make_wall()
    {
        // Deactivating this ball stops its coroutines, including the active_false timer; the spell
        // takes the ball's pose and reset starts its own timed hide.
        gameObject.SetActive(false);
        special_spell.SetActive(true);
        special_spell_script.reset();
        special_spell.transform.position = transform.position;
        special_spell.transform.rotation = transform.rotation;
        if (settings.get_value_spells(2, GameSettingsScript.spells.rock))
        {
            // Option 2 multiplies by 1.25 and the spell then gets ×4, e.g. 66 → 82.5 → 330.
            damage *= 1.25f;
        }
        if (settings.get_value_spells(3, GameSettingsScript.spells.rock))
        {
            // Option 3 enlarges the spell 1.5× and lifts it 2 units; otherwise the scale is set
            // back to 1 because the instance is reused.
            special_spell.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            special_spell.transform.position += new Vector3(0, 2f, 0);
        }
        else
        {
            special_spell.transform.localScale = new Vector3(1, 1, 1);
        }
        special_spell_script.damage = damage * 4;
        special_spell_script.crit = crit;
    }

    public void active_wall()
    {
        // Brings back a ball that make_wall hid.
        gameObject.SetActive(true);
    }

    public void charge()
    {
        // Each call starts at most one step. A step adds speed_cast / 20 and blocks further steps
        // for speed_cast / 20 seconds, so a full charge is 20 steps. For example, speed_cast 2
        // gives +0.1 every 0.1 s, about 2 s if called every frame.
        if (load < speed_cast)
        {
            if (can_load)
                StartCoroutine(load_spell());
        }
        else if (!fully_charge)
        {
            fully_charge = true;
        }
    }

    IEnumerator load_spell()
    {
        load += speed_cast / 20;
        can_load = false;

        yield return new WaitForSeconds(speed_cast / 20);
        can_load = true;
    }

    IEnumerator active_false()
    {
        // 1.5 s after launch the trail is switched off and the ball hidden, whether or not it hit
        // anything.
        yield return new WaitForSeconds(1.5f);
        myTrail.enabled = false;
        gameObject.SetActive(false);
    }
}

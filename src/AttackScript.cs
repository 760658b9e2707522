/*
 * Runs a ranged enemy attack on a repeating cycle while area_fire is on and the enemy is neither
 * dead nor rubys_ready. Each cycle rolls against chance_to_hit, checks line of sight to the player
 * and launches one reused projectile. can_fire and is_fire gate the cycle, and a fired projectile
 * is hidden again after fire_rate plus time_before_destroy seconds.
 */
using UnityEngine;
using System.Collections;

public class AttackScript : MonoBehaviour {

    EnemyScript _my_enemy_script;
    public GameObject projectile;
    Transform pos_projectile;
    VoodooProjectileScript projectile_script;

    public enum values {dirko, quicko, velckro, voodoo}

    public values mobs;

    public int chance_to_hit = 30;
    public float fire_rate = 1f;

    public bool area_fire;
    public bool is_fire;
    
    GameObject player;

    StatsScript stats;

    bool can_fire = true;

    public float time_before_destroy = 3f; 
	
    void Awake() {
        player = GameObject.Find("Player");

        stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
     
        pos_projectile = gameObject.transform.Find("fire_projectile");
        // The prefab reference is replaced by a single instance, so every shot reuses this one
        // object.
        projectile = Instantiate(projectile) as GameObject;
        projectile.SetActive(false);
        projectile_script = projectile.GetComponent<VoodooProjectileScript>();

        _my_enemy_script = GetComponent<EnemyScript>();
    }

    void OnEnable()
    {
        // Re-enabling the object clears both flags, so it can fire again.
        can_fire = true;
        is_fire = false;
    }

	// Use this for initialization
	void Start ()
    {

	}
	// Update is called once per frame
	void Update()
    {
        if ((area_fire) && (can_fire) && (!_my_enemy_script.is_dead) && (!_my_enemy_script.rubys_ready))
        {            
            // Only one cast runs at a time, because cast_spell clears can_fire before its first
            // yield.
            StartCoroutine("cast_spell");
        }  
	}

    IEnumerator cast_spell()
    {
        can_fire = false;
        // Integer Range excludes the top, so the roll is 0 to 100; with chance_to_hit 30, 31 of
        // the 101 values fire.
        if (Random.Range(0, 101) <= chance_to_hit)
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            RaycastHit hit;

            // Any hit on the masked layers between the muzzle and the player blocks the shot.
            if (Physics.Linecast(pos_projectile.position, player.transform.position, out hit, 256))
            {
                float distanceToGround = hit.distance;
            }
            else
            {
                is_fire = true;
                fire_projectile();
            }
        }
                  
        yield return new WaitForSeconds(fire_rate);

        if (!is_fire)
        {
            can_fire = true;
            // Stops this coroutine so that a cast with no shot waits only fire_rate before the
            // next one.
            StopAllCoroutines();
        }
        
        yield return new WaitForSeconds(time_before_destroy);

        if (is_fire)
        {
            stats.stats_set_value(StatsScript.Value.avoid_projectiles);
            
            projectile.SetActive(false);
            
            is_fire = false;
            can_fire = true;
        }
    }

    void fire_projectile()
    {
        projectile.transform.position = pos_projectile.position;
        projectile_script.restart();


        // Range(1, 3) returns 1 or 2, so about half the shots aim at the player at the muzzle's
        // height and the rest keep the projectile's last rotation.
        if (Random.Range(1, 3) == 1)
        {

            Vector3 target_pos = new Vector3(player.transform.position.x, pos_projectile.position.y, player.transform.position.z);
            projectile.transform.LookAt(target_pos);
        }

        projectile.SetActive(true);
    }
}

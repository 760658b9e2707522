/*
 * Runs the wall spell released by a special earth ball. Each frame it rises 0.1 units while
 * value_up stays above 0, about 45 frames or 4.5 units, regardless of frame time. Each enemy
 * entering its trigger takes damage unless already dead, and a dead enemy may grant a shield.
 * reset starts the timer that hides the whole parent object.
 */
using UnityEngine;
using System.Collections;

public class EarthSpecialScript : MonoBehaviour
{

    public float time_before_active_false = 2f;
    public float damage;
    public bool crit;
    private BonusScript bonus;
    private GameSettingsScript settings;
    private ShieldScript player_shield;

    private float value_up = 4.5f;
    // Use this for initialization
    void Awake()
    {
        bonus = GameObject.Find("__Bonus").GetComponent<BonusScript>();
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
        player_shield = GameObject.Find("Player").GetComponent<ShieldScript>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (value_up > 0)
        {
            value_up -= 0.1f;
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        }
    }

    public void reset()
    {
        StartCoroutine(active_false());
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.collider.GetComponent<EnemyScript>() != null)
        {
            if (!other.collider.GetComponent<EnemyScript>().is_dead)
            {
                if (crit)
                {
                    other.SendMessageUpwards("is_crit", true, SendMessageOptions.DontRequireReceiver);
                    // damage comes from EarthBallScript.make_wall (the ball's damage × 4) and is
                    // doubled again on a crit.
                    other.SendMessageUpwards("receiveDamage", damage * 2, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    other.SendMessageUpwards("receiveDamage", damage, SendMessageOptions.DontRequireReceiver);
                }

            }
            // Checked after the damage so a killing hit counts; an enemy that was already dead on
            // entering also passes.
            if (other.collider.GetComponent<EnemyScript>().is_dead)
            {
                if (settings.get_value_spells(0, GameSettingsScript.spells.rock))
                {
                }
                if (settings.get_value_spells(1, GameSettingsScript.spells.rock))
                {
                    player_shield.active_shield();
                }
			}
		}
    }
    IEnumerator active_false()
    {
        yield return new WaitForSeconds(time_before_active_false);
        // Hides the parent, which is the whole spell instance the ball created and reactivates.
        transform.parent.gameObject.SetActive(false);
    }
}

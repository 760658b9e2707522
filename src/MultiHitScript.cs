/*
 * Counts hits that land within 0.2 s of each other and shows a combo sprite for 2, 3, 4 and 5 or
 * more hits. Every counted hit restarts reset_hit, started by name so StopCoroutine with the same
 * string can cancel it. Once 0.2 s pass without a hit, it records a stat for each tier reached,
 * zeroes the counters and hides the display 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class MultiHitScript : MonoBehaviour {

    public UISprite label_hit;
    public UISprite[] sprite_nbr_hit;
    public TweenScale[] tween_tab;
    public int nbr_hit;
    int save_hit;

    StatsScript stats;
    Vector3 start;
	// Use this for initialization

    void Awake()
    {
        stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
    }

    public void  hit()
    {
        nbr_hit++;
        // A single hit shows nothing; its 0.2 s window counts only a hit that follows within it.
        if (nbr_hit == 1)
        {
            StopCoroutine("reset_hit");
            StartCoroutine("reset_hit");
        }
        else if (nbr_hit >= 2 && nbr_hit >= save_hit)
        {
            if(!label_hit.enabled)
                label_hit.enabled = true;
            // Hides every tier except the one about to be shown.
            unactive_all(nbr_hit);
            if (nbr_hit == 2)
            {
				sprite_nbr_hit[0].enabled = true;
                tween_tab[0].Reset();
                tween_tab[0].Play(true);
            }
            if(nbr_hit == 3)
            {
				sprite_nbr_hit[1].enabled = true;
                tween_tab[1].Reset();
                tween_tab[1].Play(true);
            }
            if (nbr_hit == 4)
            {
				sprite_nbr_hit[2].enabled = true;
                tween_tab[2].Reset();
                tween_tab[2].Play(true);
            }
            // Five or more hits all share the last sprite and tween.
            if (nbr_hit >= 5)
            {
				sprite_nbr_hit[3].enabled = true;
                tween_tab[3].Reset();
                tween_tab[3].Play(true);
            }
            save_hit = nbr_hit;
            StopCoroutine("reset_hit");
            StartCoroutine("reset_hit");
        }
    }

    void unactive_all(int value_hit)
    {
        if(value_hit != 2)
            sprite_nbr_hit[0].enabled = false;
        if(value_hit != 3)
            sprite_nbr_hit[1].enabled = false;
        if(value_hit != 4)
            sprite_nbr_hit[2].enabled = false;
        if(value_hit < 5)
            sprite_nbr_hit[3].enabled = false;
    }

    IEnumerator reset_hit()
    {
        yield return new WaitForSeconds(0.2f);
        // Every tier reached is recorded, so a 4-hit combo adds one double, one triple and one
        // quadra.
        if(nbr_hit >= 2)
        {
            stats.stats_set_value(StatsScript.Value.nbr_double_hit);
        }
        if (nbr_hit >= 3)
        {
            stats.stats_set_value(StatsScript.Value.nbr_triple_hit);
        }
        if (nbr_hit >= 4)
        {
            stats.stats_set_value(StatsScript.Value.nbr_quadra_hit);
        }
        if (nbr_hit >= 5)
        {
            stats.stats_set_value(StatsScript.Value.nbr_mega_hit);
        }
        nbr_hit = 0;
        save_hit = 0;

        // A hit arriving during this wait stops the coroutine, and the display stays until the
        // next reset_hit finishes.
        yield return new WaitForSeconds(0.3f);
        unactive_all(-1);
        label_hit.enabled = false;
    }


    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
	
    }
}

/*
 * Keeps a pool of max_shield earth shields that orbit this object. active_shield shows the first
 * hidden one and check_shield hides the first visible one, reporting whether there was one.
 * count_active reports how many are shown. Awake sizes the pool from max_shield, so later changes
 * to max_shield do not resize it.
 */
using UnityEngine;

public class ShieldScript : MonoBehaviour
{

    public GameObject shield_earth;
    GameObject[] pool_shield; 
    public int max_shield = 3;
    public bool active;

    void Awake()
    {
        pool_shield = new GameObject[max_shield];
        for (int i = 0; i < max_shield; i++)
		{
            pool_shield[i] = Instantiate(shield_earth) as GameObject; 
            // Each shield orbits this object through its RotateAroundScript target.
            pool_shield[i].GetComponent<RotateAroundScript>().target = this.gameObject.transform;
            pool_shield[i].SetActive(false);

		}
    }

    public bool check_shield()
    {
        for (int i = 0; i < max_shield; i++)
        {
            // Shields are used up in index order.
            if(pool_shield[i].activeSelf)
            {
                pool_shield[i].SetActive(false);
                return true;
            }
        }
        return false;
    }

    public int count_active()
    {
        int count = 0;
        for (int i = 0; i < max_shield; i++)
        {
            if (pool_shield[i].activeSelf)
            {
                count++;
            }
        }
        return count;
    }
    //active le bouclier
    public void active_shield()
    {
        for (int i = 0; i < max_shield; i++)
        {
            if(!pool_shield[i].activeSelf)
            {
                pool_shield[i].transform.parent = this.gameObject.transform;
                // Moves every placed slot, including shields already shown, back to its starting
                // offset before the new one appears.
                reset_pos_projectile();
                pool_shield[i].SetActive(true); 
                // One shield per call; with all of them shown the call does nothing.
                break;
            }
        }
    }

    private void reset_pos_projectile()
    {
        // Places the first three slots; a smaller pool places the ones it has.
        pool_shield[0].transform.position = new Vector3(this.gameObject.transform.position.x + 0.440f, 3.0f, this.gameObject.transform.position.z + 2f);
        if (max_shield > 1)
            pool_shield[1].transform.position = new Vector3(this.gameObject.transform.position.x + 2f, 3.0f, this.gameObject.transform.position.z - 1.700f);
        if (max_shield > 2)
            pool_shield[2].transform.position = new Vector3(this.gameObject.transform.position.x - 2f, 3.0f, this.gameObject.transform.position.z - 1.30f);
     }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
           
    }
}

/*
 * Shows enemy state by swapping the renderer's material: index 0 is normal, 1 is a hit flash and 2
 * is frozen. frost keeps the frozen look for a duration. color_enemy flashes for 0.1 s, then
 * returns to frozen or normal depending on is_frost.
 */
using UnityEngine;
using System.Collections;

public class FrostEnemyScript : MonoBehaviour
{
   
    public Material[] materials;
    private bool is_frost;
    private Renderer actual_renderer;
    public float speed_animation;

    void Awake()
    {
        actual_renderer = GetComponentInChildren<Renderer>().renderer;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
           
    }


    public void frost(float duration_time)
    {
        // Cancels a running frost timer or flash, so an earlier timer cannot restore the normal
        // material during the new duration.
        StopAllCoroutines();
        StartCoroutine(frost_duration(duration_time));
    }

    public void stop_animation()
    {
        foreach (AnimationState state in animation)
        {
            // Every state ends at speed 0.2, since the 0 just set is below 0.1.
            state.speed = 0;
            if(state.speed < 0.1f)
                state.speed = 0.2f;
        }
    }

    public void color_enemy()
    {
        StartCoroutine(is_hit());
    }

    IEnumerator frost_duration(float value)
    {
        actual_renderer.material = materials[2];
        is_frost = true;
        yield return new WaitForSeconds(value);
        is_frost = false;
        restore_color();
    }

    public void restore_color()
    {
        actual_renderer.material = materials[0];
    }



    IEnumerator is_hit()
    {
        actual_renderer.material = materials[1];
        yield return new WaitForSeconds(0.1f);

        // is_frost decides whether the flash returns to the normal or the frozen material.
        if (!is_frost)
            actual_renderer.material = materials[0];
        else
            actual_renderer.material = materials[2];
    }
}

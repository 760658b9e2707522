/*
 * Swaps the renderer's main texture through textures, one step every speed seconds. Update starts
 * a wait coroutine only while animate_bool is true, and the coroutine clears that flag while it
 * waits, so only one wait runs at a time.
 */
using UnityEngine;
using System.Collections;

public class AnimatedMaterialScript : MonoBehaviour
{
    public Texture[] textures;
    public float speed;
    private Renderer actual_renderer;
    public int pos = 0;
    private float time_spent;
    public bool only_once = false;

    private bool animate_bool = true;
	// Use this for initialization

    void Awake()
    {
        actual_renderer = gameObject.renderer;
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if(animate_bool)
        StartCoroutine(animate_material());
        
           
	}

    IEnumerator animate_material()
    {
        animate_bool = false;
        yield return new WaitForSeconds(speed);
        animate_bool = true;
        pos++;
        // With 3 textures, pos goes 2 to 3, then wraps to 0; with only_once it steps back to 2 and
        // stays on the last texture.
        if(pos >= textures.Length && !only_once)
        {
            pos = 0;
        }else if(pos >= textures.Length)
        {
            pos --;
        }
        actual_renderer.material.mainTexture = textures[pos];
    }

    void OnDisable()
    {
        // Clears the flag so Update can start a wait again after re-enabling.
        pos = 0;
        animate_bool = true;
    }
}

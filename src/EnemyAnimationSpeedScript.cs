using UnityEngine;

/// <summary>
/// On the enemy's body, beside its Animator: stop_anim freezes the animation, start_anim plays it
/// again at speed_animation.
/// </summary>
public class EnemyAnimationSpeedScript : MonoBehaviour 
{
	public float speed_animation;
	// Use this for initialization
	void Start () 
	{
	
	}

	public void start_anim()
	{
		GetComponent<Animator>().speed = speed_animation;
	}

	public void stop_anim()
	{
		GetComponent<Animator>().speed = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

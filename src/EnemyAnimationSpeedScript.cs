using UnityEngine;

/// <summary>
/// Holds only a speed_animation value; its methods have empty bodies.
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
	}

	public void stop_anim()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

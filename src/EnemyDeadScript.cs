using UnityEngine;

/// <summary>
/// Carries only an empty dead hook.
/// </summary>
public class EnemyDeadScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void dead()
	{
	}
}

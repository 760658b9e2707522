/*
 * Reskins the boss map on Start according to the current wave. Waves 15, 30, 45, 60, 75 and 90
 * each choose a ground material for the first two renderers and a tree material for the third. Any
 * other wave keeps the materials already set in the scene.
 */
using UnityEngine;

public class BossMapScript : MonoBehaviour {

	private GameSettingsScript settings;
	
	public Material[] tree_material;
	public Material[] ground_material;
	
	public Renderer[] all_element;
	
	
	// Use this for initialization
	void Awake () {
		// Resolved in Awake so that the settings are available when Start reads the wave.
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
	}
	
	void Start()
	{
		// all_element needs at least three renderers, and ground_material needs six entries to
		// reach wave 90. Only wave 75 uses the second tree material.
		if(settings.wave == 15)
		{
			all_element[0].material = ground_material[0];
			all_element[1].material = ground_material[0];
			all_element[2].material = tree_material[0];
		}
		
		if(settings.wave == 30)
		{
			all_element[0].material = ground_material[1];
			all_element[1].material = ground_material[1];
			all_element[2].material = tree_material[0];
		}
		
		if(settings.wave == 45)
		{
			all_element[0].material = ground_material[2];
			all_element[1].material = ground_material[2];
			all_element[2].material = tree_material[0];
		}
		
		if(settings.wave == 60)
		{
			all_element[0].material = ground_material[3];
			all_element[1].material = ground_material[3];
			all_element[2].material = tree_material[0];
		}
		
		if(settings.wave == 75)
		{
			all_element[0].material = ground_material[4];
			all_element[1].material = ground_material[4];
			all_element[2].material = tree_material[1];
		}
		
		if(settings.wave == 90)
		{
			all_element[0].material = ground_material[5];
			all_element[1].material = ground_material[5];
			all_element[2].material = tree_material[0];
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}

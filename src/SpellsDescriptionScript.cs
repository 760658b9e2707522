using UnityEngine;

public class SpellsDescriptionScript : MonoBehaviour {

	public string[] fire = new string[11];
	public string[] ice = new string[11];
	public string[] energy = new string[11];
	public string[] rock = new string[11];
	public string[] light = new string[11];
	public string[] shadow = new string[11];
	public string[] ulti = new string[15];

	public int[] fire_level = new int[10];
	public int[] ice_level = new int[10];
	public int[] energy_level = new int[10];
	public int[] earth_level = new int[10];
	public int[] light_level = new int[10];
	public int[] shadow_level = new int[10];
}

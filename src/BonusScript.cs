/*
 * Applies short player buffs that each last three seconds. Crit and damage bonuses are added to
 * the shared GameSettingsScript and taken off after the wait. Cast speed is lowered on ButtonA's
 * spell button and then reset from its saved value. The coroutines are started by name so that the
 * cast buff can be stopped and started again.
 */
using UnityEngine;
using System.Collections;

public class BonusScript : MonoBehaviour {

	private GameSettingsScript settings;
	private float damage;
	private float crit;
	private float cast;
	
	private buttonSpellScript cast_button_a;
	private buttonSpellScript cast_button_b;
	private bool can_increase = true;
	
	void Awake()
	{
		cast_button_a = GameObject.Find("ButtonA").GetComponent<buttonSpellScript>();
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		// Zeroes the shared damage bonus in Awake, so a scene does not start with a bonus carried
		// over from an earlier one.
		settings.player_bonus_damage = 0;
	}
	
	private void define_settings()
	{

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	public void increase_crit_time_3(int value)
	{
		StartCoroutine("crit_cour", value);
	}
	
	
	IEnumerator crit_cour(int value)
	{
		settings.player_bonus_crit = settings.player_bonus_crit + value;
		yield return new WaitForSeconds(3);
		settings.player_bonus_crit = settings.player_bonus_crit - value;

	}
	
	public void increase_damage_time_3(int value)
	{
		// can_increase lets only one timed damage buff run at a time. A call made while one is
		// active is dropped: it is neither stacked nor refreshed.
		if(can_increase)
		StartCoroutine("damage_cour", value);
	}
	
	public void increase_damage(int value)
	{
		// Overwrites the bonus instead of adding to it. A timed buff that is running still
		// subtracts its own value when it ends.
		settings.player_bonus_damage = value;
	}
	
	IEnumerator damage_cour(int value)
	{
		can_increase = false;
		
		settings.player_bonus_damage = settings.player_bonus_damage + value;
	
		yield return new WaitForSeconds(3);
		can_increase = true;
		settings.player_bonus_damage = settings.player_bonus_damage - value;
	
	}
	
	public void increase_cast_3(float value)
	{
		// The value is restored from the saved copy before the restart, so a repeat call replaces
		// the earlier cut instead of compounding it. For example, 0.2 applied twice leaves 80% of
		// the saved speed, not 64%.
		StopCoroutine("increase_cast");
		
		cast_button_a.speed_cast_value = cast_button_a.speed_cast_value_save;
		StartCoroutine("increase_cast", value);
	}
	
	IEnumerator increase_cast(float value)
	{
		cast_button_a.speed_cast_value = cast_button_a.speed_cast_value - cast_button_a.speed_cast_value*value;
		yield return new WaitForSeconds(3);
		cast_button_a.speed_cast_value = cast_button_a.speed_cast_value_save;

	}
}

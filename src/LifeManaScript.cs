/*
 * Holds the player's life and mana and keeps their sliders and labels in step. Start sets both to
 * their maximums from the arcane settings, and mana is also raised by accessory bonus index 8.
 * Update starts a regen tick whenever none is pending; each tick adds mana, or drains it when
 * degen is set, every mana_regen_frequence seconds. Spells pay through mana_available, damage
 * arrives through modif_life, and life reaching zero ends the level with false.
 */
using System.Collections;
using UnityEngine;

public class LifeManaScript : MonoBehaviour
{
	int maximum_mana;
	int maximum_life;

	int curr_mana;
	int curr_life;

	ItemGeneratorScript item_bonus;

	UISlider progress_mana;
	UISlider progress_life;

	UILabel label_mana;
	UILabel label_life;

	TweenScale mana_scale;
	TweenColor mana_color;

	GameSettingsScript settings;

	UISlicedSprite mana_sprite;
	ParticleSystem mana_bonus;

	StatsScript stats;

	/// <summary>
	/// True when no regen tick is pending.
	/// </summary>
	bool mana_up = true;

	public PortalScript portal;

	public AudioClip clip_oom;
	public float mana_regen_frequence = .1f;
	public int mana_regen_quantity = 1;

	public bool degen;
	public int value_degen;

	void Awake()
	{
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		item_bonus = GameObject.Find("__Item_generator").GetComponent<ItemGeneratorScript>();

		stats = GameObject.Find("__Stats").GetComponent<StatsScript>();

		mana_bonus = transform.Find("mana_bonus").GetComponent<ParticleSystem>();
        

		progress_mana = transform.Find("progress_mana").GetComponent<UISlider>();
		progress_life = transform.Find("progress_life").GetComponent<UISlider>();

		mana_sprite = transform.Find("progress_mana").transform.Find("Foreground").GetComponent<UISlicedSprite>();

		label_mana = transform.Find("label_mana").GetComponent<UILabel>();
		label_life = transform.Find("label_life").GetComponent<UILabel>();

		mana_scale = label_mana.GetComponent<TweenScale>();
		mana_color = label_mana.GetComponent<TweenColor>();
	}

	void Start()
	{
		maximum_life = settings.get_value_arcane(GameSettingsScript.arcane.life_level);
		maximum_mana = settings.get_value_arcane(GameSettingsScript.arcane.mana_q_level) + item_bonus.value_equip_item_acces()[8];

		curr_mana = maximum_mana;
		curr_life = maximum_life;
		progress_life.sliderValue = 1f;
		progress_mana.sliderValue = 1f;
		label_life.text = curr_life + "/" + maximum_life;
		label_mana.text = curr_mana + "/" + maximum_mana;
	}

	void Update()
	{
		if (mana_up)
		{
			StartCoroutine(regen_mana());
		}
	}

	public void play_particles_mana()
	{
		mana_bonus.Play();
		mana_bonus.enableEmission = true;
	}

	public void stop_particles_mana()
	{
		mana_bonus.enableEmission = false;
	}

	public float get_life()
	{
		return progress_life.sliderValue;
	}

	IEnumerator regen_mana()
	{
		mana_up = false;

		yield return new WaitForSeconds(mana_regen_frequence);

		if (degen)
		{
			// Each tick drains mana_regen_quantity times value_degen; with 1 and 5, that is 5 mana
			// every 0.1 s.
			modif_mana(-mana_regen_quantity*value_degen);
		}
		else
		{
			modif_mana(mana_regen_quantity);
		}

		mana_up = true;
	}

	/// <summary>
	/// Deducts the cost only when it is fully affordable, and a cost equal to curr_mana leaves 0.
	/// The deduction does not refresh the label or slider; the next regen tick's modif_mana does
	/// that.
	/// </summary>
	public bool mana_available(int value)
	{
		if (value <= curr_mana)
		{
			curr_mana -= value;

			return true;
		}
		else
		{
			AudioSource.PlayClipAtPoint(clip_oom, Camera.mainCamera.transform.position);

			mana_color.Reset();
			mana_color.Play(true);
			mana_scale.Reset();
			mana_scale.Play(true);

			// Because the reset is restarted by name, the warning tween stays visible for 1 second
			// after the latest failed cast.
			StopCoroutine("reset_mana_scale_and_color");
			StartCoroutine("reset_mana_scale_and_color");

			return false;
		}
	}

	IEnumerator reset_mana_scale_and_color()
	{
		yield return new WaitForSeconds(1f);

		mana_color.Reset();
		mana_scale.Reset();
	}

	void modif_mana(int value)
	{
		curr_mana += value;

		// Keeps mana between 0 and maximum_mana.
		if (curr_mana < 0)
		{
			curr_mana = 0;
		}

		if (curr_mana > maximum_mana)
		{
			curr_mana = maximum_mana;
		}

		label_mana.text = curr_mana + "/" + maximum_mana;
		// Multiplying by 1f first makes this a float division, so 30 of 200 gives 0.15.
		progress_mana.sliderValue = curr_mana * 1f/maximum_mana * 1f;

		// At 10% or below, the low-mana stat is recorded on every change.
		if (progress_mana.sliderValue <= 0.1f)
		{
			stats.stats_set_value(StatsScript.Value.mana_low);
		}
	}

	public void modif_life(int value)
	{
		// Only the upper bound is clamped here: at 95 of 100 life, +10 gives 100.
		if (curr_life + value <= maximum_life)
		{
			curr_life += value;
		}
		else
		{
			curr_life = maximum_life;
		}

		// Any drop to 0 or below, such as 40 damage at 30 life, tells Player it died, ends the
		// level through the portal with false, and stores 0 so the label never shows a negative.
		if (curr_life <= 0)
		{
			//Dead

			GameObject.Find("Player").SendMessage("dead");

			portal.call_end(false);

			curr_life = 0;
		}

		label_life.text = curr_life + "/" + maximum_life;

		stats.stats_set_value(StatsScript.Value.catch_projectiles);

		progress_life.sliderValue = curr_life*1f / maximum_life*1f;
	}
}

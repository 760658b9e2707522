/*
 * Applies damage to the player. hit sets the contour flag, shows one of two hit sprites picked at
 * random for a second, resets the survival score multiplier, and takes life through the shared
 * LifeManaScript, with the amount halved while the shield is up.
 */
using UnityEngine;
using System.Collections;

public class LifeCharScript : MonoBehaviour
{
	LifeManaScript life;

	public bool active_contour;

	ShieldScript shield;

	float value;

	ScoreScript scoreScript;
	GameSettingsScript settings;

	bool direction_alpha = true;

	public UISprite spraf_sprite;
	public TweenScale spraf_scale;
	public UISprite sprif_sprite;
	public TweenScale sprif_scale;

	void Awake()
	{
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		shield = gameObject.GetComponent<ShieldScript>();

		life = GameObject.Find("life_mana").GetComponent<LifeManaScript>();

		if (settings.survival)
		{
			scoreScript = GameObject.Find("survival_scr").GetComponent<ScoreScript>();
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}

	public void hit(int value, bool frost, bool stun)
	{
		active_contour = true;

		// Because the coroutine is stopped and restarted by name, the sprites hide 1 second after
		// the latest hit rather than the first.
		StopCoroutine("hide_sprif");
		StartCoroutine("hide_sprif");

		int rand = UnityEngine.Random.Range(0, 2);

		if (rand == 0)
		{
			spraf_sprite.enabled = true;
			spraf_scale.Reset();
			spraf_scale.Play(true);
		}
		else
		{
			sprif_sprite.enabled = true;
			sprif_scale.Reset();
			sprif_scale.Play(true);
		}

		if(settings.survival){
			scoreScript.reset_multiplicator();
		}

		if (!shield.check_shield())
		{
			life.modif_life(-value);
		}
		else
		{
			// Integer division rounds down, so 25 damage removes 12 life.
			life.modif_life(-value/2);
		}
	}

	IEnumerator aff_red_contour()
	{
		active_contour = true;
		yield return new WaitForSeconds(0.25f);
	}

	IEnumerator hide_sprif()
	{
		yield return new WaitForSeconds(1f);

		spraf_sprite.enabled = false;
		sprif_sprite.enabled = false;
	}
}

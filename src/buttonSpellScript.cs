/*
 * A Unity on-screen spell button that launches the player's configured spell. A touch, or the E
 * key, takes one of 20 inactive copies of the spell from a pool, places it at the arm, rolls a
 * critical hit and readies it. Buttons A and B point at each other: a button ignores touches while
 * the other's charge flag is set, and each shot calls stop_load on the other. Awake must run
 * before Update, since it finds the settings, spell prefab, partner button, icon, charge speed,
 * crit bonus and pool. The fire coroutines advance the pool index in a cycle and re-enable canFire
 * after fireRate seconds.
 */
using UnityEngine;
using System.Collections;

public class buttonSpellScript : MonoBehaviour
{
	/// <summary>
	/// Tint applied while a moving touch over the button is recorded in save_finger_id;
	/// normal_color puts the plain look back on release.
	/// </summary>
	public Color over_color;
	public Color normal_color;

	/// <summary>
	/// Set when a normal cast starts. On touch it is cleared again later in the same pass, but with
	/// the E key it stays set until the key is released. The partner button reads it to block its
	/// own touch input.
	/// </summary>
	public bool charge = false;
	/// <summary>
	/// False from the start of fire, fire_special or stop_load until fireRate seconds later; a
	/// normal cast needs it true.
	/// </summary>
	private bool canFire = true;
	/// <summary>
	/// The pool entry most recently fired; stop_load clears it while charging.
	/// </summary>
	private GameObject projectile;
	public GameObject spell;
	/// <summary>
	/// 1 picks settings.spell1 and 2 picks settings.spell2; any other value keeps the prefab
	/// assigned in the inspector.
	/// </summary>
	public int num_spell;
	/// <summary>
	/// Delay in seconds used by fire, fire_special, allow_load and load_spell before their flags
	/// reset.
	/// </summary>
	public float fireRate;
	public GameObject arm;
	public Texture2D spellTexture;
	public GameObject debug_spell;

	/// <summary>
	/// Grows by speed_cast / 20 per load_spell run and is compared against speed_cast; ready() sets
	/// it back to 0.
	/// </summary>
	public float load = 0;
	/// <summary>
	/// Cleared at the start of each unload_spell run and set again only while the slider is still
	/// above zero.
	/// </summary>
	private bool can_unload = true;
	/// <summary>
	/// Set by unload_spell once the slider reaches zero; releasing E while it is set fires the
	/// special shot and clears it.
	/// </summary>
	private bool can_special = false;
	/// <summary>
	/// Keeps load_spell from marking the projectile special a second time until ready() clears it.
	/// </summary>
	private bool full_load = false;
	/// <summary>
	/// Extra percentage points added to the base crit threshold of 10, computed once in Awake.
	/// </summary>
	private int crit_bonus = 0;
	private GameSettingsScript settings;

	/// <summary>
	/// 0 pairs this button with ButtonB and 1 with ButtonA. Update reads the partner every frame,
	/// so only these two values give a working button.
	/// </summary>
	public int button_a_b;

	private buttonSpellScript other_button; 

	/// <summary>
	/// -1 means no finger is recorded for this button.
	/// </summary>
	private int save_finger_id = -1;

	/// <summary>
	/// False for fireRate seconds after each load_spell run.
	/// </summary>
	private bool can_load = true;

	/// <summary>
	/// Charge time copied onto every projectile before it is readied. instant_cast replaces it with
	/// 0.0001 until the next shot restores speed_cast_save.
	/// </summary>
	public float speed_cast;
	/// <summary>
	/// Value of speed_cast from Awake, used to undo instant_cast.
	/// </summary>
	private float speed_cast_save; 

	/// <summary>
	/// Set by instant_cast and cleared by the next fire or fire_special.
	/// </summary>
	private bool instant = false;

	/// <summary>
	/// Gates everything Update does, including the animation blend.
	/// </summary>
	public bool can_cast = true;

	/// <summary>
	/// Gates only the touch path for a normal cast; the keyboard and the special shot ignore it.
	/// </summary>
	public bool tutorial_allow = true;

	/// <summary>
	/// Read and write access to speed_cast.
	/// </summary>
	public float speed_cast_value
	{ 
		get { return speed_cast; } 
		set { speed_cast = value; } 
	}

		/// <summary>
		/// Read and write access to speed_cast_save, the value fire and fire_special restore after
		/// an instant cast.
		/// </summary>
		public float speed_cast_value_save
	{ 
		get { return speed_cast_save; } 
		set { speed_cast_save = value; } 
	}

	// *******************************************************

	private GameObject[] pool_spell;
	/// <summary>
	/// Index of the next pool slot to fire, wrapping from 19 back to 0.
	/// </summary>
	private int pos_pool;

	// experience bar
	public Animator my_char;

	public SpellReadyProgressBarScript load_bar;
	/// <summary>
	/// Slider that unload_spell lowers; a keyboard special shot sets it to zero.
	/// </summary>
	public UISlider load_value;

	// stats
	private LifeManaScript life_mana;
	private StatsScript stats;

	/// <summary>
	/// Played each time the crit roll succeeds.
	/// </summary>
	public ParticleSystem crit_particles;

	// animation
	public float weight_fire = 0f;
	public bool isFire = false;
	/// <summary>
	/// Index of the animator layer that weight_fire drives.
	/// </summary>
	public int chanel_layer;

	// *******************************************************

	void Awake()
	{
		// stats
		stats = GameObject.Find("__Stats").GetComponent<StatsScript>();

		// These lookups need scene objects with these exact names and components, found once here.
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();

		life_mana = GameObject.Find("life_mana").GetComponent<LifeManaScript>(); // LM

		// Must resolve to a prefab here, because the icon choice and the pool below both use
		// spell.
		if(num_spell == 1)
		{
			spell = settings.spell1;
		}
		else
		{
			if(num_spell == 2)
			   	spell = settings.spell2;
		}

		// texture 
		SpellsTexture2D texture_spells = GameObject.Find("__SpellsTexture2D").GetComponent<SpellsTexture2D>();

		// Each button finds the other by its scene name.
		if(button_a_b == 0)
		{
			other_button = GameObject.Find("ButtonB").GetComponent<buttonSpellScript>();
		}
		else
		{
			if(button_a_b == 1)
				other_button = GameObject.Find("ButtonA").GetComponent<buttonSpellScript>();
		}

		// affichage de la texture de la boule magique, a droite et a gauche de l'ecran
		if(spell.GetComponent<FireBallScript>())
		{
			// The first component found picks the icon, checked in the order Fire, Ice, Energy,
			// Earth, Light, Shadow; a prefab with none of them keeps its current texture.
			GetComponent<GUITexture>().texture = texture_spells.fireBallTexture;
		}
		else
		{
			if(spell.GetComponent<IceBallScript>())
			{
				GetComponent<GUITexture>().texture = texture_spells.iceBallTexture;
			}
			else
			{
				if(spell.GetComponent<EnergyBallScript>())
				{
					GetComponent<GUITexture>().texture = texture_spells.energyBallTexture;
				}
				else
				{
					if(spell.GetComponent<EarthBallScript>())
					{
						GetComponent<GUITexture>().texture = texture_spells.earthBallTexture;
					}
					else
					{
						if(spell.GetComponent<LightBallScript>())
						{
							GetComponent<GUITexture>().texture = texture_spells.lightBallTexture;
						}
						else
						{
							if(spell.GetComponent<ShadowBallScript>())
							{
								GetComponent<GUITexture>().texture = texture_spells.shadowBallTexture;
							}
						}
					}
				}
			}
		}

		// vitesse de charge de la boule
		speed_cast = 2f - (0.03f * settings.get_value_player(GameSettingsScript.values.lvl_speed)); // 2 a 0.1
		// For example lvl_speed 10 gives 2 - 0.3 = 1.7, and with the rock bonus at index 9, 1.7 -
		// 0.34 = 1.36.
		if(settings.get_value_spells(9, GameSettingsScript.spells.rock) == true)
		{
			speed_cast -= speed_cast * 0.2f;
		}

		// Saved before any instant_cast so that fire and fire_special can put it back.
		speed_cast_save = speed_cast;

		// bonus de critique
		crit_bonus = 10;
		// Base 10 plus lvl_critical, plus 10 each for the ice and energy bonuses at index 8. For
		// example level 5 with both bonuses gives 35, so with the base 10 in fire a roll of 0 to
		// 45 crits, 46 of the 101 values.
		crit_bonus += GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().get_value_player(GameSettingsScript.values.lvl_critical);
		if (settings.get_value_spells (8, GameSettingsScript.spells.ice) == true) {
			crit_bonus += 10;
		}
		if (settings.get_value_spells (8, GameSettingsScript.spells.energy) == true) {
			crit_bonus += 10;
		}
		if (settings.get_value_spells (9, GameSettingsScript.spells.ice) == true) {
			// This bonus raises damage through BonusScript instead of crit chance.
			GameObject.Find("__Bonus").GetComponent<BonusScript>().increase_damage(3);
		}

		// creation dynamique
		pool_spell = new GameObject[20];
		// All 20 entries come from the same prefab, so the component chains later always match the
		// same script type on every entry.
		for(int i = 0; i < pool_spell.Length; i++)
		{
			pool_spell[i] = Instantiate(spell, arm.transform.position, Quaternion.identity) as GameObject;
				// Entries start inactive; fire and fire_special activate them one at a time.
				pool_spell[i].SetActive(false);
		}
	}

	/// <summary>
	/// Overwrites any animator set in the inspector every time the button is enabled.
	/// </summary>
	void OnEnable()
	{
		// get animator of character
		my_char = GameObject.Find("Player").GetComponent<CharacterScript>().my_char;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{ 
		if(can_cast == true)
		{
			// While the partner is charging, this button reads no touches, though the animation
			// blend and keyboard below still run.
			if(other_button.charge == false)
			{
				// iPad
				for(int i=0; i < Input.touchCount; ++i)
				{
					Touch t = Input.GetTouch(i);

					// A touch that is beginning, moving or ending over the button records its
					// finger and tints the button.
					if(t.phase != TouchPhase.Stationary)
					{
						if (GetComponent<GUITexture>().HitTest (t.position))
						{
							// The finger, not its place in this frame's touch list, which shifts
							// when another finger lifts.
							save_finger_id = t.fingerId;

							guiTexture.color = over_color;
						}
					}
					
					if (t.phase == TouchPhase.Stationary)
					{
						// A stationary touch that has left the button, by the finger recorded
						// above, releases the special shot. The shot costs 15 mana, while a normal
						// cast is checked with 0.
						if(!GetComponent<GUITexture>().HitTest (t.position) && save_finger_id == t.fingerId)
						{
							if(life_mana.mana_available(15) == true)
							{
								// spell special release
								isFire = true;
								// fire_special runs at once up to its first wait, so the
								// projectile is already taken from the pool when this call
								// returns.
								my_char.SetBool("cast", true);
								StartCoroutine(fire_special());

								GetComponent<GUITexture>().color = normal_color;
								save_finger_id = -1;

								charge = false;
							}
							else
							{
								// Too little mana: the release is dropped and the button returns
								// to its normal state with nothing fired.
								GetComponent<GUITexture>().color = normal_color;
								save_finger_id = -1;

								charge = false;
							}
						}
					}

					// A stationary touch still inside the button fires a normal cast.
					if(t.phase == TouchPhase.Stationary)
					{
						if(GetComponent<GUITexture>().HitTest (t.position))
						{
							if(life_mana.mana_available(0) == true && tutorial_allow == true)
							{
								GetComponent<GUITexture>().color = normal_color;

								// Because charge and save_finger_id are reset at the end of this
								// block, a finger held still on the button fires again each time
								// canFire comes back after fireRate.
								if(canFire && !charge)
								{
									my_char.SetBool("cast", true);
									charge = true;

									isFire = true;
									// fire runs at once up to its wait, so projectile already
									// points at the new pool entry, and pos_pool has moved on,
									// before the calls below.
									StartCoroutine(fire());

									// Each chain stops at the first matching script type; a prefab
									// with none of them is activated but not restarted or readied.
									if(projectile.GetComponent<FireBallScript>())
									{
										projectile.GetComponent<FireBallScript>().restart();
									}
									else
									{
										if(projectile.GetComponent<IceBallScript>())
										{
											projectile.GetComponent<IceBallScript>().restart();
										}
										else
										{
											if(projectile.GetComponent<EnergyBallScript>())
											{
												projectile.GetComponent<EnergyBallScript>().restart();
											}
											else
											{
												if(projectile.GetComponent<EarthBallScript>())
												{
													projectile.GetComponent<EarthBallScript>().restart();
												}
												else
												{
													if(projectile.GetComponent<ShadowBallScript>())
													{
														projectile.GetComponent<ShadowBallScript>().restart();
													}
													else
													{
														if(projectile.GetComponent<LightBallScript>())
														{
															projectile.GetComponent<LightBallScript>().restart();
														}
													}
												}
											}
										}
									}

									// fire has already put back speed_cast_save, so the value
									// copied here is the saved charge time, not the instant one.
									if(projectile.GetComponent<FireBallScript>())
									{
										projectile.GetComponent<FireBallScript>().speed_cast = speed_cast;
									}
									else
									{
										if(projectile.GetComponent<IceBallScript>())
										{
											projectile.GetComponent<IceBallScript>().speed_cast = speed_cast;
										}
										else
										{
											if(projectile.GetComponent<EnergyBallScript>())
											{
												projectile.GetComponent<EnergyBallScript>().speed_cast = speed_cast;
											}
											else
											{
												if(projectile.GetComponent<EarthBallScript>())
												{
													projectile.GetComponent<EarthBallScript>().speed_cast = speed_cast;
												}
												else
												{
													if(projectile.GetComponent<ShadowBallScript>())
													{
														projectile.GetComponent<ShadowBallScript>().speed_cast = speed_cast;
													}
													else
													{
														if(projectile.GetComponent<LightBallScript>())
														{
															projectile.GetComponent<LightBallScript>().speed_cast = speed_cast;
														}
													}
												}
											}
										}
									}

									if(projectile != null)
									{
										if(projectile.GetComponent<FireBallScript>())
										{
											projectile.GetComponent<FireBallScript>().setReady();
										}
										else
										{
											if(projectile.GetComponent<IceBallScript>())
											{
												projectile.GetComponent<IceBallScript>().setReady();
											}
											else
											{
												if(projectile.GetComponent<EnergyBallScript>())
												{
													projectile.GetComponent<EnergyBallScript>().setReady();
												}
												else
												{
													if(projectile.GetComponent<EarthBallScript>())
													{
														projectile.GetComponent<EarthBallScript>().setReady();
													}
													else
													{
														if(projectile.GetComponent<ShadowBallScript>())
														{
															projectile.GetComponent<ShadowBallScript>().setReady();
														}
														else
														{
															if(projectile.GetComponent<LightBallScript>())
															{
																projectile.GetComponent<LightBallScript>().setReady();
															}
														}
													}
												}
											}
										}
									
										// Toggles the CritScript state only when state_aff reports
										// true.
										if(Camera.main.GetComponentInChildren<CritScript>().state_aff())
										{
											Camera.main.GetComponentInChildren<CritScript>().change_state();
										}
									}

								}

								// Reached whenever mana and the tutorial allow a cast, whether or
								// not a shot was fired this pass.
								charge = false;
								save_finger_id = -1;
							}
						}
					}
				}
			}

			// for animation

			if(isFire == true)
			{
				// At 7 per second the weight goes from 0 to 1 in about 0.14 s. On the frame it
				// passes 1 the field is clamped without being sent to the animator.
				weight_fire += Time.deltaTime * 7;
				if(weight_fire > 1.0f)
				{
					isFire = false;
					weight_fire = 1f; 
				}
				else
					my_char.SetLayerWeight(chanel_layer, weight_fire);
			}
			else
			{
				// Same rate downwards; the frame that goes below 0 clamps the field without
				// updating the animator.
				weight_fire -= Time.deltaTime * 7;
				if(weight_fire < 0f)
				{
					weight_fire = 0f;
				}
				else
					my_char.SetLayerWeight(chanel_layer, weight_fire);
			}

			// pc
			if(Input.GetKeyDown(KeyCode.E))
			{ 
				// Keyboard path: same sequence as the touch cast, but with no tutorial gate and no
				// partner charge check.
				if(life_mana.mana_available(0) == true)
				{
					if(canFire && !charge)
					{
						// anim_ready
						my_char.SetBool("cast", true);
						// Stays true until E is released, so holding E fires only once.
						charge = true;

						isFire = true;
						StartCoroutine(fire());

						if(projectile.GetComponent<FireBallScript>())
						{
							projectile.GetComponent<FireBallScript>().restart();
						}
						else
						{
							if(projectile.GetComponent<IceBallScript>())
							{
								projectile.GetComponent<IceBallScript>().restart();
							}
							else
							{
								if(projectile.GetComponent<EnergyBallScript>())
								{
									projectile.GetComponent<EnergyBallScript>().restart();
								}
								else
								{
									if(projectile.GetComponent<EarthBallScript>())
									{
										projectile.GetComponent<EarthBallScript>().restart();
									}
									else
									{
										if(projectile.GetComponent<ShadowBallScript>())
										{
											projectile.GetComponent<ShadowBallScript>().restart();
										}
										else
										{
											if(projectile.GetComponent<LightBallScript>())
											{
												projectile.GetComponent<LightBallScript>().restart();
											}
										}
									}
								}
							}
						}

						if(projectile.GetComponent<FireBallScript>())
						{
							projectile.GetComponent<FireBallScript>().speed_cast = speed_cast;
						}
						else
						{
							if(projectile.GetComponent<IceBallScript>())
							{
								projectile.GetComponent<IceBallScript>().speed_cast = speed_cast;
							}
							else
							{
								if(projectile.GetComponent<EnergyBallScript>())
								{
									projectile.GetComponent<EnergyBallScript>().speed_cast = speed_cast;
								}
								else
								{
									if(projectile.GetComponent<EarthBallScript>())
									{
										projectile.GetComponent<EarthBallScript>().speed_cast = speed_cast;
									}
									else
									{
										if(projectile.GetComponent<ShadowBallScript>())
										{
											projectile.GetComponent<ShadowBallScript>().speed_cast = speed_cast;
										}
										else
										{
											if(projectile.GetComponent<LightBallScript>())
											{
												projectile.GetComponent<LightBallScript>().speed_cast = speed_cast;
											}
										}
									}
								}
							}
						}

						if(projectile != null)
						{
							if(projectile.GetComponent<FireBallScript>())
							{
								projectile.GetComponent<FireBallScript>().setReady();
							}
							else
							{
								if(projectile.GetComponent<IceBallScript>())
								{
									projectile.GetComponent<IceBallScript>().setReady();
								}
								else
								{
									if(projectile.GetComponent<EnergyBallScript>())
									{
										projectile.GetComponent<EnergyBallScript>().setReady();
									}
									else
									{
										if(projectile.GetComponent<EarthBallScript>())
										{
											projectile.GetComponent<EarthBallScript>().setReady();
										}
										else
										{
											if(projectile.GetComponent<ShadowBallScript>())
											{
												projectile.GetComponent<ShadowBallScript>().setReady();
											}
											else
											{
												if(projectile.GetComponent<LightBallScript>())
												{
													projectile.GetComponent<LightBallScript>().setReady();
												}
											}
										}
									}
								}
							}
						
							if(Camera.main.GetComponentInChildren<CritScript>().state_aff())
							{
								Camera.main.GetComponentInChildren<CritScript>().change_state();
							}
						}
					
					}
				}
			}

			// Only unload_spell sets can_special, so an E release fires the special shot only
			// after the slider has been drained.
			if(Input.GetKeyUp(KeyCode.E) && can_special == true)
			{
				// spell special release
				StartCoroutine(fire_special());
				can_special = false;

				load_value.sliderValue = 0;

				save_finger_id = -1;
				charge = false;
			}else
			{
				// Plain release: ends the charge so the next E press can fire.
				if(Input.GetKeyUp(KeyCode.E))
				{
					charge = false;
					save_finger_id = -1;
				}
			}
		}
	}

	/// <summary>
	/// Each run lowers the slider by 0.2, then waits 0.1 s. From 0.5 the slider goes 0.3, then 0.1,
	/// then -0.1; that third run sets can_special and leaves can_unload false.
	/// </summary>
	private IEnumerator unload_spell()
	{
		can_unload = false;
		load_value.sliderValue -= 0.2f;
		yield return new WaitForSeconds(0.1f);

		if(load_value.sliderValue <= 0)
		{
			can_special = true;
		}
		else
			can_unload = true;
	}
	
	/// <summary>
	/// Called by the partner button when it fires. If this button is charging, it deactivates
	/// pool_spell[pos_pool] and the current projectile; pos_pool was already advanced by fire, so
	/// these are the next slot and the last shot. It then blocks firing for fireRate.
	/// </summary>
	public void stop_load()
	{
		if(charge)
		{
			pool_spell[pos_pool].SetActive(false);
			
			if(projectile)
			{
				projectile.SetActive(false);
				projectile = null;
			}
		}

		charge = false;
		canFire = false;

		StartCoroutine(allow_load());
	}

	/// <summary>
	/// Restores canFire after fireRate, ending the block set by stop_load.
	/// </summary>
	private IEnumerator allow_load()
	{
		yield return new WaitForSeconds(fireRate);
		canFire = true;
	}

	/// <summary>
	/// Only the first call has an effect until the next fire or fire_special clears instant.
	/// </summary>
	public void instant_cast()
	{
		if(!instant)
		{
			instant = true;
			speed_cast = 0.0001f;
		}
	}

	/// <summary>
	/// Each run adds speed_cast / 20, so with speed_cast 2 the load reaches 2 after 20 runs and the
	/// projectile is marked special once. Unlike the other chains, every script type is checked on
	/// its own here.
	/// </summary>
	private IEnumerator load_spell()
	{

		load += (speed_cast / 20);

		if(load >= speed_cast && full_load == false)
		{
			full_load = true;
			
			if(projectile.GetComponent<FireBallScript>())
			{
				projectile.GetComponent<FireBallScript>().special = true;
			}
			
			if(projectile.GetComponent<IceBallScript>())
			{
				projectile.GetComponent<IceBallScript>().special = true;
			}
		
			if(projectile.GetComponent<EnergyBallScript>())
			{
				projectile.GetComponent<EnergyBallScript>().special = true;
			}
			
			if(projectile.GetComponent<EarthBallScript>())
			{
				projectile.GetComponent<EarthBallScript>().special = true;
			}
			
			if(projectile.GetComponent<LightBallScript>())
			{
				projectile.GetComponent<LightBallScript>().special = true;
			}
			
			if(projectile.GetComponent<ShadowBallScript>())
			{
				projectile.GetComponent<ShadowBallScript>().special = true;
			}
		}

		can_load = false;
		yield return new WaitForSeconds(fireRate);
		can_load = true;
	}

	/// <summary>
	/// Only acts when a projectile exists. It resets the load, the cast_spell slider and full_load,
	/// reads the projectile's load or size, clears charge and readies the projectile.
	/// </summary>
	private void ready()
	{
		if(projectile != null)
		{
			// Toggles the crit display back when it is showing, as the casts in Update do.
			if(Camera.mainCamera.GetComponentInChildren<CritScript>().state_aff())
			{
				Camera.mainCamera.GetComponentInChildren<CritScript>().change_state();
			}
			
			float ball_load;
			load = 0; // init avant force, on ne modifie plus la force de la boule
			GameObject.Find("cast_spell").GetComponent<UISlider>().sliderValue = 0f;
			full_load = false;

			if(projectile.GetComponent<FireBallScript>())
			{
				ball_load = projectile.GetComponentInChildren<FireBallScript>().load;
			}
			else
			{
				if(projectile.GetComponent<IceBallScript>())
				{
					ball_load = projectile.GetComponentInChildren<IceBallScript>().size;
				}
				else
				{
					if(projectile.GetComponent<EnergyBallScript>())
					{
						ball_load = projectile.GetComponentInChildren<EnergyBallScript>().load;
					}
					else
					{
						if(projectile.GetComponent<EarthBallScript>())
						{
							ball_load = projectile.GetComponentInChildren<EarthBallScript>().load;
						}
						else
						{
							if(projectile.GetComponent<ShadowBallScript>())
							{
								ball_load = projectile.GetComponentInChildren<ShadowBallScript>().load;
							}
							else
							{
								if(projectile.GetComponent<LightBallScript>())
								{
									ball_load = projectile.GetComponentInChildren<LightBallScript>().size;
								}
							}
						}
					}
				}
			}

			// Cleared before setReady so the button can start a new charge afterwards.
			charge = false;

			if(projectile != null)
			{
				if(projectile.GetComponent<FireBallScript>())
				{
					projectile.GetComponent<FireBallScript>().setReady();
				}
				else
				{
					if(projectile.GetComponent<IceBallScript>())
					{
						projectile.GetComponent<IceBallScript>().setReady();
					}
					else
					{
						if(projectile.GetComponent<EnergyBallScript>())
						{
							projectile.GetComponent<EnergyBallScript>().setReady();
						}
						else
						{
							if(projectile.GetComponent<EarthBallScript>())
							{
								projectile.GetComponent<EarthBallScript>().setReady();
							}
							else
							{
								if(projectile.GetComponent<ShadowBallScript>())
								{
									projectile.GetComponent<ShadowBallScript>().setReady();
								}
								else
								{
									if(projectile.GetComponent<LightBallScript>())
									{
										projectile.GetComponent<LightBallScript>().setReady();
									}
								}
							}
						}
					}
				}
			}
			else
			{
				charge = false;
			}
		}
	}

	// IEnumerator to spell
	private IEnumerator fire()
	{
		// if spell is cast without totaly charge then fire with less value and reset
		if(instant)
		{
			// Runs before Update copies speed_cast onto the projectile, so an instant cast is
			// undone before the shot gets its charge time.
			speed_cast = speed_cast_save;
			instant = false;
		}

		canFire = false;
		
		// Only an active partner is stopped; stopping it also locks its firing for its own
		// fireRate.
		if(other_button.gameObject.activeSelf)
		{
			other_button.stop_load();
		}
		
		// Integer Range excludes the upper bound, so the roll is 0 to 100 inclusive, 101 values.
		int randomNumber = Random.Range(0, 101);
		projectile = pool_spell[pos_pool];
		projectile.transform.position = arm.transform.position;
		projectile.transform.rotation = arm.transform.rotation;
		projectile.SetActive(true);
		// Counts every normal cast, including those later stopped by the partner.
		stats.stats_set_value(StatsScript.Value.nbr_spell);

		// With crit_bonus 10 the threshold is 20, so rolls 0 to 20 crit, 21 of 101 values.
		if(randomNumber <= 10 + crit_bonus)
		{
			crit_particles.Play();

			if(projectile.GetComponent<FireBallScript>())
			{
				projectile.GetComponent<FireBallScript>().crit = true;
			}
			else
			{
				if(projectile.GetComponent<IceBallScript>())
				{
					projectile.GetComponent<IceBallScript>().crit = true;
				}
				else
				{
					if(projectile.GetComponent<EnergyBallScript>())
					{
						projectile.GetComponent<EnergyBallScript>().crit = true;
					}
					else
					{
						if(projectile.GetComponent<EarthBallScript>())
						{
							projectile.GetComponent<EarthBallScript>().crit = true;
						}
						else
						{
							if(projectile.GetComponent<ShadowBallScript>())
							{
								projectile.GetComponent<ShadowBallScript>().crit = true;
							}
							else
							{
								if(projectile.GetComponent<LightBallScript>())
								{
									projectile.GetComponent<LightBallScript>().crit = true;
								}
							}
						}
					}
				}
			}
		}
		else
		{
			
			// Pooled entries keep earlier values, so crit is reset explicitly on a miss.
			if(projectile.GetComponent<FireBallScript>())
			{
				projectile.GetComponent<FireBallScript>().crit = false;
			}
			else
			{
				if(projectile.GetComponent<IceBallScript>())
				{
					projectile.GetComponent<IceBallScript>().crit = false;
				}
				else
				{
					if(projectile.GetComponent<EnergyBallScript>())
					{
						projectile.GetComponent<EnergyBallScript>().crit = false;
					}
					else
					{
						if(projectile.GetComponent<EarthBallScript>())
						{
							projectile.GetComponent<EarthBallScript>().crit = false;
						}
						else
						{
							if(projectile.GetComponent<ShadowBallScript>())
							{
								projectile.GetComponent<ShadowBallScript>().crit = false;
							}
							else
							{
								if(projectile.GetComponent<LightBallScript>())
								{
									projectile.GetComponent<LightBallScript>().crit = false;
								}
							}
						}
					}
				}
			}
		}

		// 20 slots: after slot 19 the index goes back to 0 and that entry is reused.
		pos_pool++;
		if(pos_pool >= pool_spell.Length)
		{
			pos_pool = 0;
		}

		// The cast animation flag stays on until the cooldown ends.
		yield return new WaitForSeconds(fireRate);
		canFire = true;

		my_char.SetBool("cast", false);
	}
	
	/// <summary>
	/// Like fire, but it counts a special shot, restarts the projectile, copies speed_cast, marks
	/// it special and readies it itself. It does not toggle CritScript.
	/// </summary>
	private IEnumerator fire_special()
	{
		// if spell is cast without totaly charge then fire with less value and reset
		if(instant)
		{
			// Runs before speed_cast is copied below, so the special shot always gets the saved
			// charge time.
			speed_cast = speed_cast_save;
			instant = false;
		}

		// Counted before the pool is touched, so a shot that is later stopped still counts.
		stats.stats_set_value(StatsScript.Value.nbr_special);

		canFire = false;
		
		if(other_button.gameObject.activeSelf)
		{
			other_button.stop_load();
		}
		
		int randomNumber = Random.Range(0, 101);
		projectile = pool_spell[pos_pool];
		projectile.transform.position = arm.transform.position;
		projectile.transform.rotation = arm.transform.rotation;
		projectile.SetActive(true);

		if(projectile.GetComponent<FireBallScript>())
		{
			projectile.GetComponent<FireBallScript>().restart();
		}
		else
		{
			if(projectile.GetComponent<IceBallScript>())
			{
				projectile.GetComponent<IceBallScript>().restart();
			}
			else
			{
				if(projectile.GetComponent<EnergyBallScript>())
				{
					projectile.GetComponent<EnergyBallScript>().restart();
				}
				else
				{
					if(projectile.GetComponent<EarthBallScript>())
					{
						projectile.GetComponent<EarthBallScript>().restart();
					}
					else
					{
						if(projectile.GetComponent<ShadowBallScript>())
						{
							projectile.GetComponent<ShadowBallScript>().restart();
						}
						else
						{
							if(projectile.GetComponent<LightBallScript>())
							{
								projectile.GetComponent<LightBallScript>().restart();
							}
						}
					}
				}
			}
		}

		if(projectile.GetComponent<FireBallScript>())
		{
			projectile.GetComponent<FireBallScript>().speed_cast = speed_cast;
		}
		else
		{
			if(projectile.GetComponent<IceBallScript>())
			{
				projectile.GetComponent<IceBallScript>().speed_cast = speed_cast;
			}
			else
			{
				if(projectile.GetComponent<EnergyBallScript>())
				{
					projectile.GetComponent<EnergyBallScript>().speed_cast = speed_cast;
				}
				else
				{
					if(projectile.GetComponent<EarthBallScript>())
					{
						projectile.GetComponent<EarthBallScript>().speed_cast = speed_cast;
					}
					else
					{
						if(projectile.GetComponent<ShadowBallScript>())
						{
							projectile.GetComponent<ShadowBallScript>().speed_cast = speed_cast;
						}
						else
						{
							if(projectile.GetComponent<LightBallScript>())
							{
								projectile.GetComponent<LightBallScript>().speed_cast = speed_cast;
							}
						}
					}
				}
			}
		}

		// Same crit roll as fire, using the same threshold.
		if(randomNumber <= 10 + crit_bonus)
		{
			crit_particles.Play();

			if(projectile.GetComponent<FireBallScript>())
			{
				projectile.GetComponent<FireBallScript>().crit = true;
			}
			else
			{
				if(projectile.GetComponent<IceBallScript>())
				{
					projectile.GetComponent<IceBallScript>().crit = true;
				}
				else
				{
					if(projectile.GetComponent<EnergyBallScript>())
					{
						projectile.GetComponent<EnergyBallScript>().crit = true;
					}
					else
					{
						if(projectile.GetComponent<EarthBallScript>())
						{
							projectile.GetComponent<EarthBallScript>().crit = true;
						}
						else
						{
							if(projectile.GetComponent<ShadowBallScript>())
							{
								projectile.GetComponent<ShadowBallScript>().crit = true;
							}
							else
							{
								if(projectile.GetComponent<LightBallScript>())
								{
									projectile.GetComponent<LightBallScript>().crit = true;
								}
							}
						}
					}
				}
			}
		}
		else
		{
			
			if(projectile.GetComponent<FireBallScript>())
			{
				projectile.GetComponent<FireBallScript>().crit = false;
			}
			else
			{
				if(projectile.GetComponent<IceBallScript>())
				{
					projectile.GetComponent<IceBallScript>().crit = false;
				}
				else
				{
					if(projectile.GetComponent<EnergyBallScript>())
					{
						projectile.GetComponent<EnergyBallScript>().crit = false;
					}
					else
					{
						if(projectile.GetComponent<EarthBallScript>())
						{
							projectile.GetComponent<EarthBallScript>().crit = false;
						}
						else
						{
							if(projectile.GetComponent<ShadowBallScript>())
							{
								projectile.GetComponent<ShadowBallScript>().crit = false;
							}
							else
							{
								if(projectile.GetComponent<LightBallScript>())
								{
									projectile.GetComponent<LightBallScript>().crit = false;
								}
							}
						}
					}
				}
			}
		}

		// Marks the charge as full, so load_spell will not mark the projectile special a second
		// time.
		full_load = true;
		
		// Every matching script type is marked special, not only the first one.
		if(projectile.GetComponent<FireBallScript>())
		{
			projectile.GetComponent<FireBallScript>().special = true;
		}
		
		if(projectile.GetComponent<IceBallScript>())
		{
			projectile.GetComponent<IceBallScript>().special = true;
		}
		
		if(projectile.GetComponent<EnergyBallScript>())
		{
			projectile.GetComponent<EnergyBallScript>().special = true;
		}
		
		if(projectile.GetComponent<EarthBallScript>())
		{
			projectile.GetComponent<EarthBallScript>().special = true;
		}
		
		if(projectile.GetComponent<LightBallScript>())
		{
			projectile.GetComponent<LightBallScript>().special = true;
		}
		
		if(projectile.GetComponent<ShadowBallScript>())
		{
			projectile.GetComponent<ShadowBallScript>().special = true;
		}

		if(projectile.GetComponent<FireBallScript>())
		{
			projectile.GetComponent<FireBallScript>().setReady();
		}
		else
		{
			if(projectile.GetComponent<IceBallScript>())
			{
				projectile.GetComponent<IceBallScript>().setReady();
			}
			else
			{
				if(projectile.GetComponent<EnergyBallScript>())
				{
					projectile.GetComponent<EnergyBallScript>().setReady();
				}
				else
				{
					if(projectile.GetComponent<EarthBallScript>())
					{
						projectile.GetComponent<EarthBallScript>().setReady();
					}
					else
					{
						if(projectile.GetComponent<ShadowBallScript>())
						{
							projectile.GetComponent<ShadowBallScript>().setReady();
						}
						else
						{
							if(projectile.GetComponent<LightBallScript>())
							{
								projectile.GetComponent<LightBallScript>().setReady();
							}
						}
					}
				}
			}
		}
		
		// Same wraparound as fire, so normal and special shots share one cycle through the pool.
		pos_pool++;
		if(pos_pool >= pool_spell.Length)
		{
			pos_pool = 0;
		}

		// canFire and the cast animation flag are restored only after the cooldown, just as in
		// fire.
		yield return new WaitForSeconds(fireRate);
		canFire = true;

		my_char.SetBool("cast", false);
	}
}

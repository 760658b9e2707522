/*
 * Drives the third spell button. When casting is allowed, the spell is off cooldown and
 * mana_available(70) holds, a touch on its GUI texture or the W key fires the combo spell chosen
 * in game settings. Awake uses the combo index to pick the button texture, and Start instantiates
 * one projectile from settings.spell3 that every cast reactivates and moves to the arm. fire
 * records a per-combo statistic, calls the projectile's own start method and rolls a critical
 * flag, while cooldown_refresh counts the cooldown down in one-second steps on the label.
 */
using UnityEngine;
using System.Collections;

public class ButtonWScript : MonoBehaviour {

	private bool charge;
	public GameObject projectile;
	
	public GameObject arm;
	private bool canFire = true;
	public float fireRate = .3f;
	public Texture2D spellTexture;
	
	/// <summary>
	/// Cooldown length in seconds. save_cd is the countdown shown on cooldown_label and goes back
	/// to this value when it reaches zero.
	/// </summary>
	public int cooldown;
	private int save_cd;
	/// <summary>
	/// True while no countdown step is running, so Update starts at most one cooldown_refresh at a
	/// time.
	/// </summary>
	private bool refresh_cd = true;
	private UILabel cooldown_label;
	
	private bool on_cd;

	//COMBO
	private GameSettingsScript settings;
	private int combo;
	
	public AudioClip[] clip_hit;
	
	
	private LifeManaScript life_mana;
	
	private StatsScript stats;
	
	/// <summary>
	/// While this is false Update does nothing, not even count down a running cooldown.
	/// </summary>
	public bool can_cast;
	
	void Awake(){
		stats = GameObject.Find("__Stats").GetComponent<StatsScript>();
		cooldown_label = GameObject.Find("cooldown_spell3").GetComponent<UILabel>();
		save_cd = cooldown;
		life_mana = GameObject.Find("life_mana").GetComponent<LifeManaScript>();
		
		if(GameObject.Find("__GameSettings")){
			settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		}
		
		
		
		SpellsTexture2D texture_spells = GameObject.Find("__SpellsTexture2D").GetComponent<SpellsTexture2D>();
		// The button image is the entry of the combo texture array at settings.selected_combo, the
		// same index kept in combo.
		GetComponent<GUITexture>().texture = texture_spells.combo[settings.selected_combo];
		
		combo = settings.selected_combo;
	}

	
	// Use this for initialization
	void Start () {
		// One projectile instance is made here and hidden; each cast reuses it rather than
		// spawning a new one.
		projectile = Instantiate(settings.spell3) as GameObject;
		projectile.SetActive(false);
	}

	/// <summary>
	/// Each run is one second of countdown: it shows save_cd, waits a second and decrements. With
	/// cooldown 3 the label reads 3, 2, 1, and after the third step save_cd is reset to 3, the
	/// label is hidden and on_cd is cleared.
	/// </summary>
	IEnumerator cooldown_refresh(){
		refresh_cd = false;
		cooldown_label.text = save_cd + "";
		yield return new WaitForSeconds(1);
		save_cd--;
		if(save_cd == 0){
			save_cd = cooldown;
			cooldown_label.enabled = false;
			on_cd = false;
		}
		refresh_cd = true;
	}
	
	// Update is called once per frame
	void Update () {
	if(can_cast){
		if(on_cd && refresh_cd){
			StartCoroutine(cooldown_refresh());
		}
		// on_cd is checked for each touch, so several touches in one frame launch at most one
		// spell, and the W check below is skipped once a touch has cast.
		for(int i = 0; i < Input.touchCount; ++i){
			Touch touch = Input.GetTouch(i);
			if(!on_cd && touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)){
				if(life_mana.mana_available(70)){
					on_cd = true;
					cooldown_label.enabled = true;
					launch_spell();
				}
			}
		}
		if(!on_cd && Input.GetKeyDown(KeyCode.W)){
			if(life_mana.mana_available(70)){
				on_cd = true;
				cooldown_label.enabled = true;
				launch_spell();
			}
		}
	}
	
	}
	
	private void launch_spell(){
		StartCoroutine(fire());
	}

	IEnumerator fire(){
		
		canFire = false;
		AudioSource.PlayClipAtPoint(clip_hit[0], transform.position);
		
		//SPAWN
		projectile.SetActive(true);
		// The projectile is moved to the arm on every cast; only some spell types also copy the
		// arm's rotation.
		projectile.transform.position = arm.transform.position;
		// Each component check is independent, so the script the projectile carries picks both the
		// stats entry, combo_0 to combo_14, and the call that starts the spell.
		if(projectile.GetComponent<IceBigBallScript>()){
			stats.stats_set_value(StatsScript.Value.combo_0);
			projectile.GetComponent<IceBigBallScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}
		if(projectile.GetComponent<SpawnMeteorScript>()){
			stats.stats_set_value(StatsScript.Value.combo_1);
			projectile.GetComponent<SpawnMeteorScript>().rain_fire();
		}
		if(projectile.GetComponent<FireWallScript>()){
			stats.stats_set_value(StatsScript.Value.combo_2);
			projectile.GetComponent<FireWallScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}		
		if(projectile.GetComponent<DarknessPortalScript>()){
			stats.stats_set_value(StatsScript.Value.combo_3);
			projectile.GetComponent<DarknessPortalScript>().setReady();
		}		
		if(projectile.GetComponent<KameaScript>()){
			stats.stats_set_value(StatsScript.Value.combo_4);
			projectile.GetComponent<KameaScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}
		if(projectile.GetComponent<SnowBallScript>()){
			stats.stats_set_value(StatsScript.Value.combo_5);
			projectile.GetComponent<SnowBallScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}
		if(projectile.GetComponent<SpawnHailScript>()){
			stats.stats_set_value(StatsScript.Value.combo_6);
			projectile.GetComponent<SpawnHailScript>().launch();
		}
		if(projectile.GetComponent<ShadowMonsterScript>()){
			stats.stats_set_value(StatsScript.Value.combo_7);
			projectile.GetComponent<ShadowMonsterScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}
		if(projectile.GetComponent<PrismeScript>()){
			stats.stats_set_value(StatsScript.Value.combo_8);
			projectile.GetComponent<PrismeScript>().setReady();
		}
		if(projectile.GetComponent<TrapScript>()){
			stats.stats_set_value(StatsScript.Value.combo_9);
			projectile.GetComponent<TrapScript>().setReady();
		}
		if(projectile.GetComponent<TowerScript>()){
			stats.stats_set_value(StatsScript.Value.combo_10);
			projectile.GetComponent<TowerScript>().setReady();
		}
		if(projectile.GetComponent<PortalLightEarthScript>()){
			stats.stats_set_value(StatsScript.Value.combo_11);
			projectile.GetComponent<PortalLightEarthScript>().setReady();
		}
		if(projectile.GetComponent<EnergyShadowScript>()){
			stats.stats_set_value(StatsScript.Value.combo_12);
			projectile.GetComponent<EnergyShadowScript>().setReady();
			projectile.transform.rotation = arm.transform.rotation;
		}
		if(projectile.GetComponent<TempestScript>()){
			stats.stats_set_value(StatsScript.Value.combo_13);
			projectile.GetComponent<TempestScript>().setReady();
		}				
		if(projectile.GetComponent<VortexScript>()){
			stats.stats_set_value(StatsScript.Value.combo_14);
			projectile.GetComponent<VortexScript>().setReady();
		}

		// The crit flag is written on every cast, true or false, so a value from an earlier cast
		// never carries over.
		if(calcul_critical()){
			if(projectile.GetComponent<SpawnHailScript>()){
				projectile.GetComponent<SpawnHailScript>().crit = true;
			}		
			if(projectile.GetComponent<IceBigBallScript>()){
				projectile.GetComponent<IceBigBallScript>().crit = true;
			}		
			if(projectile.GetComponent<SpawnMeteorScript>()){
				projectile.GetComponent<SpawnMeteorScript>().crit = true;
			}
			if(projectile.GetComponent<DarknessPortalScript>()){
				projectile.GetComponent<DarknessPortalScript>().crit = true;
			}		
			if(projectile.GetComponent<SnowBallScript>()){
				projectile.GetComponent<SnowBallScript>().crit = true;
			}		
			if(projectile.GetComponent<KameaScript>()){
				projectile.GetComponent<KameaScript>().crit = true;
			}
			if(projectile.GetComponent<ShadowMonsterScript>()){
				projectile.GetComponent<ShadowMonsterScript>().crit = true;
			}		
			if(projectile.GetComponent<PrismeScript>()){
				projectile.GetComponent<PrismeScript>().crit = true;
			}		
			if(projectile.GetComponent<PortalLightEarthScript>()){
				projectile.GetComponent<PortalLightEarthScript>().crit = true;
			}		
			if(projectile.GetComponent<EnergyShadowScript>()){
				projectile.GetComponent<EnergyShadowScript>().crit = true;
			}		
			if(projectile.GetComponent<TempestScript>()){
				projectile.GetComponent<TempestScript>().crit = true;
			}
			if(projectile.GetComponent<VortexScript>()){
				projectile.GetComponent<VortexScript>().crit = true;
			}				
		}else{
			if(projectile.GetComponent<SpawnHailScript>()){
				projectile.GetComponent<SpawnHailScript>().crit = false;
			}		
			if(projectile.GetComponent<IceBigBallScript>()){
				projectile.GetComponent<IceBigBallScript>().crit = false;
			}		
			if(projectile.GetComponent<SpawnMeteorScript>()){
				projectile.GetComponent<SpawnMeteorScript>().crit = false;
			}	
			if(projectile.GetComponent<DarknessPortalScript>()){
				projectile.GetComponent<DarknessPortalScript>().crit = false;
			}		
			if(projectile.GetComponent<SnowBallScript>()){
				projectile.GetComponent<SnowBallScript>().crit = false;
			}		
			if(projectile.GetComponent<KameaScript>()){
				projectile.GetComponent<KameaScript>().crit = false;
			}	
			if(projectile.GetComponent<ShadowMonsterScript>()){
				projectile.GetComponent<ShadowMonsterScript>().crit = false;
			}	
			if(projectile.GetComponent<PrismeScript>()){
				projectile.GetComponent<PrismeScript>().crit = false;
			}	
			if(projectile.GetComponent<PortalLightEarthScript>()){
				projectile.GetComponent<PortalLightEarthScript>().crit = false;
			}		
			if(projectile.GetComponent<EnergyShadowScript>()){
				projectile.GetComponent<EnergyShadowScript>().crit = false;
			}	
			if(projectile.GetComponent<TempestScript>()){
				projectile.GetComponent<TempestScript>().crit = false;
			}	
			if(projectile.GetComponent<VortexScript>()){
				projectile.GetComponent<VortexScript>().crit = false;
			}									
		}
		yield return new WaitForSeconds(fireRate);
		canFire = true;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, giving 0 to 100. 21 of those 101 values are
	/// at most 20, a chance of about 20.8%.
	/// </summary>
	private bool calcul_critical(){
		int value = Random.Range(0, 101);
		if(value <= 20){
			return true;
		}
		return false;
	}
}

/*
 * Runs a round of monster spawning from pooled, pre-instantiated enemies and decides when it ends.
 * Awake tunes spawn delay, health ratio and allowed monster kinds from the stored level and wave,
 * then builds four pools of max_monsters each and twenty fixed wave patterns. In normal mode
 * Update trickles in nbr_mob monsters one at a time; once every recorded monster is inactive it
 * fires one full pattern wave, and clearing that wave ends the round as a victory. In survival
 * mode monsters keep spawning while fewer than max_monsters are active, and difficulty climbs with
 * the spawn count. Each monster reaching the portal trigger costs a ruby, and losing the last one
 * ends the round as a defeat.
 */
using UnityEngine;
using System.Collections;

public class PortalScript : MonoBehaviour {
	private LanguageScript language;
	public int nbr_rubys;
	public GameObject[] mobs;
	public Transform[] spawn;
	public int nbr_mob;
	private int save_nbr_mob;
	public int mob_by_wave;
	public int nbr_wave = 3;
	private bool end;
	private bool last_wave;
	private int save_pos;

	public int[][] all_wave;

	private GameSettingsScript settings;
	private int level_player;

	// debug //
	public GameObject[] debug_mobs;

	// Pour le recyclage
	private GameObject[] mobs_pool;     // tout les monstres en cours
	/// <summary>
	/// One pool per monster kind, filled in Awake from mobs[0] to mobs[3]; the pos_ cursors below
	/// pick the next object to reuse.
	/// </summary>
	private GameObject[] dirko_pool;
	private GameObject[] quicko_pool;
	private GameObject[] vaudo_pool;
	private GameObject[] velckro_pool;
	
	private int mobs_pos;               // position dans le tableau Mobs_pool
	private EnemyScript temp_enemy_script;  // Mettez vous script dans une variable temporaire

	private int pos_dirko = 0;
	private int pos_quicko = 0;
	private int pos_vaudo = 0;
	private int pos_velckro = 0;

	public float spawnRate = 2f;        // temps d'activation des mosntres
	private float ratio_hp = 1;          // ratio vie des monstres 1 -> 100%
	public float ratio_increase_health = 0.35f;
	public bool canSpawn = true;        //true ou false en les activant (offline)

	public int[][] kind_of_wave;

	public int max_monsters = 14;       // nombre maximum de monstres affiche
	public bool end_of_wave;

	public UIPanel Panel_End;

	public int max_value_monsters = 0;

	public PanelMeetScript meet_monster;

	/// SURVIVAL///
	private bool survival;
	private int count_survival_monsters;
	public int increase_difficulty = 0;
	public int max_difficulty = 35;

	/*****************AURA****************/
	public ManaSourceScript mana_regen;

	private int curr_wave = 0;

	//LABEL
	private UILabel wave_label;

	public AnimatedMaterialScript monster_appear_effect;
	public Transform monster_appear;

	public AudioClip clip_last_wave;

	/// <summary>
	/// Time.time at Awake; start_end turns the elapsed span into whole seconds of play.
	/// </summary>
	private float save_time;
	private int curr_time;

	void Awake () {
		debug_mobs = new GameObject[15];
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		language = GameObject.Find("__Language").GetComponent<LanguageScript>();
		survival = settings.survival;
		
		// Awake tunes from the stored lvl and wave prefs, while Start and start_end use
		// settings.player_wave.
		int player_lvl = PlayerPrefs.GetInt("lvl", 1);
		int player_wave = PlayerPrefs.GetInt("wave", 1);

		
		// Waves 2 to 5 wait for Start's five-second timer and are weaker and slower to arrive;
		// max_value_monsters limits the kinds the trickle spawner may draw, from dirko only at 0
		// to all four at 3.
		if (player_wave == 2) {
			canSpawn = false;
			max_value_monsters = 0;
			ratio_hp = 0.4f;
			spawnRate = 1.5f;
		} else if (player_wave == 3) {
			canSpawn = false;
			max_value_monsters = 1;
			ratio_hp = 0.5f;
			spawnRate = 1.4f;
		} else if (player_wave == 4) {
			canSpawn = false;
			max_value_monsters = 2;
			ratio_hp = 0.6f;
			spawnRate = 1.3f;
		} else if (player_wave == 5) {
			canSpawn = false;
			max_value_monsters = 3;
			ratio_hp = 0.7f;
			spawnRate = 1.2f;
		} else if (player_wave == 16) {
			canSpawn = false;
			max_value_monsters = 4;
			ratio_hp = 1f;
		} else if (player_wave == 31) {
			canSpawn = false;
			max_value_monsters = 4;
			ratio_hp = 1f;
		} else if (player_wave == 46) {
			canSpawn = false;
			max_value_monsters = 4;
			ratio_hp = 1f;
		} else if (player_wave == 61) {
			canSpawn = false;
			max_value_monsters = 4;
			ratio_hp = 1f;
		} else {
			// Other waves shorten the delay between spawns with level: lvl 10 gives 1 - 0.1 = 0.9
			// seconds.
			spawnRate = 1f - 0.01f*player_lvl;
			ratio_hp = 1f;
			max_value_monsters = 4;
		}
		
		// Each pool holds max_monsters objects and spawn_wave fills max_monsters slots, so a
		// pattern can never take more of one kind than its pool holds.
		dirko_pool = new GameObject[max_monsters];
		for (int i = 0; i < dirko_pool.Length; i++) {
			dirko_pool[i] = Instantiate( mobs[0] , transform.position , transform.rotation) as GameObject;
			dirko_pool[i].SetActive(false);
		}
		
		vaudo_pool = new GameObject[max_monsters];
		for (int i = 0; i < vaudo_pool.Length; i++) {
			vaudo_pool[i] = Instantiate( mobs[1] , transform.position , transform.rotation) as GameObject;
			if(vaudo_pool[i].GetComponent<AttackScript>()){
				// When the object carries an AttackScript, these two kinds gain chance_to_hit with
				// level: lvl 10 adds (int)23.3 = 23.
				vaudo_pool[i].GetComponent<AttackScript>().chance_to_hit = vaudo_pool[i].GetComponent<AttackScript>().chance_to_hit + (int)(2.33f*player_lvl);
			}
			vaudo_pool[i].SetActive(false);
		}
		
		quicko_pool = new GameObject[max_monsters];
		for (int i = 0; i < quicko_pool.Length; i++) {
			quicko_pool[i] = Instantiate( mobs[2] , transform.position , transform.rotation) as GameObject;
			quicko_pool[i].SetActive(false);
		}
		
		velckro_pool = new GameObject[max_monsters];
		for (int i = 0; i < velckro_pool.Length; i++) {
			velckro_pool[i] = Instantiate( mobs[3] , transform.position , transform.rotation) as GameObject;
			if(velckro_pool[i].GetComponent<AttackScript>()){
				velckro_pool[i].GetComponent<AttackScript>().chance_to_hit = velckro_pool[i].GetComponent<AttackScript>().chance_to_hit + (int)(2.33f*player_lvl);
			}
			velckro_pool[i].SetActive(false);
		}
		
		Panel_End.enabled = false;
		
		// Each value picks a pool (1 dirko, 2 vaudo, 3 quicko, 4 velckro). spawn_wave reads the
		// first max_monsters entries of a row, so max_monsters must not exceed 15. Row n for n up
		// to 3 uses only kinds the trickle spawner may draw at max_value_monsters n.
		kind_of_wave = new int[20][];
		kind_of_wave[0] = new int[15]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
		kind_of_wave[1] = new int[15]{1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2};
		kind_of_wave[2] = new int[15]{3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 3, 3, 3, 3, 3};
		kind_of_wave[3] = new int[15]{1, 1, 1, 1, 1, 4, 4, 4, 4, 4, 2, 2, 2, 2, 2};
		kind_of_wave[4] = new int[15]{4, 4, 4, 4, 4, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3};
		kind_of_wave[5] = new int[15]{1, 4, 4, 4, 1, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1};
		kind_of_wave[6] = new int[15]{1, 1, 4, 1, 1, 1, 1, 1, 1, 1, 1, 4, 4, 4, 1};
		kind_of_wave[7] = new int[15]{1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1};
		kind_of_wave[8] = new int[15]{1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1, 3, 1};
		kind_of_wave[9] = new int[15]{1, 1, 1, 1, 1, 4, 1, 4, 1, 4, 1, 4, 1, 4, 1};
		kind_of_wave[10] = new int[15]{3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 2, 4, 4, 4, 2};
		kind_of_wave[11] = new int[15]{2, 4, 4, 4, 2, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2};
		kind_of_wave[12] = new int[15]{3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3};
		kind_of_wave[13] = new int[15]{3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 3};
		kind_of_wave[14] = new int[15]{1, 1, 1, 1, 1, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3};
		kind_of_wave[15] = new int[15]{1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 4, 2, 2, 2, 4};
		kind_of_wave[16] = new int[15]{1, 1, 1, 1, 1, 1, 4, 4, 4, 1, 1, 1, 1, 1, 1};
		kind_of_wave[17] = new int[15]{2, 4, 4, 4, 2, 3, 2, 3, 2, 3, 2, 3, 2, 3, 2};
		kind_of_wave[18] = new int[15]{1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2};
		kind_of_wave[19] = new int[15]{3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3};
		
		// Adds about 1.4 monsters per level, truncated: lvl 3 adds (int)4.2 = 4; save_nbr_mob
		// keeps that total for the counter label.
		nbr_mob += (int)(1.4f*player_lvl);
		save_nbr_mob = nbr_mob;

		// Records every monster the normal modes activate, that is nbr_mob trickle spawns plus one
		// pattern wave of up to 15; mobs_pos is never reset.
		mobs_pool = new GameObject[nbr_mob+15];

		// si boss alors nbr_mob = 1
		if (player_wave == 15 || player_wave == 30 || player_wave == 45 || player_wave == 60 || player_wave == 75 || player_wave == 90) {
			// With mob_by_wave 0 the trickle spawner never runs and nbr_mob stays 1, so Update's
			// end checks never fire and start_end is reached only through call_end; save_nbr_mob
			// was taken earlier, so the label shows 1 over the level total.
			mob_by_wave = 0;
			nbr_wave = 0;
			nbr_mob = 1;
		}

		wave_label = GameObject.Find("label_wave").GetComponent<UILabel>();

		if (!settings.survival) {
			wave_label.text = nbr_mob + "/" + save_nbr_mob;
		}
		if(settings.survival){
			ratio_increase_health = 0.42f;
		}

		save_time = Time.time;
	}

	// Use this for initialization
	void Start () {
		// Without the tutorial flag, trickle spawning is off for the whole round; the five-second
		// timer below still turns canSpawn on, which lets survival spawn.
		if (!settings.player_tutorial) {
			mob_by_wave = 0;
			canSpawn = false;
		}

		if(!settings.survival){
			// Each wave that Awake holds back passes one monster kind to meet_monster.
			if (settings.player_wave == 2) {
				meet_monster.define_enemy(StatsScript.Monsters.dirko);
			} else if (settings.player_wave == 3) {
				meet_monster.define_enemy(StatsScript.Monsters.vaudo);
			} else if (settings.player_wave == 4) {
				meet_monster.define_enemy(StatsScript.Monsters.quicko);
			} else if (settings.player_wave == 5) {
				meet_monster.define_enemy(StatsScript.Monsters.velckro);
			} else if (settings.player_wave == 16) {
				meet_monster.define_enemy(StatsScript.Monsters.oyo);
			} else if (settings.player_wave == 31) {
				meet_monster.define_enemy(StatsScript.Monsters.liano);
			} else if (settings.player_wave == 46) {
				meet_monster.define_enemy(StatsScript.Monsters.torto);
			} else if (settings.player_wave == 61) {
				meet_monster.define_enemy(StatsScript.Monsters.glaco);
			}
		} else {
			change_level_monster();
		}


		level_player = settings.get_value_player(GameSettingsScript.values.lvl);
		// The starting ruby count comes from the arcane level; each monster reaching the trigger
		// removes one.
		nbr_rubys = settings.get_value_arcane(GameSettingsScript.arcane.mana_stone_q_level);
		GameObject.Find("nbr_rubys").GetComponent<UILabel>().text = "" + nbr_rubys;

		// Whether Awake or the tutorial check disabled spawning, this timer re-enables it after
		// five seconds.
		if(!canSpawn){
			StartCoroutine (wait_meet_monsters());
		}
	}

	// Update is called once per frame
	void Update () {


		// Apparition des monstres
		if(canSpawn && survival && !end_of_wave){
			// StartCoroutine runs spawnEnemySurvival up to its first yield at once, so canSpawn is
			// already false when the else-if below checks it, and both spawners never start in the
			// same frame.
			StartCoroutine (spawnEnemySurvival());
		}

		// Nothing more once the round has ended (end_of_wave), won or lost.
		if(nbr_mob <= 0 && !end_of_wave){
			// Attente que tout les monstres est mort pour lancer la nouvelle vague

			if(verif_end_wave() && !last_wave){
				// The trickle is done and the field is clear, so one full pattern wave fires;
				// last_wave lets this happen once, and clearing that wave starts start_end(true),
				// guarded by end.
				AudioSource.PlayClipAtPoint(clip_last_wave, Camera.main.transform.position);
				spawn_wave();
				last_wave = true;
			} else if(verif_end_wave() && last_wave && !end){
				end = true;
				StartCoroutine(start_end(true));
			}
		} else if(count_active() && canSpawn && mob_by_wave != 0 && !end_of_wave){
			StartCoroutine (spawnEnemyNormal());
		}
		
	}

	IEnumerator spawnEnemyNormal() {
		canSpawn = false;
		// Caps the draw so a lower max_value_monsters excludes later kinds: 0 gives 0..29 (dirko
		// only), 1 gives 0..59 and adds vaudo, 2 gives 0..89 and adds quicko, and 3 or more give
		// 0..99 and allow velckro.
		int temp_max_rand = 100;
		if (max_value_monsters < 4) {
			if(max_value_monsters == 0){
				temp_max_rand = 30;
			} else if (max_value_monsters == 1) {
				temp_max_rand = 60;
			} else if (max_value_monsters == 2) {
				temp_max_rand = 90;
			} else if (max_value_monsters == 3) {
				temp_max_rand = 100;
			}
		}

		int rand = Random.Range(0, temp_max_rand);
		int temp_spawn = Random.Range(0, 5);
		// Over the full range 0..99, dirko takes 31 values, vaudo and quicko take 30 each, and
		// velckro takes the last 9.
		if (rand <= 30) {
			active_monster_normal_rush(dirko_pool[pos_dirko++], temp_spawn);
			
			if(pos_dirko >= dirko_pool.Length) pos_dirko = 0;
		} else if (rand <= 60) {
			active_monster_normal_rush(vaudo_pool[pos_vaudo++], temp_spawn);
			
			if(pos_vaudo >= vaudo_pool.Length) pos_vaudo = 0;
		} else if (rand <= 90) {
			active_monster_normal_rush(quicko_pool[pos_quicko++], temp_spawn);
			
			if(pos_quicko >= quicko_pool.Length) pos_quicko = 0;
		} else if (rand <= 100) {
			active_monster_normal_rush(velckro_pool[pos_velckro++], temp_spawn);
			
			if(pos_velckro >= velckro_pool.Length) pos_velckro = 0;
		}
		
		// nbr_mob counts down once per spawn; at 0, Update moves on to the final pattern wave.
		nbr_mob--;
		wave_label.text = nbr_mob + "/" + save_nbr_mob;

		yield return new WaitForSeconds(spawnRate);
		canSpawn = true;
	}
	
	
	/// <summary>
	/// Records the monster for verif_end_wave, moves it and the appear effect, 4 units higher, to
	/// the spawn point, and sets its health multiplier before activation.
	/// </summary>
	public void active_monster_normal_rush(GameObject enemy, int temp_pos){
		mobs_pool[mobs_pos++] = enemy;  // On ajoute le Gameobject a mobs_pool
		enemy.transform.position = spawn[temp_pos].transform.position;
		
		monster_appear.position = new Vector3(enemy.transform.position.x, enemy.transform.position.y + 4, enemy.transform.position.z);
		
		monster_appear_effect.pos = 0;
		
		temp_enemy_script = enemy.GetComponent<EnemyScript>();
		// Health is linear in level plus 0.0042 times level squared: ratio_hp 1,
		// ratio_increase_health 0.35 and level 10 give 1 + 3.5 + 0.42 = 4.92.
		temp_enemy_script.multi_health = ratio_hp + ratio_increase_health*level_player + 0.01f*level_player*(0.01f*level_player)*42;
		temp_enemy_script.spawn = spawn[temp_pos].transform;
		temp_enemy_script.reset_monster();
		
		enemy.SetActive(true); // on active le monstre
	}

	/// <summary>
	/// Update calls this only after verif_end_wave finds every recorded monster inactive; the
	/// cursors restart at 0, and slot i of the row spawns at spawn[i], so spawn needs at least
	/// max_monsters points.
	/// </summary>
	public void spawn_wave(){
		int rand = Random.Range(0, 20);
		// Intro waves always use row max_value_monsters: wave 3 (value 1) with max_monsters 14
		// gets five dirko, then nine vaudo.
		if(max_value_monsters < 4) rand = max_value_monsters;

		pos_dirko = 0;
		pos_vaudo = 0;
		pos_quicko = 0;
		pos_velckro = 0;
		for (int i = 0; i < max_monsters; i++) {
			if(kind_of_wave[rand][i] == 1){
				active_monster_normal(dirko_pool[pos_dirko], i);
				pos_dirko++;
			} else if(kind_of_wave[rand][i] == 2){
				active_monster_normal(vaudo_pool[pos_vaudo], i);
				pos_vaudo++;
			} else if(kind_of_wave[rand][i] == 3){
				active_monster_normal(quicko_pool[pos_quicko], i);
				pos_quicko++;
			} else if(kind_of_wave[rand][i] == 4){
				active_monster_normal(velckro_pool[pos_velckro], i);
				pos_velckro++;
			}
		}
	}


	public void active_monster_normal(GameObject enemy, int temp_pos){
		mobs_pool[mobs_pos++] = enemy;  // On ajoute le Gameobject a mobs_pool
		enemy.transform.position = spawn[temp_pos].transform.position;
		
		temp_enemy_script = enemy.GetComponent<EnemyScript>();

		// The pattern wave ignores ratio_hp and the squared term: level 10 with 0.35 gives 1 + 3.5
		// = 4.5.
		temp_enemy_script.multi_health = 1f + ratio_increase_health*level_player;
		temp_enemy_script.reset_monster();
		temp_enemy_script.spawn = spawn[temp_pos].transform;
		
		enemy.SetActive(true); // on active le monstre
	}


	IEnumerator wait_meet_monsters(){
		yield return new WaitForSeconds(5f);
		canSpawn = true;
	}



	/// <summary>
	/// Unfilled slots are null and skipped, so an empty record counts as cleared; survival monsters
	/// are never recorded here.
	/// </summary>
	bool verif_end_wave(){
		foreach(GameObject temp_monster in mobs_pool){
			if(temp_monster && temp_monster.activeInHierarchy){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Has no end_of_wave guard of its own; the ruby loss path checks end_of_wave before calling
	/// it.
	/// </summary>
	public void call_end(bool victory){
		StartCoroutine(start_end(victory));
	}

	IEnumerator start_end(bool victory){
		// Whole seconds since Awake: 125.7 seconds adds 125 to the play total of the current mode.
		curr_time = (int)(Time.time - save_time);

		if(settings.survival){
			settings.player_played_survival += curr_time;
		} else {
			settings.player_played_normal += curr_time;
		}

		if(victory){
			settings.player_wave += 1;
		}

		// This is set before the yield, so from this frame on Update neither spawns nor ends the
		// round again, and the ruby path calls no second end.
		end_of_wave = true;

		yield return new WaitForSeconds(1f);

		// After one second the end panel receives the result, the remaining rubys and the survival
		// difficulty, then every pool is switched off, including monsters still on the field.
		Panel_End.enabled = true;
		GameObject.Find("Panel_end").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("Panel_end").GetComponent<PanelEndScript>().victory = victory;
		GameObject.Find("Panel_end").GetComponent<PanelEndScript>().rubys = nbr_rubys;
		GameObject.Find("Panel_end").GetComponent<PanelEndScript>().level_survival = increase_difficulty;

		GameObject.Find("Panel_end").GetComponent<PanelEndScript>().start_aff();

		mana_regen.desactive();

		desactive_pool(mobs_pool);
		desactive_pool(dirko_pool);
		desactive_pool(quicko_pool);
		desactive_pool(vaudo_pool);
		desactive_pool(velckro_pool);
	}

	/// <summary>
	/// Accepts a null or empty array and skips null or destroyed entries.
	/// </summary>
	public void desactive_pool(GameObject[] tab){
		if(tab != null && tab.Length > 0){
			foreach(GameObject small in tab){
				if(small){
					small.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Only monsters with rubys_ready count; the ruby loss waits for the end of the frame.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.collider.GetComponent<EnemyScript>() && other.collider.GetComponent<EnemyScript>().rubys_ready){

			StartCoroutine(wait_end_of_frame(other));
		}
	}

	IEnumerator wait_end_of_frame(Collider other){
		yield return new WaitForEndOfFrame();

		// Each arriving monster costs one ruby and is removed; at 0 the round is lost, once, and
		// the count clamps at 0.
		nbr_rubys--;
		monster_appear.position = new Vector3(other.transform.position.x, other.transform.position.y + 4, other.transform.position.z);
		monster_appear_effect.pos = 0;
		if(nbr_rubys <= 0){
			
			if(!end_of_wave)
			call_end(false);
			nbr_rubys = 0;
		}
		
		// Deactivating the monster returns it to its pool, and count_active stops counting it.
		other.gameObject.SetActive(false);
		GameObject.Find("nbr_rubys").GetComponent<UILabel>().text = "" + nbr_rubys;
	}








	/// <summary>
	/// Spawns one monster per spawnRate while fewer than max_monsters are active; the delay runs
	/// even when the field is full.
	/// </summary>
	IEnumerator spawnEnemySurvival() {
		canSpawn = false;

		if(count_active_survival()){
			int rand_monster = Random.Range(0, 100);
			int temp_pos = Random.Range(0, 5);
			// Draw chances over 0..99: dirko 25%, quicko 35%, vaudo 30% and velckro 10%; the last
			// test always matches.
			if (rand_monster < 25) {
				active_monster_survival(dirko_pool[pos_dirko], temp_pos);
				pos_dirko++;
				
				if(pos_dirko >= dirko_pool.Length) pos_dirko = 0;
			} else if (rand_monster < 60) {
				active_monster_survival(quicko_pool[pos_quicko], temp_pos);
				pos_quicko++;
				
				if(pos_quicko >= quicko_pool.Length) pos_quicko = 0;
			} else if (rand_monster < 90) {
				active_monster_survival(vaudo_pool[pos_vaudo], temp_pos);
				pos_vaudo++;
				
				if(pos_vaudo >= vaudo_pool.Length) pos_vaudo = 0;
			} else if (rand_monster < 101) {
				active_monster_survival(velckro_pool[pos_velckro], temp_pos);
				pos_velckro++;
				
				if(pos_velckro >= velckro_pool.Length) pos_velckro = 0;
			}

			count_survival_monsters++;
			// Every max_monsters/2 spawns (7 with 14) raises difficulty up to max_difficulty and
			// refreshes the label; max_monsters must be at least 2 so the divisor is not zero.
			if (count_survival_monsters % (max_monsters/2) == 0) {
				increase_difficulty++;
				if (increase_difficulty > max_difficulty) increase_difficulty = max_difficulty;
				change_level_monster();
			}
		}

		yield return new WaitForSeconds(spawnRate);
		canSpawn = true;
	}


	/// <summary>
	/// This monster is not recorded in mobs_pool, and its health scales with difficulty instead of
	/// level: ratio_hp 1, 0.42, difficulty 5 and level 10 give 1 + 2.1 + 0.42 = 3.52.
	/// </summary>
	public void active_monster_survival(GameObject enemy, int temp_pos){
		temp_enemy_script = enemy.GetComponent<EnemyScript>();
		
		enemy.transform.position = spawn[temp_pos].transform.position;
		
		temp_enemy_script.multi_health = ratio_hp + ratio_increase_health*increase_difficulty + 0.01f*level_player*(0.01f*level_player)*42;
		temp_enemy_script.reset_monster();
		temp_enemy_script.spawn = spawn[temp_pos].transform;
		
		enemy.SetActive(true); // on active le monstre
	}
	

	/// <summary>
	/// True while fewer than max_monsters objects across the four pools are active; returns false
	/// as soon as the count reaches the cap, e.g. 14 active out of 56 pooled.
	/// </summary>
	public bool count_active(){
		int cpt = 0;
		
		for (int i = 0; i < dirko_pool.Length; i++) {
			if(dirko_pool[i] && dirko_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < vaudo_pool.Length; i++) {
			if(vaudo_pool[i] && vaudo_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < quicko_pool.Length; i++) {
			if(quicko_pool[i] && quicko_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < velckro_pool.Length; i++) {
			if(velckro_pool[i] && velckro_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		return true;
	}

	/// <summary>
	/// Makes the same cap test as count_active, visiting the pools in a different order.
	/// </summary>
	public bool count_active_survival(){
		int cpt = 0;
		
		for (int i = 0; i < dirko_pool.Length; i++) {
			if(dirko_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < quicko_pool.Length; i++) {
			if(quicko_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < vaudo_pool.Length; i++) {
			if(vaudo_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		for (int i = 0; i < velckro_pool.Length; i++) {
			if(velckro_pool[i].activeSelf){
				cpt++;
			}
			if(cpt >= max_monsters) return false;
		}
		
		return true;
	}

	void change_level_monster(){
		// Shows language entry 79, followed by the current difficulty.
		wave_label.text = language.get_divers(79) + " " + increase_difficulty;
	}

}

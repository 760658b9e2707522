/*
 * Runs a one-time tutorial as a linear sequence of steps. When settings.player_tutorial is already
 * true, Awake turns the object off. Otherwise Awake builds four still spiders, a three-enemy wave,
 * a nine-enemy wave and ten meteors, all inactive. next_step moves curr_step forward one step and
 * reveals interface parts, enemies and text from language.get_tutorial. It is driven by timed
 * coroutines, the next button, valid_name, and Update noticing that a target spider has been
 * deactivated. The meteor step sets player_tutorial and calls portal.call_end(true).
 */
using System;
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour {
	/// <summary>
	/// next_step visits these in declaration order, except that mana runs before combo, and finish
	/// is set last.
	/// </summary>
	public enum steps{
		hello,name,move,fire,special,second_fire,combo,mana,show_mana_stone,small_wave,real_wave,meteor,finish
	}
	private GameSettingsScript settings;
	private PortalScript portal;
	private GameObject camera;
	private LanguageScript language;
	public GameObject[] tab_interface;
	private ManaSourceScript mana_source;
	private UILabel my_text;
	public steps curr_step;
	private GameObject input_name;
	public GameObject spider_tuto;
	public GameObject[] spider_pool;
	private EnemyScript spider_script_tuto,spider_script_tuto_2,spider_script_tuto_3;
	public GameObject arrow_mana,arrow_mana_stone,arrow_nbr_mana_stone,quicko,spawn;
	public GameObject meteor;
	private GameObject[] tab_meteor;
	public GameObject label_tuto;
	public GameObject[] small_wave;
	public GameObject[] big_wave;
	public GameObject hand;
	/// <summary>
	/// While true, each Update starts call_meteor. call_meteor clears the flag at once, so only one
	/// drop runs at a time.
	/// </summary>
	private bool can_meteor;
	public GameObject teacher;
	public GameObject show_button;
	/// <summary>
	/// Index of the next meteor in tab_meteor to drop.
	/// </summary>
	private int pos_meteor;
	public buttonSpellScript button_a;
	public GameObject show_button_2;
	public UILabel[] label_1_2;
	public TweenPosition[] button_move;
	public GameObject button_next;

	void Awake(){
		settings=GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		language=GameObject.Find("__Language").GetComponent<LanguageScript>();

		if(settings.player_tutorial){
			teacher.SetActive(false);
			arrow_mana_stone.SetActive(false);
			this.gameObject.SetActive(false);
		}
		else{
			// All four spiders share one spot, with 20 max health and speed 0. Each stays hidden
			// until its step activates it.
			spider_pool=new GameObject[4];
			for(int i=0;i<spider_pool.Length;i++){
				spider_pool[i]=Instantiate(spider_tuto) as GameObject;
				spider_pool[i].transform.position=new Vector3(-70,20,50);
				spider_pool[i].GetComponent<EnemyScript>().immobile=true;
				spider_pool[i].GetComponent<Rigidbody>().drag=0;
				spider_pool[i].GetComponent<EnemyScript>().idle=true;
				spider_pool[i].GetComponent<EnemyScript>().maxHealth=20;
				spider_pool[i].GetComponent<EnemyScript>().save_speed=0;
				spider_pool[i].GetComponent<EnemyScript>().speed=0;
				spider_pool[i].SetActive(false);
			}
			my_text=GameObject.Find("Label_tuto").GetComponent<UILabel>();
			camera=Camera.mainCamera.gameObject;
			mana_source=GameObject.Find("mana_source_generator").GetComponent<ManaSourceScript>();
			portal=GameObject.Find("Portal").GetComponent<PortalScript>();
			input_name=GameObject.Find("input_name_tuto").gameObject;


			small_wave=new GameObject[3];
			for(int i=0;i<small_wave.Length;i++){
				small_wave[i]=Instantiate(quicko) as GameObject;
				small_wave[i].GetComponent<EnemyScript>().spawn=spawn.transform;
				small_wave[i].GetComponent<EnemyScript>().save_speed=4;
				small_wave[i].GetComponent<EnemyScript>().speed=4;
			}
			// The small wave stands in a row spaced 8 units apart on x and moves at speed 4.
			small_wave[0].transform.position=new Vector3(-78,0,33);
			small_wave[1].transform.position=new Vector3(-70,0,33);
			small_wave[2].transform.position=new Vector3(-62,0,33);
			small_wave[0].SetActive(false);
			small_wave[1].SetActive(false);
			small_wave[2].SetActive(false);

			big_wave=new GameObject[9];
			for(int i=0;i<big_wave.Length;i++){
				big_wave[i]=Instantiate(quicko) as GameObject;
				big_wave[i].GetComponent<EnemyScript>().spawn=spawn.transform;
				big_wave[i].GetComponent<EnemyScript>().save_speed=10;
				big_wave[i].GetComponent<EnemyScript>().speed=10;
				// The integer Random.Range excludes its maximum, so x falls in -78 to -59 and z in
				// 40 to 83.
				big_wave[i].transform.position=new Vector3(UnityEngine.Random.Range(-78,-58),0,UnityEngine.Random.Range(40,84));
				big_wave[i].SetActive(false);
			}

			tab_meteor=new GameObject[10];
			for(int i=0;i<tab_meteor.Length;i++){
				tab_meteor[i]=Instantiate(meteor) as GameObject;
				tab_meteor[i].GetComponent<MeteoriteScript>().damage=50;
				// Meteors start at height 18, scattered over a random area, and deal 50 damage
				// each.
				tab_meteor[i].transform.position=new Vector3(UnityEngine.Random.Range(-73,-53),18,UnityEngine.Random.Range(31,90));
				tab_meteor[i].SetActive(false);
			}

			curr_step=steps.hello;
		}
	}

	void Start () {
		for(int i=0;i<tab_interface.Length;i++){
			tab_interface[i].SetActive(false);
		}
		hand.SetActive(false);
		arrow_mana_stone.SetActive(false);
		arrow_nbr_mana_stone.SetActive(false);
		arrow_mana.SetActive(false);
		input_name.SetActive(false);
		// Leaves the hello step after 8 seconds unless the next button is pressed first.
		StartCoroutine(next_panel_time(8));
		my_text.text=language.get_tutorial(0);

	}

	private void next_step(){
		if(curr_step==steps.hello){
			// The name step has no timer and waits for valid_name.
			button_next.SetActive(false);
			curr_step=steps.name;
			input_name.SetActive(true);
			my_text.text=language.get_tutorial(1);
		}
		else if(curr_step==steps.name){
			curr_step=steps.move;
			tab_interface[0].SetActive(true);
			tab_interface[1].SetActive(true);
			my_text.text=language.get_tutorial(2)+" "+settings.player_pseudo+" ! "+language.get_tutorial(3);
			button_next.SetActive(true);
			StartCoroutine(next_panel_time(8));
		}
		else if(curr_step==steps.move){
			button_next.SetActive(false);
			// The fire step has no timer. Update advances it once spider_pool[0] is no longer
			// active.
			curr_step=steps.fire;
			tab_interface[2].SetActive(true);
			spider_pool[0].SetActive(true);
			my_text.text=language.get_tutorial(4);
			show_button.SetActive(true);
			button_move[0].enabled=true;
		}
		else if(curr_step==steps.fire){
			// tutorial_allow stays off through the special step and is turned on again at the mana
			// step.
			button_a.tutorial_allow=false;
			spider_pool[1].SetActive(true);
			curr_step=steps.special;
			hand.SetActive(true);
			show_button.SetActive(false);
			my_text.text=language.get_tutorial(5);
		}
		else if(curr_step==steps.special){
			show_button.SetActive(true);
			spider_pool[2].SetActive(true);
			hand.SetActive(false);
			curr_step=steps.second_fire;
			tab_interface[3].SetActive(true);
			my_text.text=language.get_tutorial(6);
			show_button.transform.position=new Vector3(0.93f,0.30f,-1);
			button_move[1].enabled=true;
		}
		else if(curr_step==steps.second_fire){
			my_text.text=language.get_tutorial(7);
			arrow_mana.SetActive(true);
			mana_source.go_spawn();
			curr_step=steps.mana;
			// After 6 seconds the timer moves on to the mana step.
			StartCoroutine(next_panel_time(6));

		}
		else if(curr_step==steps.mana){
			arrow_mana.SetActive(false);
			label_1_2[0].enabled=true;
			label_1_2[1].enabled=true;
			show_button_2.SetActive(true);
			show_button.SetActive(true);
			button_a.tutorial_allow=true;
			spider_pool[3].SetActive(true);
			curr_step=steps.combo;
			tab_interface[4].SetActive(true);
			my_text.text=language.get_tutorial(8);
			show_button.transform.position=new Vector3(0.765f,0.30f,-1);
			button_move[2].enabled=true;

		}
		else if(curr_step==steps.combo){
			label_1_2[0].enabled=false;
			label_1_2[1].enabled=false;
			show_button_2.SetActive(false);
			show_button.SetActive(false);
			arrow_mana_stone.SetActive(true);
			arrow_nbr_mana_stone.SetActive(true);
			curr_step=steps.show_mana_stone;
			my_text.text=language.get_tutorial(9);
			StartCoroutine(next_panel_time(10));

		}
		else if(curr_step==steps.show_mana_stone){
			arrow_nbr_mana_stone.SetActive(false);
			arrow_mana_stone.SetActive(false);
			arrow_mana.SetActive(false);
			small_wave[0].SetActive(true);
			small_wave[1].SetActive(true);
			small_wave[2].SetActive(true);
			curr_step=steps.small_wave;
			my_text.text=language.get_tutorial(10);
			StartCoroutine(next_panel_time(8));
		}
		else if(curr_step==steps.small_wave){
			curr_step=steps.real_wave;
			for(int i=0;i<big_wave.Length;i++){
				big_wave[i].SetActive(true);
			}
			my_text.text=language.get_tutorial(11);
			StartCoroutine(next_panel_time(6));
		}
		else if(curr_step==steps.real_wave){
			// Setting can_meteor lets Update begin dropping meteors one by one.
			can_meteor=true;
			my_text.text=language.get_tutorial(12);
			curr_step=steps.meteor;
			StartCoroutine(next_panel_time(8));
		}
		else if(curr_step==steps.meteor){
			// Marks the tutorial done before the object is switched off and the level end is
			// called.
			settings.player_tutorial=true;
			teacher.SetActive(false);
			this.gameObject.SetActive(false);
			portal.call_end(true);
			curr_step=steps.finish;
		}
		Destroy (label_tuto.GetComponent<TypewriterEffect> ());
		label_tuto.AddComponent<TypewriterEffect> ();//change text animation when i change step


	}
	/// <summary>
	/// Cancels any pending next_panel_time, so the timer cannot advance a second step after this
	/// manual advance.
	/// </summary>
	public void call_next_panel(){
		StopAllCoroutines();
		next_step();
	}

	/// <summary>
	/// Drops one meteor, then after 0.25 seconds allows the next. All ten fall within about 2.5
	/// seconds, after which can_meteor stays false.
	/// </summary>
	IEnumerator call_meteor(){
		can_meteor=false;
		tab_meteor[pos_meteor].SetActive(true);
		yield return new WaitForSeconds(.25f);
		pos_meteor++;
		if(pos_meteor<tab_meteor.Length){
			can_meteor=true;
		}
	}

	IEnumerator next_panel_time(float time){
		yield return new WaitForSeconds(time);
		next_step();
	}

	/// <summary>
	/// Stores the entered name as the player's pseudo and leaves the name step. The name is then
	/// used in the greeting of the move step.
	/// </summary>
	public void valid_name(string name_player){
		settings.player_pseudo=name_player;
		input_name.SetActive(false);
		next_step();
	}

	void Update () {
		if(can_meteor){
			StartCoroutine(call_meteor());
		}
		// Each check pairs a spider with the step that showed it. next_step activates the
		// following spider before changing step, so a later check in the same frame finds it
		// active and does not skip ahead.
		if(!spider_pool[0].activeSelf && curr_step==steps.fire){
			next_step();
		}
		if(!spider_pool[1].activeSelf && curr_step==steps.special){
			next_step();
		}
		if(!spider_pool[2].activeSelf && curr_step==steps.second_fire){
			next_step();
		}
		if(!spider_pool[3].activeSelf && curr_step==steps.combo){
			next_step();
		}

	}

	void LateUpdate(){

	}
}

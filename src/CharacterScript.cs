/*
 * Moves the player character left or right from on-screen arrow touches or the arrow keys, and
 * sets the walk, left and right animator flags. On boss levels the character orbits the boss's
 * starting position and keeps facing the boss; elsewhere it moves through the CharacterController.
 * Temporary speed boosts, road turns and the death state are driven from outside through the
 * public methods.
 */
using UnityEngine;
using System.Collections;

public class CharacterScript : MonoBehaviour {

	public float speed = 20f;
	public float gravity = 20f;
	public Color over_color;
	public Color normal_color;
	public GameObject player;
	public float save_speed;
	private GameSettingsScript settings;
	private RotateBody rotate;
	private Vector3 _moveDirection;
	public Animator my_char;
	public GUITexture left_arrow, right_arrow;
	private bool debug_mobile;
	private CharacterController _controller;
	public bool boss_level;
	public Transform boss_transform;
	private Vector3 boss_position;
	
	
	public bool is_protected;
	
	private int direction;
	
	//CHARS
	public Animator[] all_char;

    void Awake()  {
		_controller = GetComponent<CharacterController>();
		rotate = player.GetComponentInChildren<RotateBody>();
		settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		
		// The character model is chosen from all_char by settings.player_perso, and only that one
		// is activated here.
		my_char = all_char[settings.player_perso];
		all_char[settings.player_perso].gameObject.SetActive(true);
		
		if(boss_level){
			boss_position = boss_transform.position;
		}
    }
    // Use this for initialization
    void Start () {
		// save_speed is taken after the light bonus, so a speed boost ends on the bonus speed.
		if(settings.get_value_spells(9,GameSettingsScript.spells.light)){
			speed *= 1.3f;
		}
		save_speed = speed;
    }
    
    // Update is called once per frame
    void Update () {		
		for(int i = 0; i < Input.touchCount; ++i){
			Touch touch = Input.GetTouch(i);
			if(Input.touchCount > 0){
				debug_mobile = true;
				if(touch.phase != TouchPhase.Ended && left_arrow.HitTest(touch.position)){
					left_arrow.color = over_color;
					right_arrow.color = normal_color;
						_moveDirection = transform.right * -1;
						_moveDirection *= speed;
						my_char.SetBool("right", false);
						my_char.SetBool("left", true);
						my_char.SetBool("walk", true);
						direction = 1;	
				}else if(touch.phase != TouchPhase.Ended && right_arrow.HitTest(touch.position)){
					left_arrow.color = normal_color;
					right_arrow.color = over_color;
					direction = -1;
			        _moveDirection = transform.right;
			        _moveDirection *= speed;
					my_char.SetBool("left", false);
					my_char.SetBool("right", true);
					my_char.SetBool("walk", true);
				}else if(direction == -2){
					left_arrow.color = normal_color;
					right_arrow.color = normal_color;
					direction = 0;
					my_char.SetBool("left", false);
					my_char.SetBool("right", false);
					my_char.SetBool("walk", false);
				}
			}

		}
		// Any touch this frame sets debug_mobile and skips keyboard input. It is cleared right
		// after, so the check is per frame.
		if(debug_mobile == false){ 
			if(Input.GetKey(KeyCode.LeftArrow)){
				_moveDirection = transform.right * -1;
				_moveDirection *= speed;
				my_char.SetBool("right", false);
				my_char.SetBool("left", true);
				my_char.SetBool("walk", true);
				direction = 1;
			}else if (Input.GetKey(KeyCode.RightArrow)){
				direction = -1;
		        _moveDirection = transform.right;
		        _moveDirection *= speed;
				my_char.SetBool("left", false);
				my_char.SetBool("right", true);
				my_char.SetBool("walk", true);
			}else{
				direction = 0;
				my_char.SetBool("left", false);
				my_char.SetBool("right", false);
				my_char.SetBool("walk", false);	
			}		
		}
		debug_mobile = false;
	
		if(boss_level){
			if(direction == 1){
				// RotateAround takes degrees, so with speed 20 the character circles the boss at
				// 20 degrees per second, or 26 with the light bonus.
				transform.RotateAround(boss_position,Vector3.up,speed * Time.deltaTime);
			}else if(direction == -1){
				transform.RotateAround(boss_position,Vector3.up * -1,speed * Time.deltaTime);
			}
			transform.LookAt(boss_transform);
			
		}else{
			_controller.Move(_moveDirection * Time.deltaTime);
			 // Clearing the vector means the character only moves in frames that had input.
			 _moveDirection = Vector3.zero;
		}
		direction = -2;

    }
	public void LateUpdate(){
		
	}
	
	public void FixedUpdate(){

	}
	
	private void RotateChar(){
		Vector3 t = transform.position - boss_position;
		Debug.Log("x : " + t.magnitude);
        var relativePos = (transform.position - boss_position);
        var angle = Quaternion.Euler(0, speed * Time.deltaTime, 0) * relativePos; 
        _moveDirection = (angle - relativePos);
		_controller.Move(_moveDirection);
		var target = new Vector3(boss_position.x,transform.position.y, boss_position.z); 
		 _moveDirection = Vector3.zero;
	}

	
	/// <summary>
	/// Restarting from save_speed keeps boosts from stacking. With save_speed 20 and value 1.5,
	/// speed is 30 for 3 seconds; a second call during the boost restarts the 3 seconds at 30
	/// rather than going to 45.
	/// </summary>
	public void increase_speed(float value){
		StopCoroutine("increase_speed_cour");
		speed = save_speed;
		StartCoroutine("increase_speed_cour",value);
	}
	
	IEnumerator increase_speed_cour(float value){
		speed *= value;
		yield return new WaitForSeconds(3);
		speed = save_speed;
	}
	
	/// <summary>
	/// Turning 280 degrees about Y ends at the same heading as turning 80 degrees the other way.
	/// </summary>
	public void change_road(int direction){
		if(direction == 0){
			transform.Rotate(0,80,0);
		}else{
			transform.Rotate(0,280,0);
		}
	}
	
	public void dead(){
			my_char.SetBool("left", false);
			my_char.SetBool("right", false);
			my_char.SetBool("walk", false);
			my_char.SetBool("die", true);
			// Disabling the component stops Update, so no further input moves or animates the
			// character.
			enabled = false;
	}
}

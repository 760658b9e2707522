/*
 * Fills the pause panel with the three quest texts from __Quests and ticks the finished ones. It
 * also applies the saved mute setting to the global audio volume.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public QuestsScript quest;
	public UILabel[] label_tab;
	public UISprite[] sprite_valid_tab;
	private AudioListener audio_listener;

	void Awake () {
		quest=GameObject.Find("__Quests").GetComponent<QuestsScript>();
		audio_listener=GameObject.Find("Main Camera").GetComponent<AudioListener>();
		mute_sound();
	}

	void Start () {
	
	}
	
	void Update () {


	}

	public void mute_sound(){
		// son_mute equal to 1 mutes, and a missing key defaults to 0, which keeps sound on.
		if(PlayerPrefs.GetInt("son_mute",0)==1){
			AudioListener.volume=0;
		}
		else{
			AudioListener.volume=1;
		}
	}

	public void refresh_quest(){

		// Toggle slides the panel the other way on each call. This call runs on every pause and
		// every resume.
		this.GetComponent<TweenPosition> ().Toggle ();
		label_tab [0].text = quest.string_quest_1;
		label_tab [1].text = quest.string_quest_2;
		label_tab [2].text = quest.string_quest_3;

		// Ticks are only ever enabled here, never cleared.
		if (quest.quest_1_finish) {
			sprite_valid_tab [0].enabled = true;
		}
		if (quest.quest_2_finish) {
			sprite_valid_tab [1].enabled = true;
		}
		if (quest.value_quest_3_finish) {
			sprite_valid_tab [2].enabled = true;
		}
	}
}

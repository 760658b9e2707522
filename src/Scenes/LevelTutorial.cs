using UnityEngine;

/// <summary>
/// The tutorial, a profile's first game (while settings.player_tutorial is false): "__Tutorial"
/// with TutorialScript, which hides the arrows and the cast buttons A, B and W and brings them back
/// step by step (each cast button slides in); under it the teacher's text "Label_tuto" with its
/// TypewriterEffect, the name field "input_name_tuto", the next button, the pointers at the cast
/// buttons with their "1" and "2", the hand that shows the swipe, the arrows at the mana and at the
/// stones' counter, and the practice spider (20 health, still) and meteor prefabs. The teacher and
/// the arrow at the crystals stand in the level. The waves are the portal's quicko, sent home to
/// the portal's middle spawn point; the portal itself sends nothing meanwhile.
/// </summary>
public static partial class LevelScene {
	static void Tutorial() {
		if (GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().player_tutorial)
			return;
		GameObject go = Scenes.Make("__Tutorial", null);
		TutorialScript tutorial = go.AddComponent<TutorialScript>();
		tutorial.tab_interface = new GameObject[5];
		string[] parts = { "arrow_left", "arrow_right", "ButtonA", "ButtonB", "ButtonW" };
		for (int i = 0; i < parts.Length; i++) {
			tutorial.tab_interface[i] = GameObject.Find(parts[i]);
		}
		tutorial.button_move = new TweenPosition[3];
		for (int i = 0; i < tutorial.button_move.Length; i++) {
			Vector3 place = tutorial.tab_interface[i + 2].transform.localPosition;
			tutorial.button_move[i] = Slide(tutorial.tab_interface[i + 2], place + new Vector3(0.3f, 0, 0), place);
		}
		tutorial.button_a = GameObject.Find("ButtonA").GetComponent<buttonSpellScript>();

		tutorial.spider_tuto = Monster(go, "spider_tuto", StatsScript.Monsters.dirko, 0, 20);
		PortalScript portal = GameObject.Find("Portal").GetComponent<PortalScript>();
		tutorial.quicko = portal.mobs[2];
		tutorial.spawn = portal.spawn[7].gameObject;
		tutorial.meteor = Scenes.Prefab("meteor", go);
		tutorial.meteor.AddComponent<MeshRenderer>();
		tutorial.meteor.AddComponent<MeteoriteScript>();

		UILabel text = Label("Label_tuto", go, "");
		text.gameObject.AddComponent<TypewriterEffect>();
		tutorial.label_tuto = text.gameObject;
		UIInput input = Scenes.Make("input_name_tuto", go).AddComponent<UIInput>();
		input.receiver = go;
		input.method_name = "valid_name";
		tutorial.button_next = NguiButton("Button_next_tuto", go, "next");
		tutorial.button_next.AddComponent<ButtonNextTutorialScript>();

		// Pointers at the cast buttons, which the steps place; the ultimate's step shows both.
		tutorial.show_button = Button("show_button", go, 0.93f, 0.3f).gameObject;
		tutorial.show_button.transform.position += Vector3.back;
		tutorial.show_button.SetActive(false);
		tutorial.show_button_2 = Button("show_button_2", go, 0.93f, 0.3f).gameObject;
		tutorial.show_button_2.transform.position += Vector3.back;
		tutorial.show_button_2.SetActive(false);
		tutorial.label_1_2 = new UILabel[] { Label("label_1", go, "1"), Label("label_2", go, "2") };
		tutorial.label_1_2[0].enabled = false;
		tutorial.label_1_2[1].enabled = false;
		tutorial.hand = Scenes.Make("hand", go);
		tutorial.hand.AddComponent<UISprite>().spriteName = "hand";
		tutorial.arrow_mana = Scenes.Make("arrow_mana", go);
		tutorial.arrow_mana.AddComponent<UISprite>().spriteName = "arrow";
		tutorial.arrow_nbr_mana_stone = Scenes.Make("arrow_nbr_mana_stone", go);
		tutorial.arrow_nbr_mana_stone.AddComponent<UISprite>().spriteName = "arrow";

		tutorial.arrow_mana_stone = Scenes.Make("arrow_mana_stone", null);
		tutorial.arrow_mana_stone.transform.position = new Vector3(-68, 4, 35);
		tutorial.arrow_mana_stone.AddComponent<MeshRenderer>();
		tutorial.teacher = Scenes.Make("teacher", null);
		tutorial.teacher.transform.position = new Vector3(-60, 0, 14);
		tutorial.teacher.AddComponent<MeshRenderer>();
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's objects in the "interface" scene: MASTER_menu with its four panels (play, mode, wave,
/// map) and the leave prompt, the decor, and on the wave panel the tabs with the panels they slide
/// in: the character and stats, the spell schools, the spell tree, the arcanes and the shop panels
/// (MenuShop.cs: the gem merchant, the in-app shop, the friends).
/// </summary>
public static partial class MenuScene {
	public static void Build() {
		SpellsDescriptionScript spells_description = Scenes.Make("__SpellsDescription", null).AddComponent<SpellsDescriptionScript>();

		// The decor first shows with the mode panel; it turns there and hides on the wave panel.
		GameObject decor = Scenes.Make("decor", null);
		RotateAroundScript rotate = decor.AddComponent<RotateAroundScript>();
		decor.SetActive(false);

		GameObject go = Scenes.Make("MASTER_menu", null);
		MasterMenuScript master = go.AddComponent<MasterMenuScript>();
		master.clip = go.AddComponent<AudioSource>();
		master.clip.clip = new AudioClip();
		master.decor = decor;
		master.rotate_script = rotate;

		// MasterMenuScript.Awake shows the first panel (the wave panel after a game).
		GameObject play = Hidden("menu_play", go);
		Button("Button_play", play, 0).AddComponent<ButtonNextMenuScript>();

		GameObject mode = Hidden("menu_mode", go);
		Text("Label_mode", mode, 23);
		Button("Button_normal", mode, 1).AddComponent<ButtonNextMenuScript>();
		Button("Button_survival", mode, 2).AddComponent<ButtonNextMenuScript>().survival = true;

		GameObject wave = Hidden("menu_wave", go);
		Wave(wave, spells_description);

		GameObject map = Hidden("menu_map", go);
		Text("Label_map", map, 22);
		for (int i = 1; i <= 6; i++) {
			GameObject button = Button("Button_map_" + i, map, -1);
			Text("Label", button, 41).add_string = " " + i;
			GoMapSurvivalScript survival = button.AddComponent<GoMapSurvivalScript>();
			survival.master_menu = master;
			survival.map = i;
		}
		master.tab_menu = new GameObject[] { play, mode, wave, map };

		master.leave_panel = Hidden("leave_panel", go);
		Text("Label", master.leave_panel, 20);
		Button("Button_leave", master.leave_panel, 21).AddComponent<ButtonConfirmLeaveScript>();
	}

	/// <summary>The wave panel: the player's values, the start button, the tabs and their panels.</summary>
	static void Wave(GameObject wave, SpellsDescriptionScript spells_description) {
		Value("Label_wave", wave, GameSettingsScript.values.wave, GameSettingsScript.values.lvl).add_word = true;
		Text("Label_level", wave, 5);
		Value("level", wave, GameSettingsScript.values.lvl, GameSettingsScript.values.lvl);
		Text("Label_gold", wave, 4);
		Value("gold", wave, GameSettingsScript.values.gold, GameSettingsScript.values.lvl);
		Text("Label_rubys", wave, 7);
		Value("rubys", wave, GameSettingsScript.values.ruby, GameSettingsScript.values.lvl);
		Button("Button_start", wave, 3).AddComponent<ButtonStartScript>();
		// The online ID that a level's AreaRankScript registers.
		Scenes.Make("Label_ID", wave).AddComponent<UILabel>().gameObject.AddComponent<AffIDScript>();

		// The panels slide between these two ends; one stands shown at a time.
		Transform shown = Scenes.Make("panel_shown", wave).transform;
		Transform hidden = Scenes.Make("panel_hidden", wave).transform;
		hidden.localPosition = new Vector3(2, 0, 0);
		List<GameObject> panels = new List<GameObject>();
		GameObject player = PanelPlayer(wave);
		GameObject select = PanelSelectSpells(wave);
		GameObject upgrade = PanelUpgrade(wave);
		panels.Add(player);
		panels.Add(select);
		panels.Add(PanelSpells(wave, spells_description));
		panels.Add(upgrade);
		panels.Add(PanelMerchant(wave));
		panels.Add(PanelInApp(wave));
		panels.Add(PanelFriends(wave));
		foreach (GameObject panel in panels) {
			TweenTransform tween = panel.AddComponent<TweenTransform>();
			tween.from = hidden;
			tween.to = shown;
			tween.duration = 0.5f;
			tween.visible = panel == select;
			tween.enabled = false;
		}
		Tab("Button_player", wave, 12, player, panels);
		Tab("Button_spells", wave, 13, select, panels);
		Tab("Button_arcanes", wave, 14, upgrade, panels);
		Tab("Button_merchant", wave, 46, panels[4], panels);
		Tab("Button_shop", wave, 45, panels[5], panels);
		Tab("Button_friends", wave, 42, panels[6], panels);
	}

	static void Tab(string name, GameObject parent, int text, GameObject panel, List<GameObject> panels) {
		ButtonAffPanelScript tab = Button(name, parent, text).AddComponent<ButtonAffPanelScript>();
		tab.panel = panel;
		tab.all_panel = panels.ToArray();
	}

	/// <summary>Panel_player: browse and buy the characters (rubies), buy power and critical levels (gold).</summary>
	static GameObject PanelPlayer(GameObject parent) {
		GameObject go = Scenes.Make("Panel_player", parent);
		PanelPlayerScript panel = go.AddComponent<PanelPlayerScript>();
		panel.all_perso = new GameObject[3];
		for (int i = 0; i < panel.all_perso.Length; i++) {
			panel.all_perso[i] = Hidden("perso_" + i, go);
			panel.all_perso[i].AddComponent<UISprite>().spriteName = "perso_" + i;
		}
		Child("Button_left", go, -1, "button_left");
		Child("Button_right", go, -1, "button_right");
		panel.price = Scenes.Make("price", go).AddComponent<UILabel>();
		panel.sell_area = new GameObject[] { panel.price.gameObject, Child("Button_buy", go, 15, "buy") };
		Stat(go, "power", 71, GameSettingsScript.values.lvl_power);
		Stat(go, "critical", 69, GameSettingsScript.values.lvl_critical);
		panel.give_me_time = Hidden("give_me_time", go);
		Text("Label", panel.give_me_time, 19);
		return go;
	}

	static void Stat(GameObject parent, string name, int text, GameSettingsScript.values value) {
		Text("Label_" + name, parent, text);
		Value(name + "_level", parent, value, value);
		Value(name + "_price", parent, GameSettingsScript.values.price, value);
		Button("Button_" + name, parent, 15).AddComponent<ButtonUpStatScript>().value = value;
	}

	/// <summary>Panel_select_spells: the six schools (the last four locked by level), the pair's ultimate, confirm.</summary>
	static GameObject PanelSelectSpells(GameObject parent) {
		GameObject go = Scenes.Make("Panel_select_spells", parent);
		PanelSelectSpellsScript panel = go.AddComponent<PanelSelectSpellsScript>();
		string[] names = { "fire", "ice", "energy", "rock", "light", "shadow" };
		int[] level = { 1, 1, 3, 5, 7, 10 };
		panel.tab = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			panel.tab[i] = Button("Button_" + names[i], go, 63 + i);
			panel.tab[i].AddComponent<ButtonSelectSpellsScript>().pos = i;
			Scenes.Make("active", panel.tab[i]).AddComponent<UISlicedSprite>().enabled = false;
			if (level[i] > 1) {
				GetLanguageScript req = Text("level_req", panel.tab[i], 5);
				req.add_string = " " + level[i];
				req.GetComponent<UILabel>().enabled = false;
			}
		}
		panel.ulti_sprite = Scenes.Make("ulti_sprite", go).AddComponent<UISprite>();
		panel.ulti_label = Scenes.Make("ulti_label", go).AddComponent<UILabel>();
		Scenes.Make("description_select_spells", go).AddComponent<UILabel>();
		Button("Button_confirm", go, 17).AddComponent<ActivateSpellsSelectedScript>();
		return go;
	}

	/// <summary>Panel_spells: the chosen schools' buttons, the shown school's ten tree nodes, a node's text.</summary>
	static GameObject PanelSpells(GameObject parent, SpellsDescriptionScript spells_description) {
		GameObject go = Scenes.Make("Panel_spells", parent);
		PanelSpellsScript panel = go.AddComponent<PanelSpellsScript>();
		panel.spells_description = spells_description;
		GameObject tree = Scenes.Make("tree", go);
		panel.tree = new GameObject[10];
		for (int i = 0; i < panel.tree.Length; i++) {
			// Button_n is node n-1 and shows text n (0 is the school's).
			panel.tree[i] = Button("Button_" + (i + 1), tree, -1);
			panel.tree[i].AddComponent<ButtonTreeScript>().pos = i + 1;
			Scenes.Make("level_req", panel.tree[i]).AddComponent<UILabel>().enabled = false;
			Scenes.Make("active", panel.tree[i]).AddComponent<UISlicedSprite>().enabled = false;
		}
		for (int i = 1; i <= 2; i++) {
			GameObject button = Button("Button_spell_" + i, go, -1);
			Scenes.Make("Label", button).AddComponent<UILabel>();
			button.AddComponent<SelectedSpellsScript>();
		}
		Scenes.Make("label_description", go).AddComponent<UILabel>();
		return go;
	}

	/// <summary>Panel_upgrade: the six arcanes, the chosen one's text and price, the upgrade button.</summary>
	static GameObject PanelUpgrade(GameObject parent) {
		GameObject go = Scenes.Make("Panel_upgrade", parent);
		PanelUpgradeScript panel = go.AddComponent<PanelUpgradeScript>();
		// In PanelUpgradeScript's order: its level_aff slots and get_arcane texts.
		string[] names = { "life", "mana", "stones", "slow", "exp", "gold" };
		GameSettingsScript.arcane[] value = { GameSettingsScript.arcane.life_level, GameSettingsScript.arcane.mana_q_level,
			GameSettingsScript.arcane.mana_stone_q_level, GameSettingsScript.arcane.mana_stone_slow_level,
			GameSettingsScript.arcane.bonus_exp_level, GameSettingsScript.arcane.bonus_gold_level };
		int[] text = { 24, 25, 28, 29, 30, 31 };
		panel.level_aff = new UILabel[names.Length];
		ArcaneButtonScript[] buttons = new ArcaneButtonScript[names.Length];
		UISlicedSprite[] backgrounds = new UISlicedSprite[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject button = Button("Button_" + names[i], go, text[i]);
			panel.level_aff[i] = Scenes.Make("level", button).AddComponent<UILabel>();
			backgrounds[i] = Scenes.Make("active", button).AddComponent<UISlicedSprite>();
			backgrounds[i].enabled = false;
			buttons[i] = button.AddComponent<ArcaneButtonScript>();
			buttons[i].value = value[i];
			buttons[i].parent = panel;
			buttons[i].background = backgrounds[i];
		}
		foreach (ArcaneButtonScript button in buttons) {
			button.all_background = backgrounds;
		}
		panel.go = Hidden("details", go);
		panel.description_label = Scenes.Make("description", panel.go).AddComponent<UILabel>();
		panel.chan_upgrade = Child("Button_upgrade", go, 16, "upgrade");
		panel.chan_upgrade.SetActive(false);
		panel.price_label = Scenes.Make("price", panel.chan_upgrade).AddComponent<UILabel>();
		panel.gold_sprite = Scenes.Make("gold", panel.chan_upgrade).AddComponent<UISprite>();
		panel.rubys_sprite = Scenes.Make("rubys", panel.chan_upgrade).AddComponent<UISprite>();
		panel.give_me_time = Hidden("give_me_time", go);
		Text("Label", panel.give_me_time, 19);
		return go;
	}

	/// <summary>An object that starts inactive.</summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject go = Scenes.Make(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>A label showing LanguageScript.get_divers(text).</summary>
	static GetLanguageScript Text(string name, GameObject parent, int text) {
		GameObject go = Scenes.Make(name, parent);
		go.AddComponent<UILabel>();
		GetLanguageScript language = go.AddComponent<GetLanguageScript>();
		language.value = text;
		return language;
	}

	/// <summary>A label showing a player value, kept up to date.</summary>
	static GetValueFromGameSettings Value(string name, GameObject parent, GameSettingsScript.values value, GameSettingsScript.values secondary) {
		GameObject go = Scenes.Make(name, parent);
		go.AddComponent<UILabel>();
		GetValueFromGameSettings label = go.AddComponent<GetValueFromGameSettings>();
		label.value = value;
		label.secondary = secondary;
		return label;
	}

	/// <summary>A button: its background sprite and, unless text is -1, its label. The caller adds its script.</summary>
	static GameObject Button(string name, GameObject parent, int text) {
		GameObject go = Scenes.Make(name, parent);
		Scenes.Make("Background", go).AddComponent<UISlicedSprite>();
		if (text >= 0) {
			Text("Label", go, text);
		}
		return go;
	}

	/// <summary>A button that calls its parent's method on_press.</summary>
	static GameObject Child(string name, GameObject parent, int text, string on_press) {
		GameObject go = Button(name, parent, text);
		go.AddComponent<ButtonChildScript>().on_press = on_press;
		return go;
	}
}

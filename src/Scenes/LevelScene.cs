using UnityEngine;

/// <summary>
/// The level scene ("loadinscreen"): it builds the level that the settings ask for. Every level
/// has the camera, the player, the cast buttons, the HUD, the portal with its monsters, the
/// crystals and the end panel; a normal wave is that alone. The player stands at z 10 and faces
/// +z; the portal's monsters come from z 88, walk to the crystals at z 35 in front of the player,
/// and carry their stones back.
/// </summary>
public static partial class LevelScene {
	public static void Build() {
		// The menu's __Language is used when it is kept across scenes; else the level has its own.
		if (GameObject.Find("__Language") == null) {
			Scenes.Make("__Language", null).AddComponent<LanguageScript>();
		}
		Textures(Scenes.Make("__SpellsTexture2D", null).AddComponent<SpellsTexture2D>());
		Scenes.Make("__Bonus", null).AddComponent<BonusScript>();
		Scenes.Make("__music", null).AddComponent<AudioSource>().clip = new AudioClip();
		if (GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().survival)
			Survival();
		Camera();
		// The player before the buttons: buttonSpellScript.OnEnable reads CharacterScript.my_char.
		GameObject player = Player();
		Interface(player.transform.Find("arm").gameObject);
		Spells(player);
		GameObject hud = Hud();
		GameObject end = EndPanel();
		Portal(hud, end);
		Pause(hud);
		Boss(player);
		Tutorial();
		for (int i = 1; i <= 11; i++) {
			GameObject crystal = Scenes.Make("Crystal_" + i, null);
			crystal.tag = "Manastone";
			crystal.transform.position = new Vector3(-83 + 3 * (i - 1), 0, 35);
			crystal.AddComponent<MeshRenderer>();
		}
		GameObject restore = Scenes.Make("restore_generator", null);
		restore.transform.position = new Vector3(-68, 0, 35);
		RestoreManaGeneratorScript restore_script = restore.AddComponent<RestoreManaGeneratorScript>();
		restore_script.stone_restore = Scenes.Prefab("stone_restore", restore);
		restore_script.stone_restore.AddComponent<MeshRenderer>();
		TweenPosition back = restore_script.stone_restore.AddComponent<TweenPosition>();
		back.duration = 1f;
		back.enabled = false;
	}

	static void Textures(SpellsTexture2D textures) {
		textures.fireBallTexture = new Texture2D(1, 1);
		textures.iceBallTexture = new Texture2D(1, 1);
		textures.energyBallTexture = new Texture2D(1, 1);
		textures.earthBallTexture = new Texture2D(1, 1);
		textures.lightBallTexture = new Texture2D(1, 1);
		textures.shadowBallTexture = new Texture2D(1, 1);
		for (int i = 0; i < textures.combo.Length; i++) {
			textures.combo[i] = new Texture2D(1, 1);
		}
	}

	static void Camera() {
		GameObject go = Scenes.Make("Main Camera", null);
		go.tag = "MainCamera";
		go.transform.position = new Vector3(-68, 14, -6);
		go.transform.LookAt(new Vector3(-68, 0, 40));
		go.AddComponent<Camera>();
		go.AddComponent<AudioListener>();
		Scenes.Make("crit", go).AddComponent<CritScript>();
	}

	static GameObject Player() {
		GameObject go = Scenes.Make("Player", null);
		go.tag = "Player";
		go.layer = 10;
		go.transform.position = new Vector3(-68, 0, 10);
		CharacterController body = go.AddComponent<CharacterController>();
		body.center = new Vector3(0, 1, 0);
		CharacterScript character = go.AddComponent<CharacterScript>();
		character.player = go;
		character.normal_color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		character.over_color = Color.white;
		// One model per character of the shop (GameSettingsScript.price_perso); Awake shows the
		// chosen one.
		character.all_char = new Animator[3];
		for (int i = 0; i < character.all_char.Length; i++) {
			GameObject model = Scenes.Make("perso_" + i, go);
			character.all_char[i] = model.AddComponent<Animator>();
			model.AddComponent<SkinnedMeshRenderer>();
			model.SetActive(false);
		}
		Scenes.Make("body", go).AddComponent<RotateBody>();
		GameObject arm = Scenes.Make("arm", go);
		arm.transform.localPosition = new Vector3(0, 1, 2);
		return go;
	}

	/// <summary>"Interface": the cast buttons A, B and W, the arrows and the spell load bar.</summary>
	static void Interface(GameObject arm) {
		GameObject ui = Scenes.Make("Interface", null);
		Scenes.Make("cast_spell", ui).AddComponent<UISlider>().sliderValue = 0;
		CharacterScript character = GameObject.Find("Player").GetComponent<CharacterScript>();
		character.left_arrow = Button("arrow_left", ui, 0.08f, 0.15f);
		character.right_arrow = Button("arrow_right", ui, 0.22f, 0.15f);
		buttonSpellScript a = Button("ButtonA", ui, 0.93f, 0.3f).gameObject.AddComponent<buttonSpellScript>();
		buttonSpellScript b = Button("ButtonB", ui, 0.765f, 0.3f).gameObject.AddComponent<buttonSpellScript>();
		foreach (buttonSpellScript button in new buttonSpellScript[] { a, b }) {
			button.num_spell = button == a ? 1 : 2;
			button.button_a_b = button == a ? 0 : 1;
			button.chanel_layer = button == a ? 1 : 2;
			button.fireRate = 0.4f;
			button.arm = arm;
			button.normal_color = character.normal_color;
			button.over_color = character.over_color;
			button.crit_particles = Scenes.Make("crit_particles", button.gameObject).AddComponent<ParticleSystem>();
			button.load_value = GameObject.Find("cast_spell").GetComponent<UISlider>();
		}
		ButtonWScript w = Button("ButtonW", ui, 0.85f, 0.55f).gameObject.AddComponent<ButtonWScript>();
		w.arm = arm;
		w.cooldown = 15;
		w.can_cast = true;
		w.clip_hit = new AudioClip[] { new AudioClip() };
	}

	/// <summary>A GUITexture button of 128 pixels centred at (x, y) in viewport units.</summary>
	static GUITexture Button(string name, GameObject parent, float x, float y) {
		GameObject go = Scenes.Make(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.zero;
		GUITexture texture = go.AddComponent<GUITexture>();
		texture.texture = new Texture2D(1, 1);
		texture.pixelInset = new Rect(-64, -64, 128, 128);
		return texture;
	}

	/// <summary>"Panel_game": life and mana, the wave and stone counters, multi-hits, the new
	/// monster's panel, the ultimate's cooldown, the score and the damage per second.</summary>
	static GameObject Hud() {
		GameObject hud = Scenes.Make("Panel_game", null);
		GameObject life_mana = Scenes.Make("life_mana", hud);
		Scenes.Make("mana_bonus", life_mana).AddComponent<ParticleSystem>();
		Scenes.Make("progress_life", life_mana).AddComponent<UISlider>();
		GameObject mana = Scenes.Make("progress_mana", life_mana);
		mana.AddComponent<UISlider>();
		Scenes.Make("Foreground", mana).AddComponent<UISlicedSprite>();
		Label("label_life", life_mana, "");
		UILabel label_mana = Label("label_mana", life_mana, "");
		// The out-of-mana pulse: red and bigger, played by mana_available.
		TweenColor color = label_mana.gameObject.AddComponent<TweenColor>();
		color.to = Color.red;
		color.enabled = false;
		TweenScale scale = label_mana.gameObject.AddComponent<TweenScale>();
		scale.to = new Vector3(1.5f, 1.5f, 1);
		scale.duration = 0.3f;
		scale.enabled = false;
		LifeManaScript life = life_mana.AddComponent<LifeManaScript>();
		life.clip_oom = new AudioClip();

		Label("label_wave", hud, "");
		Label("nbr_rubys", hud, "");
		Label("cooldown_spell3", hud, "").enabled = false;

		GameObject multi = Scenes.Make("Panel_multi_hit", hud);
		MultiHitScript multi_hit = multi.AddComponent<MultiHitScript>();
		multi_hit.label_hit = Sprite("label_hit", multi);
		multi_hit.sprite_nbr_hit = new UISprite[4];
		multi_hit.tween_tab = new TweenScale[4];
		for (int i = 0; i < multi_hit.sprite_nbr_hit.Length; i++) {
			multi_hit.sprite_nbr_hit[i] = Sprite("hit_" + (i + 2), multi);
			multi_hit.tween_tab[i] = multi_hit.sprite_nbr_hit[i].gameObject.AddComponent<TweenScale>();
			multi_hit.tween_tab[i].from = new Vector3(2, 2, 1);
			multi_hit.tween_tab[i].duration = 0.2f;
			multi_hit.tween_tab[i].enabled = false;
		}

		GameObject meet = Scenes.Make("Panel_meet", hud);
		PanelMeetScript meet_script = meet.AddComponent<PanelMeetScript>();
		meet_script.panel = Scenes.Make("meet", meet);
		meet_script.label_name = Label("meet_name", meet_script.panel, "");
		meet_script.label_description = Label("meet_description", meet_script.panel, "");
		meet_script.panel.SetActive(false);

		// Every level has the score; its label shows in survival only.
		GameObject score = Scenes.Make("survival_scr", hud);
		UILabel label_score = Label("label_score", score, "");
		label_score.enabled = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().survival;
		score.AddComponent<ScoreScript>().label_score = label_score;

		GameObject dps = Scenes.Make("__dps_calculator", hud);
		dps.AddComponent<DpsCalculatorScript>().label_dps = Label("label_dps", dps, "");
		return hud;
	}

	static UILabel Label(string name, GameObject parent, string text) {
		UILabel label = Scenes.Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent) {
		UISprite sprite = Scenes.Make(name, parent).AddComponent<UISprite>();
		sprite.spriteName = name;
		sprite.enabled = false;
		return sprite;
	}

	/// <summary>A tween of the local position that waits to be played, standing at from.</summary>
	static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to) {
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = 0.4f;
		tween.enabled = false;
		go.transform.localPosition = from;
		return tween;
	}
}

using UnityEngine;

/// <summary>
/// The enemies' bolts and what stands against them: the vaudo's and velckro's AttackScript with
/// their muzzle and bolt, the fire area in which they may shoot, the player's life with its hit
/// sprites and earth shields; and the pause: its button, its panel with the quests and the home
/// button.
/// </summary>
public static partial class LevelScene {
	/// <summary>The fire area, the player's life and the pause, on every level.</summary>
	static void Pause(GameObject hud) {
		// Monsters inside it may shoot: from a little behind the crystals (z 35) to where a vaudo
		// channels (20 from its crystal).
		GameObject area = Scenes.Make("fire_area", null);
		area.transform.position = new Vector3(-68, 1, 48);
		BoxCollider box = area.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(50, 6, 36);
		area.AddComponent<AvailableFireScript>();

		GameObject player = GameObject.Find("Player");
		LifeCharScript life = player.AddComponent<LifeCharScript>();
		life.spraf_sprite = Sprite("spraf", hud);
		life.spraf_scale = Pop(life.spraf_sprite.gameObject);
		life.sprif_sprite = Sprite("sprif", hud);
		life.sprif_scale = Pop(life.sprif_sprite.gameObject);

		GameObject panel = Scenes.Make("Panel_pause", null);
		PauseScript pause = panel.AddComponent<PauseScript>();
		pause.label_tab = new UILabel[3];
		pause.sprite_valid_tab = new UISprite[3];
		for (int i = 0; i < pause.label_tab.Length; i++) {
			pause.label_tab[i] = Label("pause_quest_" + (i + 1), panel, "");
			pause.label_tab[i].transform.localPosition = new Vector3(0, -40 * i, 0);
			pause.sprite_valid_tab[i] = Sprite("pause_valid_" + (i + 1), panel);
		}
		NguiButton("Button_home", panel, "home").AddComponent<HomeScript>();
		Slide(panel, new Vector3(0, 800, 0), Vector3.zero);

		ButtonPauseScript button = NguiButton("Button_pause", hud, "pause").AddComponent<ButtonPauseScript>();
		button.panel_pause = panel;
		button.my_interface = GameObject.Find("Interface").transform;
		button.cd_ulti = hud.transform.Find("cooldown_spell3").gameObject;
	}

	/// <summary>A vaudo's or velckro's attack: its muzzle in front of it and its bolt, a prefab
	/// kept by the portal.</summary>
	static void Attack(GameObject portal, GameObject monster, AttackScript.values kind) {
		// In front of the body (radius 0.8), so the line to the player starts outside it.
		Scenes.Make("fire_projectile", monster).transform.localPosition = new Vector3(0, 1.5f, 1.2f);
		AttackScript attack = monster.AddComponent<AttackScript>();
		attack.mobs = kind;
		attack.projectile = Scenes.Prefab(kind + "_bolt", portal);
		SphereCollider bolt = attack.projectile.AddComponent<SphereCollider>();
		bolt.isTrigger = true;
		bolt.radius = 0.5f;
		attack.projectile.AddComponent<VoodooProjectileScript>().speed = 25;
		Scenes.Make("bolt_inner", attack.projectile).AddComponent<MeshRenderer>();
		Scenes.Make("particles_explosion", attack.projectile).AddComponent<ParticleSystem>();
	}

	/// <summary>A hit sprite's pop: it grows to full size when played.</summary>
	static TweenScale Pop(GameObject go) {
		TweenScale scale = go.AddComponent<TweenScale>();
		scale.from = new Vector3(0.5f, 0.5f, 1);
		scale.duration = 0.2f;
		scale.enabled = false;
		return scale;
	}

	/// <summary>An NGUI button: its background sprite, pressed through OnPress.</summary>
	static GameObject NguiButton(string name, GameObject parent, string sprite) {
		GameObject go = Scenes.Make(name, parent);
		UISprite background = Scenes.Make("Background", go).AddComponent<UISprite>();
		background.spriteName = sprite;
		return go;
	}
}

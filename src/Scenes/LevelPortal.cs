/*
 * Builds the portal with its trigger gate, monster prefabs, spawn points and appear effect, then
 * the mana source. It links the portal to the end panel, the meet panel and the mana source, and
 * links LifeManaScript back to the portal. hud's child Panel_meet, the end panel's UIPanel and an
 * object named life_mana must already exist. Monster also builds the boss for LevelBoss.
 */
using UnityEngine;

/// <summary>
/// The level's portal: PortalScript with the four monster prefabs, fifteen spawn points, the
/// appear effect, and the mana source beside the player.
/// </summary>
public static partial class LevelScene {
	static void Portal(GameObject hud, GameObject end) {
		GameObject go = Scenes.Make("Portal", null);
		go.transform.position = new Vector3(-68, 0, 90);
		// Carriers that come back to their spawn point walk into it.
		BoxCollider gate = go.AddComponent<BoxCollider>();
		gate.isTrigger = true;
		gate.size = new Vector3(40, 6, 8);
		PortalScript portal = go.AddComponent<PortalScript>();
		portal.nbr_mob = 5;
		portal.mob_by_wave = 1;
		portal.Panel_End = end.GetComponent<UIPanel>();
		portal.meet_monster = hud.transform.Find("Panel_meet").GetComponent<PanelMeetScript>();
		portal.clip_last_wave = new AudioClip();
		// Attack below reaches the vaudo and the velckro by index 1 and 3, so this order must hold
		// when the list changes.
		portal.mobs = new GameObject[] {
			Monster(go, "dirko", StatsScript.Monsters.dirko, 6, 10),
			Monster(go, "vaudo", StatsScript.Monsters.vaudo, 5, 12),
			Monster(go, "quicko", StatsScript.Monsters.quicko, 10, 7),
			Monster(go, "velckro", StatsScript.Monsters.velckro, 6, 14)
		};
		Attack(go, portal.mobs[1], AttackScript.values.voodoo);
		Attack(go, portal.mobs[3], AttackScript.values.velckro);
		// spawn_wave sends monster i from point i, so the points cover max_monsters.
		portal.spawn = new Transform[15];
		// The points run from x -82 (i = 0) to -54 (i = 14), 2 apart and centred on the portal's x
		// of -68, just in front of it at z 88.
		for (int i = 0; i < portal.spawn.Length; i++) {
			portal.spawn[i] = Scenes.Make("spawn_" + i, go).transform;
			portal.spawn[i].position = new Vector3(-82 + 2 * i, 0, 88);
		}
		GameObject appear = Scenes.Make("monster_appear", go);
		appear.AddComponent<MeshRenderer>();
		portal.monster_appear = appear.transform;
		portal.monster_appear_effect = appear.AddComponent<AnimatedMaterialScript>();
		portal.monster_appear_effect.textures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		portal.monster_appear_effect.speed = 0.05f;
		portal.monster_appear_effect.only_once = true;

		GameObject source = Scenes.Make("mana_source_generator", null);
		ManaSourceScript mana_source = source.AddComponent<ManaSourceScript>();
		mana_source.aura = Scenes.Make("AURA", source);
		mana_source.aura.AddComponent<MeshRenderer>();
		// The aura's x is drawn between these two values, 12 either side of the portal's x of -68,
		// and its z follows the player.
		mana_source.min_x = -80;
		mana_source.max_x = -56;
		portal.mana_regen = mana_source;
		GameObject.Find("life_mana").GetComponent<LifeManaScript>().portal = portal;
	}

	/// <summary>A monster prefab: layer 8, tagged "Enemy", with the children EnemyScript and its
	/// neighbours look up.</summary>
	static GameObject Monster(GameObject portal, string name, StatsScript.Monsters kind, float speed, float health) {
		GameObject go = Scenes.Prefab(name, portal);
		go.tag = "Enemy";
		// Layer 8 is what the damage spheres' mask 256 (1 << 8) picks up, so a monster on any
		// other layer is not hit by the meteor, the prism or the portal of light.
		go.layer = 8;
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0, 1, 0);
		body.radius = 0.8f;
		// Frozen rotation keeps physics from tipping the body over.
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		EnemyScript enemy = go.AddComponent<EnemyScript>();
		enemy.value = kind;
		enemy.speed = speed;
		enemy.maxHealth = health;
		enemy.multi_health = 1;
		enemy.clip_mana_stone = new AudioClip();
		enemy.clip_hit = new AudioClip[] { new AudioClip(), new AudioClip() };
		if (kind == StatsScript.Monsters.vaudo) {
			LineRenderer cast = Scenes.Make("cast", go).AddComponent<LineRenderer>();
			cast.transform.localPosition = new Vector3(0, 2, 0);
			cast.enabled = false;
		}
		GameObject stone = Scenes.Make("manastone", go);
		// The stone rests at 2.5, above the capsule, which spans 0 to 2 with Unity's default
		// height of 2. Its tween starts disabled and grows the stone from nothing in 0.3 s when
		// played.
		stone.transform.localPosition = new Vector3(0, 2.5f, 0);
		stone.AddComponent<MeshRenderer>();
		TweenScale grow = stone.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.duration = 0.3f;
		grow.enabled = false;
		GameObject model = Scenes.Make("fbxtest", go);
		model.AddComponent<SkinnedMeshRenderer>();
		model.AddComponent<Animator>();
		model.AddComponent<EnemyAnimationSpeedScript>().speed_animation = 1;
		// Normal, hit flash and frozen.
		model.AddComponent<FrostEnemyScript>().materials = new Material[] { new Material(), new Material(), new Material() };
		GameObject bar = Scenes.Make("HealthBar2.0", go);
		bar.AddComponent<HealthBar3Scrip>();
		Scenes.Make("life", bar).AddComponent<MeshRenderer>();
		Scenes.Make("white", bar).AddComponent<MeshRenderer>();
		Scenes.Make("DamageGenerator", go).AddComponent<DamageGeneratorScript>();
		Scenes.Make("shadow", go).AddComponent<MeshRenderer>();
		return go;
	}
}

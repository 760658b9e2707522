using UnityEngine;

/// <summary>
/// A boss wave (settings.curr_stage() is boss: waves 15, 30 ... 90, out of survival): the arena's
/// renderers and materials (BossMapScript), "mana_circle", and the boss "ulto" 50 in front of the
/// player, who circles it (CharacterScript.boss_level). The boss is a monster like the portal's
/// (EnemyScript as ulto, its children) with BossScript, which ends the round through the portal,
/// and BossProjectilesScript with its bolt, wall and ground bolt prefabs, its fire point, its two
/// rings of ground targets and its particles. The portal sends nothing on these waves.
/// </summary>
public static partial class LevelScene {
	static void Boss(GameObject player) {
		GameSettingsScript settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
		if (settings.survival || settings.curr_stage() != GameSettingsScript.map.boss)
			return;
		Vector3 centre = new Vector3(-68, 0, 60);

		GameObject map = Scenes.Make("boss_map", null);
		map.transform.position = centre;
		BossMapScript arena = map.AddComponent<BossMapScript>();
		arena.all_element = new Renderer[3];
		string[] parts = { "ground_1", "ground_2", "trees" };
		for (int i = 0; i < parts.Length; i++) {
			arena.all_element[i] = Scenes.Make(parts[i], map).AddComponent<MeshRenderer>();
			arena.all_element[i].material = new Material { name = "scene" };
		}
		arena.ground_material = new Material[6];
		for (int i = 0; i < arena.ground_material.Length; i++) {
			arena.ground_material[i] = new Material { name = "ground_" + (i + 1) };
		}
		arena.tree_material = new Material[] { new Material { name = "tree_1" }, new Material { name = "tree_2" } };
		GameObject circle = Scenes.Make("mana_circle", null);
		circle.transform.position = centre;
		// Shown in BossProjectilesScript's mana_circle state only, which no phase goes to.
		circle.AddComponent<MeshRenderer>().enabled = false;

		// A monster like the portal's, taken out of the holder's prefabs: the boss stands in the scene.
		GameObject boss = Monster(map, "ulto", StatsScript.Monsters.ulto, 0, 400);
		boss.transform.parent = null;
		boss.transform.position = centre;
		CapsuleCollider body = boss.GetComponent<CapsuleCollider>();
		body.center = new Vector3(0, 3, 0);
		body.radius = 3;
		body.height = 6;
		CharacterScript character = player.GetComponent<CharacterScript>();
		character.boss_level = true;
		character.boss_transform = boss.transform;

		BossProjectilesScript attacks = boss.AddComponent<BossProjectilesScript>();
		attacks.player_transform = player.transform;
		attacks.pos_fire = Scenes.Make("pos_fire", boss).transform;
		attacks.pos_fire.localPosition = new Vector3(0, 1, 4);
		attacks.particle_before = Scenes.Make("particle_before", boss).AddComponent<ParticleSystem>();
		attacks.particle_explosion = Scenes.Make("particle_explosion", boss).AddComponent<ParticleSystem>();
		// The ground bolts rise for 1 s (their tween) and explode at the top; the other ring's
		// come 1 s later.
		attacks.time_b_explosion = 2;
		// At 130 a second a bolt goes 4.3 a frame: its sphere is wide enough not to pass through.
		attacks.projectiles = Scenes.Prefab("boss_bolt", boss);
		SphereCollider bolt = attacks.projectiles.AddComponent<SphereCollider>();
		bolt.isTrigger = true;
		bolt.radius = 1.7f;
		attacks.projectiles.AddComponent<VoodooProjectileScript>();
		Scenes.Make("bolt_inner", attacks.projectiles).AddComponent<MeshRenderer>();
		Scenes.Make("particles_explosion", attacks.projectiles).AddComponent<ParticleSystem>();
		attacks.wall = Scenes.Prefab("wall", boss);
		BoxCollider wall = attacks.wall.AddComponent<BoxCollider>();
		wall.isTrigger = true;
		wall.center = new Vector3(0, 2, 0);
		wall.size = new Vector3(2, 4, 1);
		attacks.wall.AddComponent<MeshRenderer>();
		attacks.wall.AddComponent<BurnPlayerWallBossScript>();
		attacks.explosion_prefab = Scenes.Prefab("ground_bolt", boss);
		GroundBoltScript ground = attacks.explosion_prefab.AddComponent<GroundBoltScript>();
		ground.bolt = Scenes.Make("bolt", attacks.explosion_prefab).AddComponent<MeshRenderer>();
		ground.explosion_particles = Scenes.Make("explosion_particles", attacks.explosion_prefab).AddComponent<ParticleSystem>();
		ground.explosion_ae = Scenes.Make("explosion_ae", attacks.explosion_prefab).AddComponent<ParticleSystem>();
		// Each ring: its centre under the boss and 16 targets on the player's circle, the second
		// ring's between the first one's; 7 below the ground, so that a bolt's top (8 above its
		// target) is at the player's height.
		attacks.around_target_1 = Scenes.Make("around_target_1", map);
		attacks.around_target_2 = Scenes.Make("around_target_2", map);
		for (int i = 0; i < 32; i++) {
			float angle = i * Mathf.PI / 16;
			GameObject ring = i % 2 == 0 ? attacks.around_target_1 : attacks.around_target_2;
			ring.transform.localPosition = new Vector3(0, -7, 0);
			Scenes.Make("target_" + i / 2, ring).transform.position = centre + new Vector3(50 * Mathf.Sin(angle), -7, -50 * Mathf.Cos(angle));
		}

		BossScript script = boss.AddComponent<BossScript>();
		script.player = player;
		script.portal = GameObject.Find("Portal").GetComponent<PortalScript>();
		script.boss_script_life = boss.GetComponent<EnemyScript>();
		script.projectiles_script = attacks;
		script.clip = new AudioClip();
	}
}

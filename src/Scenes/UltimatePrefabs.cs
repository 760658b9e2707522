using UnityEngine;

/// <summary>
/// GameSettingsScript.Combo: the fifteen ultimates' prefabs in define_combo's order, each with its
/// body, the trigger that the ones flying through the monsters or standing across their way meet
/// them with, and what they drop (the meteors, the hailstones).
/// </summary>
public static class UltimatePrefabs {
	public static void Build(GameSettingsScript settings, GameObject holder) {
		GameObject[] combo = new GameObject[15];
		combo[0] = Scenes.Prop(Scenes.Prefab("ice_big_ball", holder), 3);
		combo[0].AddComponent<IceBigBallScript>();
		combo[1] = Scenes.Prop(Scenes.Prefab("spawn_meteor", holder), 0);
		GameObject meteor = Scenes.Prop(Scenes.Prefab("meteor", holder), 0);
		meteor.AddComponent<MeteoriteScript>();
		combo[1].AddComponent<SpawnMeteorScript>().meteor = meteor;
		// The wall stands across the way, 23 ahead of the arm: at the crystals, where the monsters
		// come.
		combo[2] = Scenes.Prop(Scenes.Prefab("fire_wall", holder), 0);
		BoxCollider wall = combo[2].AddComponent<BoxCollider>();
		wall.isTrigger = true;
		wall.center = new Vector3(0, 0, 23);
		wall.size = new Vector3(30, 4, 4);
		combo[2].AddComponent<FireWallScript>();
		combo[3] = Scenes.Prop(Scenes.Prefab("darkness_portal", holder), 0);
		combo[3].AddComponent<DarknessPortalScript>();
		combo[4] = Scenes.Prop(Scenes.Prefab("kamea", holder), 1.5f);
		combo[4].AddComponent<KameaScript>();
		combo[5] = Scenes.Prop(Scenes.Prefab("snow_ball", holder), 4);
		combo[5].AddComponent<SnowBallScript>();
		combo[6] = Scenes.Prop(Scenes.Prefab("spawn_hail", holder), 0);
		GameObject hail = Scenes.Prop(Scenes.Prefab("hail", holder), 1.5f);
		Scenes.Make("plane", hail).AddComponent<MeshRenderer>();
		Scenes.Make("explosion", hail).AddComponent<ParticleSystem>();
		HailScript stone = hail.AddComponent<HailScript>();
		stone.damage = 10;
		stone.multi_dmg = 1;
		combo[6].AddComponent<SpawnHailScript>().hail = hail;
		combo[7] = Scenes.Prop(Scenes.Prefab("shadow_monster", holder), 2);
		combo[7].AddComponent<ShadowMonsterScript>();
		combo[8] = Scenes.Prop(Scenes.Prefab("prisme", holder), 0);
		combo[8].AddComponent<PrismeScript>();
		combo[9] = Scenes.Prop(Scenes.Prefab("trap", holder), 0);
		combo[9].AddComponent<TrapScript>().size_taunt = 12;
		combo[10] = Scenes.Prop(Scenes.Prefab("tower", holder), 0);
		combo[10].AddComponent<TowerScript>();
		combo[11] = Scenes.Prop(Scenes.Prefab("portal_light_earth", holder), 0);
		combo[11].AddComponent<PortalLightEarthScript>();
		combo[12] = Scenes.Prop(Scenes.Prefab("energy_shadow", holder), 3);
		combo[12].AddComponent<EnergyShadowScript>();
		combo[13] = Scenes.Prop(Scenes.Prefab("tempest", holder), 0);
		combo[13].AddComponent<TempestScript>();
		combo[14] = Scenes.Prop(Scenes.Prefab("vortex", holder), 0);
		combo[14].AddComponent<VortexScript>();
		settings.Combo = combo;
	}
}

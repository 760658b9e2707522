using UnityEngine;

/// <summary>
/// The menu scene ("interface"): the persistent objects that hold the profile, then the menu.
/// </summary>
public static class InterfaceScene {
	public static void Build() {
		Scenes.Make("__Language", null).AddComponent<LanguageScript>();
		Scenes.Make("__Quests", null).AddComponent<QuestsScript>();
		GameSettings();
		Scenes.Make("__Item_generator", null).AddComponent<ItemGeneratorScript>();
		Scenes.Make("__Stats", null).AddComponent<StatsScript>();
		MenuScene.Build();
	}

	/// <summary>__GameSettings with its inspector values and the spell prefabs it hands out.</summary>
	static void GameSettings() {
		GameObject go = Scenes.Make("__GameSettings", null);
		GameSettingsScript settings = go.AddComponent<GameSettingsScript>();
		settings.price_perso = new int[] { 0, 50, 100 };
		// The arcanes' values by level: the level's maximum life and mana, its mana stones, and the
		// percentages of slow, gold and experience.
		settings.life_level_value = new int[] { 100, 120, 140, 160, 180, 200 };
		settings.mana_q_level_value = new int[] { 100, 110, 120, 130, 140, 150 };
		settings.mana_stone_q_level_value = new int[] { 5, 6, 7, 8, 9, 10 };
		settings.mana_stone_slow_level_value = new int[] { 0, 5, 10, 15, 20, 25 };
		settings.bonus_gold_level_value = new int[] { 0, 10, 20, 30, 40, 50 };
		settings.bonus_exp_level_value = new int[] { 0, 10, 20, 30, 40, 50 };
		settings.arcane_price = new int[] { 200, 400, 800, 1600, 3200 };
		settings.arcane_price_rubys = new int[] { 5, 10, 20, 40, 80 };
		settings.nbr_wave = new int[] { 15, 30, 45, 60, 75, 90 };
		settings.sound_allowed = true;
		settings.fireBall = Scenes.Prefab("fireBall", go);
		// The fire ball's parts that FireBallScript looks up; it flies as a trigger.
		settings.fireBall.AddComponent<SphereCollider>().isTrigger = true;
		Scenes.Make("Sphere", settings.fireBall).AddComponent<MeshRenderer>();
		Scenes.Make("Trail", settings.fireBall).AddComponent<TrailRenderer>();
		Scenes.Make("particles_emitter", settings.fireBall).AddComponent<ParticleSystem>();
		Scenes.Make("particles_explosion", settings.fireBall).AddComponent<ParticleSystem>();
		settings.fireBall.AddComponent<FireBallScript>().clip_hit = new AudioClip[] { new AudioClip(), new AudioClip() };
		settings.iceBall = Scenes.Prefab("iceBall", go);
		settings.energyBall = Scenes.Prefab("energyBall", go);
		settings.earthBall = Scenes.Prefab("earthBall", go);
		settings.lightBall = Scenes.Prefab("lightBall", go);
		settings.shadowBall = Scenes.Prefab("shadowBall", go);
		SpellPrefabs.Build(settings, go);
		UltimatePrefabs.Build(settings, go);
	}
}

using UnityEngine;

/// <summary>
/// A survival round's own part: the map chosen on the menu's map panel (settings.map_survival, 1 to
/// 6; blank decor), the one AreaRankScript posts the score on. The rest is every level's: the
/// portal spawns without end while PortalScript's survival flag is set, label_wave shows the
/// difficulty, survival_scr's label shows the score, and the end panel shows it with the ranks.
/// </summary>
public static partial class LevelScene {
	static void Survival() {
		int map = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>().map_survival;
		GameObject ground = Scenes.Make("map_survival_" + map, null);
		ground.transform.position = new Vector3(-68, 0, 50);
		ground.AddComponent<MeshRenderer>().material = new Material();
	}
}

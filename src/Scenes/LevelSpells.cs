using UnityEngine;

/// <summary>
/// What the level's casting adds to the player: the earth shields' pool (ShieldScript), the Bow at
/// the arm that fires arrows while Space is held, and the crit indicator on the camera.
/// </summary>
public static partial class LevelScene {
	static void Spells(GameObject player) {
		ShieldScript shield = player.AddComponent<ShieldScript>();
		shield.shield_earth = Scenes.Prefab("shield_earth", player);
		shield.shield_earth.AddComponent<MeshRenderer>();
		shield.shield_earth.AddComponent<RotateAroundScript>();

		GameObject bow = Scenes.Make("Bow", player.transform.Find("arm").gameObject);
		bow.transform.localPosition = Vector3.zero;
		GenerateArrowScript arrows = bow.AddComponent<GenerateArrowScript>();
		arrows.arrow = Scenes.Prefab("arrow", bow);
		arrows.arrow.AddComponent<MeshRenderer>();

		GUITexture crit = GameObject.Find("crit").AddComponent<GUITexture>();
		crit.transform.position = new Vector3(0.85f, 0.45f, 0);
		crit.texture = new Texture2D(1, 1);
		crit.pixelInset = new Rect(-32, -32, 64, 64);
		crit.enabled = false;
	}
}

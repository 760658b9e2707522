using UnityEngine;

/// <summary>
/// The level scene ("loadinscreen"): it builds the level that the settings ask for.
/// </summary>
public static class LevelScene {
	public static void Build() {
	}
}

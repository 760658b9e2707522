using UnityEngine;

/// <summary>
/// Holds the cast buttons' icons: one per school, and one per ultimate in combo.
/// </summary>
public class SpellsTexture2D : MonoBehaviour {

	public Texture2D fireBallTexture;
	public Texture2D iceBallTexture;
	public Texture2D energyBallTexture;
	public Texture2D earthBallTexture;
	public Texture2D lightBallTexture;
	public Texture2D shadowBallTexture;

	// One icon per ultimate, indexed by GameSettingsScript.selected_combo.
	public Texture2D[] combo = new Texture2D[15];
}

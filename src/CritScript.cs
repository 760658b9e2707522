using UnityEngine;

/// <summary>
/// An indicator on the main camera's child "crit", hidden at first: change_state shows or hides its
/// GUITexture, and a cast hides it when state_aff says it is shown.
/// </summary>
public class CritScript : MonoBehaviour {

	private bool shown = false;

	public bool state_aff () {
		return shown;
	}

	public void change_state () {
		shown = !shown;
		guiTexture.enabled = shown;
	}
}

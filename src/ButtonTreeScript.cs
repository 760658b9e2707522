using UnityEngine;

public class ButtonTreeScript : MonoBehaviour {
	public int pos;
	private PanelSpellsScript parent;

	// Use this for initialization
	void Start () {
		parent=GameObject.Find("Panel_spells").GetComponent<PanelSpellsScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the description of tree node pos on press down only.
	/// </summary>
	private void OnPress(bool isPressed){
		if(isPressed){
			parent.aff_description(pos);
		}
	}
}

using UnityEngine;

public class ButtonSelectSpellsScript : MonoBehaviour {
	private PanelSelectSpellsScript parent;
	public int pos;
	
	// Use this for initialization
	void Start () {
		parent=GameObject.Find("Panel_select_spells").GetComponent<PanelSelectSpellsScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// OnPress fires on both press and release. The description updates on both, selection only on
	/// press down.
	/// </summary>
	private void OnPress(bool isPressed){
		parent.aff_description(pos);
		if(isPressed){
			parent.select(pos);
		}

	}
}

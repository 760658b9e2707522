using UnityEngine;

public class ActivateSpellsSelectedScript : MonoBehaviour {
	
	private PanelSelectSpellsScript parent;

	// Use this for initialization
	void Start () {
		parent = GameObject.Find("Panel_select_spells").GetComponent<PanelSelectSpellsScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// NGUI also calls this with false on release. Only the press confirms the selection.
	/// </summary>
	void OnPress (bool isPressed)
    {
        if (isPressed == true)
        {
			parent.activate();
        }
    }
}

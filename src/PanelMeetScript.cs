using UnityEngine;
using System.Collections;

/// <summary>
/// On a wave that brings a new monster (PortalScript.Start), shows its name and what it does for
/// the 5 s that spawning waits.
/// </summary>
public class PanelMeetScript : MonoBehaviour {

	public GameObject panel;
	public UILabel label_name;
	public UILabel label_description;
	public float time_show = 5f;

	// By StatsScript.Monsters: dirko, quicko, velckro, vaudo, ulto, oyo, liano, torto, glaco, fleco.
	private string[] description = new string[] {
		"Walks to a mana crystal, takes a stone and carries it back to the portal.",
		"Runs fast to the crystals: stop it before it gets away with a stone.",
		"Shoots bolts at you when it sees you in its fire area.",
		"Steals a stone from afar with its spell and shoots bolts at you.",
		"The guardian of the portal.",
		"A new monster from the portal.",
		"Runs twice as fast once it carries a stone.",
		"Hides in its shell for 5 seconds when its life falls below half.",
		"A new monster from the portal.",
		"A new monster from the portal."
	};

	public void define_enemy (StatsScript.Monsters monster) {
		label_name.text = monster.ToString();
		label_description.text = description[(int)monster];
		panel.SetActive(true);
		StopCoroutine("hide");
		StartCoroutine("hide");
	}

	IEnumerator hide () {
		yield return new WaitForSeconds(time_show);
		panel.SetActive(false);
	}
}

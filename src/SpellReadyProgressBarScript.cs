using UnityEngine;

/// <summary>
/// Referenced by buttonSpellScript.load_bar; no member is called.
/// </summary>
public class SpellReadyProgressBarScript : MonoBehaviour {
}

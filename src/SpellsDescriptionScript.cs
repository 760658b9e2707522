/*
 * A component that holds only data: public string and int arrays with no methods, so other scripts
 * read each entry by its position. Each school's eleven texts line up with its ten node levels,
 * one step apart, so node n has its level at index n and its text at n + 1. Reordering one array
 * without the other gives a node the wrong text or level.
 */
using UnityEngine;

/// <summary>
/// The spell texts of the school picker and the spell tree. Each school's array holds the school's
/// text at 0, then the texts of its tree nodes 0 to 9 at 1 to 10 (PanelSpellsScript shows entry p
/// for node p-1). The nodes go in pairs, of which the player keeps one: 0/1 on a kill, 2/3 the
/// special shot or the area, 4/5 against a monster above half life, 6/7 on a critical hit, 8/9
/// always. ulti holds the fifteen ultimates in the pair order PanelSelectSpellsScript reads, and
/// the *_level arrays the player level each node needs.
/// </summary>
public class SpellsDescriptionScript : MonoBehaviour {

	/// <summary>
	/// For example, fire[3] is the text of node 2, the first half of the special-shot pair 2/3.
	/// </summary>
	public string[] fire = {
		"Fire: balls that explode on the first monster they meet and set the monsters around burning.",
		"A kill makes the monster explode: a quarter of the damage to the monsters around, which burn.",
		"A kill raises your power by 1 for 3 seconds.",
		"Special shot: its explosion is 30% wider.",
		"Special shot: 30% more damage.",
		"The burn lasts longer, with an extra tick on a monster above half life.",
		"Against a monster above half life: its burn deals 20% more.",
		"Critical hit: the burn hits all at once, 1 second later.",
		"Critical hit: the burn deals 25% more.",
		"Your fireballs explode 30% wider.",
		"Your fireballs deal 15% more damage."
	};
	/// <summary>
	/// Ice's pair 2/3 is about area and duration, not a special shot.
	/// </summary>
	public string[] ice = {
		"Ice: balls that hit the monsters around and freeze them, slowing them by a third.",
		"A kill leaves a frost area that freezes the monsters walking into it.",
		"A kill leaves an ice cube that freezes the next monster touching it.",
		"Your ice explodes 30% wider.",
		"Your frost lasts 50% longer.",
		"Against a monster above half life: the frost lasts 50% longer.",
		"Against a monster above half life: one chance in two to stun it for 1 second.",
		"Critical hit: stuns the monsters hit for 1 second.",
		"Critical hit: the explosion is 30% wider.",
		"Your critical chance rises by 10.",
		"Your power rises by 3."
	};
	/// <summary>
	/// Nodes 6 and 7 both act on a critical hit, as in the other schools, and only one of the pair
	/// is kept.
	/// </summary>
	public string[] energy = {
		"Electricity: balls that hit the monsters around and stun the one they strike.",
		"A kill stuns the monsters around it for 1 second.",
		"A kill raises your critical chance by 10 for 3 seconds.",
		"Special shot: its blast is 30% wider.",
		"Special shot: 30% more damage.",
		"Against a monster above half life: the stun lasts 50% longer.",
		"Against a monster above half life: 20% more damage.",
		"Critical hit: stuns every monster hit for 1 second.",
		"Critical hit: the stun lasts twice as long.",
		"Your critical chance rises by 10.",
		"Your electric balls deal 15% more damage."
	};
	/// <summary>
	/// Its last entry names two effects in a single node text.
	/// </summary>
	public string[] rock = {
		"Earth: balls that hit the monsters around and may stun them; the special shot raises a wall.",
		"A kill raises a small wall where the monster fell, dealing a quarter of the damage.",
		"A kill gives you an earth shield, which halves a hit.",
		"Special shot: the wall hits 25% harder.",
		"Special shot: the wall is bigger.",
		"Against a monster above half life: stuns last 0.6 seconds.",
		"Against a monster above half life: more chance to stun it.",
		"Critical hit: 60% chance to stun.",
		"Critical hit: the monsters around are drawn to a taunt.",
		"Your earth balls hit 30% wider.",
		"You cast 20% faster, and each earth shield you wear adds 10% damage."
	};
	/// <summary>
	/// Light's node 7 text, at index 8, makes every monster hit marked on a crit, the same shape as
	/// shadow's node 7.
	/// </summary>
	public string[] light = {
		"Light: balls that hit the monsters around and mark the one they strike: a marked monster takes extra damage from its next hit.",
		"A kill marks the monsters around it.",
		"A kill makes you move 50% faster for 3 seconds.",
		"Special shot: its blast is 30% wider.",
		"Special shot: its marks are twice as strong.",
		"Against a monster above half life: its mark is 50% stronger.",
		"Against a monster above half life: 20% more damage.",
		"Critical hit: marks every monster hit.",
		"Critical hit: the marks are twice as strong.",
		"Your light balls hit 30% wider.",
		"You move 30% faster."
	};
	/// <summary>
	/// Matches ShadowBallScript's get_value_spells indices one to one. Index 1 is node 0, the
	/// quarter-damage late explosion on a kill. Index 8 is node 7, weakening all monsters hit on a
	/// crit. Index 10 is node 9, the 1.15 damage factor.
	/// </summary>
	public string[] shadow = {
		"Shadow: balls that hit the monsters around and weaken the one they strike: it takes more damage for 7 seconds.",
		"A kill sets off a shadow explosion on the monsters around it, 3 seconds later.",
		"A kill raises your power by 1 for 3 seconds.",
		"Special shot: its blast is 30% wider.",
		"Special shot: the monsters hit are weakened twice as much.",
		"Against a monster above half life: it is weakened twice as much.",
		"Against a monster above half life: 20% more damage.",
		"Critical hit: a shadow explosion hits the monster again 3 seconds later.",
		"Critical hit: every monster hit is weakened.",
		"Your shadow balls hit 30% wider.",
		"Your shadow balls deal 15% more damage."
	};
	/// <summary>
	/// Fifteen entries cover every pair of the six schools once, since 6 × 5 / 2 = 15. Index 0 is
	/// fire + ice and index 14 is light + shadow.
	/// </summary>
	public string[] ulti = {
		"Fire + Ice: a huge ball of fire and ice rolls through the monsters.",
		"Fire + Electricity: a wall of fire burns and stuns the monsters that cross it.",
		"Fire + Earth: a rain of meteors falls on the monsters.",
		"Fire + Light: a beam of burning light pierces the monsters in its way and marks them.",
		"Fire + Shadow: a portal of darkness opens, burning and weakening the monsters around it.",
		"Electricity + Ice: a storm of hail falls on the monsters, hitting and freezing them.",
		"Earth + Ice: a giant snowball rolls forward, hitting and freezing the monsters.",
		"Light + Ice: a prism of ice throws rays of light at the monsters around it, freezing and marking them.",
		"Shadow + Ice: a shadow monster attacks, freezes and weakens the monsters.",
		"Electricity + Earth: a trap holds the monsters around it, facing it, and shocks them.",
		"Electricity + Light: a tempest of lightning strikes and stuns the monsters.",
		"Electricity + Shadow: a blast of dark energy stuns and weakens the monsters.",
		"Earth + Light: a portal of light sends the monsters back to their portal.",
		"Earth + Shadow: a dark tower shoots at the monsters around it, weakening them.",
		"Light + Shadow: a vortex of light and shadow pulls the monsters in and hurts them."
	};

	// Each school's first pair opens with the school, the others every few levels after.
	public int[] fire_level = { 1, 1, 3, 3, 6, 6, 10, 10, 15, 15 };
	/// <summary>
	/// Ice matches fire exactly, so both schools open their first pair at level 1.
	/// </summary>
	public int[] ice_level = { 1, 1, 3, 3, 6, 6, 10, 10, 15, 15 };
	/// <summary>
	/// Each entry is fire's plus 2, for example node 4 at level 6 + 2 = 8.
	/// </summary>
	public int[] energy_level = { 3, 3, 5, 5, 8, 8, 12, 12, 17, 17 };
	/// <summary>
	/// Fire's levels plus 4. This array is named earth while its text array is named rock.
	/// </summary>
	public int[] earth_level = { 5, 5, 7, 7, 10, 10, 14, 14, 19, 19 };
	/// <summary>
	/// Fire's levels plus 6.
	/// </summary>
	public int[] light_level = { 7, 7, 9, 9, 12, 12, 16, 16, 21, 21 };
	/// <summary>
	/// Fire's levels plus 9, so shadow's last pair opens at level 15 + 9 = 24, the highest of all
	/// schools.
	/// </summary>
	public int[] shadow_level = { 10, 10, 12, 12, 15, 15, 19, 19, 24, 24 };
}

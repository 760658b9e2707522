/*
 * Serves fixed English texts by position from three private arrays that are set where they are
 * declared and never written again, so the same index always yields the same string. Each getter
 * is a bare array lookup with no key or search, so the numbers held by callers and by scene labels
 * are the only link to a text.
 */
using UnityEngine;

/// <summary>
/// The game's texts, in one language. get_divers gives the interface's words by index: the fixed
/// indices the scripts read and the GetLanguageScript values of the scenes' labels. get_arcane gives
/// the six arcane descriptions in PanelUpgradeScript's order, get_tutorial the tutorial's lines in
/// the order TutorialScript shows them.
/// </summary>
public class LanguageScript : MonoBehaviour {

	/// <summary>
	/// Entries are found only by position, so inserting or removing one shifts every later index.
	/// Equal texts sit at 5 and 6 ("Level") and at 52 and 70 ("Mana"), so a caller must keep its
	/// own index rather than look one up by text. Indices 9 and 58 hold bare suffixes, not words.
	/// </summary>
	private string[] divers = {
		/* 0 */ "Play",
		/* 1 */ "Normal",
		/* 2 */ "Survival",
		/* 3 */ "Start",
		/* 4 */ "Gold",
		/* 5 */ "Level",
		/* 6 */ "Level",
		/* 7 */ "Rubies",
		/* 8 */ "Experience",
		/* 9 */ "th",
		/* 10 */ "Not ranked",
		/* 11 */ "Rank",
		/* 12 */ "Character",
		/* 13 */ "Spells",
		/* 14 */ "Arcanes",
		/* 15 */ "Buy",
		/* 16 */ "Upgrade",
		/* 17 */ "Confirm",
		/* 18 */ "Wave",
		/* 19 */ "Give me time! You can't afford it yet.",
		/* 20 */ "Leave the game?",
		/* 21 */ "Yes",
		/* 22 */ "Choose a map",
		/* 23 */ "Choose a mode",
		/* 24 */ "Life",
		/* 25 */ "Maximum mana",
		/* 26 */ "Friend added!",
		/* 27 */ "Invalid ID: digits only!",
		/* 28 */ "Mana stones",
		/* 29 */ "Thieves' slowness",
		/* 30 */ "Experience bonus",
		/* 31 */ "Gold bonus",
		/* 32 */ "Pause",
		/* 33 */ "Resume",
		/* 34 */ "Home",
		/* 35 */ "Victory!",
		/* 36 */ "Defeat...",
		/* 37 */ "Next",
		/* 38 */ "Score",
		/* 39 */ "Best score",
		/* 40 */ "Quests",
		/* 41 */ "Map",
		/* 42 */ "Friends",
		/* 43 */ "Current",
		/* 44 */ "Next level",
		/* 45 */ "Shop",
		/* 46 */ "Merchant",
		/* 47 */ "Sell",
		/* 48 */ "Choose two schools",
		/* 49 */ "Equip",
		/* 50 */ "Add",
		/* 51 */ "Ultimate",
		/* 52 */ "Mana",
		/* 53 */ "New monster!",
		/* 54 */ "Multiplier",
		/* 55 */ "Loot",
		/* 56 */ "Level up!",
		/* 57 */ "Connection error!",
		/* 58 */ "st",
		/* 59 */ "Today",
		/* 60 */ "All time",
		/* 61 */ "Tree",
		/* 62 */ "Schools",
		/* 63 */ "Fire",
		/* 64 */ "Ice",
		/* 65 */ "Electricity",
		/* 66 */ "Earth",
		/* 67 */ "Light",
		/* 68 */ "Shadow",
		/* 69 */ "Critical",
		/* 70 */ "Mana",
		/* 71 */ "Power",
		/* 72 */ "Boss",
		/* 73 */ "Stones",
		/* 74 */ "Cooldown",
		/* 75 */ "Not enough mana!",
		/* 76 */ "Quest complete!",
		/* 77 */ "Skip",
		/* 78 */ "Your name",
		/* 79 */ "Difficulty"
	};

	/// <summary>
	/// Six entries, valid indices 0 to 5.
	/// </summary>
	private string[] arcane = {
		"Life: your wizard's maximum life.",
		"Mana: your wizard's maximum mana.",
		"Mana stones: the stones you start each wave with.",
		"Thieves' slowness: monsters carrying a stone walk slower.",
		"Experience bonus: more experience at the end of each wave.",
		"Gold bonus: more gold at the end of each wave."
	};

	/// <summary>
	/// Thirteen entries, valid indices 0 to 12, in the order the lines are shown.
	/// </summary>
	private string[] tutorial = {
		"Hello, young wizard! I am your teacher. Monsters come from the portal to steal the mana stones of our crystals: let me show you how to stop them.",
		"First, tell me your name.",
		"Welcome,",
		"Move left and right with the arrows.",
		"A monster! Press the A button to cast your first spell at it.",
		"Another one! Slide your finger off the A button to cast a special shot: it costs 15 mana.",
		"Now press the B button to cast your second school.",
		"Casting uses mana. Stand in the mana source to refill it faster.",
		"Your two schools together make your ultimate: press the W button to cast it. It costs 70 mana.",
		"The monsters take the stones from the crystals and carry them to the portal. Here is how many you have left: lose them all and the wave is lost.",
		"Here come a few monsters. Stop them before they reach the crystals!",
		"Now a real wave! Don't let them steal the stones.",
		"Look out, meteors are falling! They hit the monsters where they land."
	};

	/// <summary>
	/// Valid values are 0 to 79. Any other throws IndexOutOfRangeException, with no fallback text.
	/// </summary>
	public string get_divers (int value) {
		return divers[value];
	}

	/// <summary>
	/// Valid values are 0 to 5. Any other throws.
	/// </summary>
	public string get_arcane (int value) {
		return arcane[value];
	}

	/// <summary>
	/// Valid values are 0 to 12. Any other throws.
	/// </summary>
	public string get_tutorial (int value) {
		return tutorial[value];
	}
}

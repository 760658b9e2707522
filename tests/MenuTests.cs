/*
 * Drives the menu scene through simulated presses, the Escape key and timed frames, then reads
 * results from the UI objects, the settings object and the spell texts. Each test writes a saved
 * profile as a JSON prefs file, starts the game on it and calls Game.Stop at the end. ToWave and
 * Tab take the usual route of play, then normal mode, then a tab, and run a second after each move
 * so panel positions can be read. Panel positions are checked as world x values, with 0 meaning on
 * screen and 2 meaning moved aside.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu ("interface"): navigation, labels, the character and stat shop, the spell schools and tree, the arcanes.</summary>
public class MenuTests
{
	/// <summary>A prefs file holding these saved ints (JSON members).</summary>
	static string Profile(string ints)
	{
		// The file is overwritten with only the given ints and an empty strings object, so every
		// other saved value starts from the game's defaults.
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{" + ints + "},\"strings\":{}}");
		return prefs;
	}

	/// <summary>Starts on that profile; the level is left out (an empty "loadinscreen").</summary>
	static void Start(string prefs)
	{
		Game.Start(prefs);
		// The scene is registered after Game.Start, so a load of "loadinscreen" by the start
		// button or the tutorial only records the level name.
		Engine.RegisterScene("loadinscreen", () => { });
	}

	/// <summary>A profile past the tutorial, on the wave panel in normal mode, its panels done sliding.</summary>
	static void ToWave(string ints)
	{
		// The ints passed in are appended after "tuto", so a non-empty value must begin with a
		// comma; an empty string leaves a profile with just the tutorial flag.
		Start(Profile("\"tuto\":1" + ints));
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Run(1);
	}

	/// <summary>Pressing a tab and letting the panels slide.</summary>
	static void Tab(string path)
	{
		Game.Press(path);
		Engine.Run(1);
	}

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so a false result covers both
	/// cases.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	/// <summary>
	/// A node or school counts as selected when the sprite in its "active" child is enabled.
	/// </summary>
	static bool Lit(string path) { return Game.Find<UISlicedSprite>(path + "/active").enabled; }
	static float X(string path) { return GameObject.Find(path).transform.position.x; }
	static GameSettingsScript Settings { get { return Game.Find<GameSettingsScript>("__GameSettings"); } }
	static SpellsDescriptionScript Texts { get { return Game.Find<SpellsDescriptionScript>("__SpellsDescription"); } }

	[Fact]
	public void NavigationGoesThroughThePanelsBackAndOutWhileTheDecorTurnsAndHides()
	{
		// Wave 20 makes sure the wave panel has something to show. On the play panel the decor
		// starts hidden, it turns on each frame while the mode panel is up, and it is hidden again
		// within 0.7 s on the wave panel.
		Start(Profile("\"tuto\":1,\"wave\":20"));
		GameObject decor = GameObject.Find("MASTER_menu").GetComponent<MasterMenuScript>().decor;
		Assert.True(Shown("menu_play"));
		Assert.False(decor.activeSelf);
		Game.Press("Button_play");
		Assert.True(Shown("menu_mode"));
		Assert.False(Shown("menu_play"));
		float turn = decor.transform.eulerAngles.y;
		Engine.Step();
		Assert.NotEqual(turn, decor.transform.eulerAngles.y);
		Game.Press("Button_normal");
		Assert.True(Shown("menu_wave"));
		Engine.Run(0.7f);
		Assert.False(decor.activeSelf);
		Game.Key(KeyCode.Escape);
		Assert.True(Shown("menu_mode"));
		Assert.True(decor.activeSelf);

		// In survival mode a map pick comes before the wave panel. A locked map (its background
		// shows the "cadenat" sprite) keeps the map panel open, while an open map stores its
		// number in map_survival.
		Game.Press("Button_survival");
		Assert.True(Settings.survival);
		Assert.True(Shown("menu_map"));
		Game.Press("Button_map_3");
		Assert.True(Shown("menu_map"));
		Assert.Equal("cadenat", Game.Find<UISlicedSprite>("Button_map_3/Background").spriteName);
		Game.Press("Button_map_2");
		Assert.True(Shown("menu_wave"));
		Assert.Equal(2, Settings.map_survival);
		Game.Key(KeyCode.Escape);
		Assert.True(Shown("menu_map"));
		Game.Key(KeyCode.Escape);
		Assert.True(Shown("menu_mode"));
		// Escaping from the map panel back to the mode panel also clears the survival flag.
		Assert.False(Settings.survival);
		Game.Key(KeyCode.Escape);
		Assert.True(Shown("menu_play"));
		Game.Key(KeyCode.Escape);
		// Escape on the root play panel opens the leave prompt rather than quitting, and only the
		// leave button sets quitRequested.
		Assert.True(Shown("leave_panel"));
		Game.Press("Button_leave");
		Assert.True(Engine.quitRequested);
		Game.Stop();
	}

	[Fact]
	public void StartLoadsTheLevelAndAfterAGameTheMenuOpensOnTheWavePanel()
	{
		ToWave("");
		Game.Press("Button_start");
		Assert.Equal("loadinscreen", Engine.loadedLevel);
		// Setting on_game and reloading "interface" acts as a return from a game, so the menu
		// opens on the wave panel and the decor does not rotate.
		Settings.on_game = true;
		Engine.LoadLevel("interface");
		Engine.Step();
		Assert.True(Shown("menu_wave"));
		Assert.False(Shown("menu_play"));
		Assert.False(GameObject.Find("MASTER_menu").GetComponent<MasterMenuScript>().rotate_script.can_rotate);
		Game.Stop();
	}

	[Fact]
	public void ANewProfileGoesFromTheModePanelToTheTutorialLevel()
	{
		// In a fresh profile "tuto" is unset, so picking a mode loads the level straight away and
		// skips the map and wave panels.
		Start(Game.NewPrefs());
		Game.Press("Button_play");
		Game.Press("Button_survival");
		Assert.Equal("loadinscreen", Engine.loadedLevel);
		Game.Stop();
	}

	[Fact]
	public void LabelsShowTextsAndLivePlayerValues()
	{
		ToWave(",\"gold\":300,\"wave\":7");
		Assert.Equal("Wave 7", Game.Text("Label_wave"));
		Assert.Equal("Gold", Game.Text("Label_gold"));
		// The gold label is refreshed every frame: after gold is set to 50, one step is enough for
		// the label to read "50".
		Assert.Equal("300", Game.Text("menu_wave/gold"));
		// 242 is the price of power level 2 when power starts at level 1.
		Assert.Equal("242", Game.Text("power_price"));
		Settings.player_gold = 50;
		Engine.Step();
		Assert.Equal("50", Game.Text("menu_wave/gold"));
		Game.Stop();
	}

	[Fact]
	public void TheCharacterPanelSellsCharactersForRubiesAndStatsForGold()
	{
		ToWave(",\"ruby\":60,\"gold\":1000,\"lvl\":3");
		// The character panel is on screen by default. Opening the arcanes tab moves it to x 2 and
		// brings the upgrade panel to x 0.
		Assert.Equal(0f, X("Panel_player"));
		Tab("Button_arcanes");
		Assert.Equal(2f, X("Panel_player"));
		Assert.Equal(0f, X("Panel_upgrade"));
		Tab("Button_player");
		Assert.Equal(0f, X("Panel_player"));

		Game.Press("Panel_player/Button_right");
		Assert.True(Shown("Panel_player/perso_1"));
		// perso_1 costs 50 rubies, so 60 leaves 10. Once a character is owned its buy button is
		// hidden.
		Assert.Equal("50", Game.Text("Panel_player/price"));
		Game.Press("Panel_player/Button_buy");
		Assert.Equal(10, Settings.player_ruby);
		Assert.Equal(1, Settings.player_perso);
		Assert.False(Shown("Panel_player/Button_buy"));
		Game.Press("Panel_player/Button_right");
		// The next character costs more than the 10 rubies left, so rubies and the owned character
		// stay the same and the give_me_time notice appears.
		Game.Press("Panel_player/Button_buy");
		Assert.Equal(10, Settings.player_ruby);
		Assert.Equal(1, Settings.player_perso);
		Assert.True(Shown("Panel_player/give_me_time"));

		Game.Press("Button_power");
		Game.Press("Button_critical");
		// At player level 3 each stat can reach level 2. Two buys at 242 each leave 1000 − 484 =
		// 516 gold, and the next power level is priced at 384.
		Assert.Equal(2, Settings.player_lvl_power);
		Assert.Equal(2, Settings.player_lvl_critical);
		Assert.Equal(1000 - 2 * 242, Settings.player_gold);
		Assert.Equal("384", Game.Text("power_price"));
		Game.Stop();
	}

	[Fact]
	public void StatsStopAtThePlayerLevelAndNeedTheGold()
	{
		ToWave(",\"gold\":1000,\"lvl\":2");
		Game.Press("Button_power");
		// The player level (2) caps the stat level: the second press leaves power at 2 and the
		// gold at 1000 − 242 = 758, with no give_me_time notice.
		Game.Press("Button_power");
		Assert.Equal(2, Settings.player_lvl_power);
		Assert.Equal(758, Settings.player_gold);
		Assert.False(Shown("Panel_player/give_me_time"));
		// 241 is one gold short of the 242 price, so the buy is refused and this time the notice
		// does appear.
		Settings.player_gold = 241;
		Game.Press("Button_critical");
		Assert.Equal(1, Settings.player_lvl_critical);
		Assert.Equal(241, Settings.player_gold);
		Assert.True(Shown("Panel_player/give_me_time"));
		Game.Stop();
	}

	[Fact]
	public void SchoolsLockByLevelAndAPairShowsItsUltimateThenConfirmOpensItsTree()
	{
		ToWave(",\"lvl\":3");
		Tab("Button_spells");
		// At level 3 an open school has a white background, while a locked one is black with its
		// required level shown. Pressing a locked school does not select it.
		Assert.Equal(Color.white, Game.Find<UISlicedSprite>("Button_energy/Background").color);
		Assert.Equal(Color.black, Game.Find<UISlicedSprite>("Button_rock/Background").color);
		Assert.Equal("Level 5", Game.Text("Button_rock/level_req"));
		Assert.True(Game.Find<UILabel>("Button_rock/level_req").enabled);
		Game.Press("Button_rock");
		Assert.False(Lit("Button_rock"));
		Game.Press("Button_energy");
		Game.Press("Button_fire");
		// The description shows the school picked last, and the pair energy plus fire shows its
		// own entry in the ulti texts.
		Assert.Equal(Texts.fire[0], Game.Text("description_select_spells"));
		Assert.Equal(Texts.ulti[1], Game.Text("ulti_label"));
		Game.Press("Button_confirm");
		Engine.Run(1);
		// On confirm, spell 1 is stored as a settings enum and spell 2 as a name string in
		// PlayerPrefs. The tree then uses the first school's sprites and labels.
		Assert.Equal(GameSettingsScript.spells.energy, Settings.player_spell_1);
		Assert.Equal("fire", PlayerPrefs.GetString("spell_2"));
		Assert.Equal(0f, X("Panel_spells"));
		Assert.Equal(2f, X("Panel_select_spells"));
		Assert.Equal("Electricity", Game.Text("Button_spell_1/Label"));
		Assert.Equal("energylevel1", Game.Find<UISlicedSprite>("tree/Button_1/Background").spriteName);
		Game.Stop();
	}

	[Fact]
	public void ASchoolPickedTwiceWaitsForAnotherAndAThirdPickStartsAgain()
	{
		ToWave("");
		Tab("Button_spells");
		PanelSelectSpellsScript panel = Game.Find<PanelSelectSpellsScript>("Panel_select_spells");
		// The default profile already has one school picked, so light makes two.
		Game.Press("Button_light");
		Assert.Equal(2, panel.active);
		Game.Press("Button_ice");
		Game.Press("Button_ice");
		// Picking the same school twice counts as one pick. With only one pick the ulti label asks
		// for two schools and confirm does nothing, so the panel stays at x 0.
		Assert.Equal(1, panel.active);
		Assert.Equal("Choose two schools", Game.Text("ulti_label"));
		Game.Press("Button_confirm");
		Assert.Equal(0f, X("Panel_select_spells"));
		Game.Press("Button_fire");
		Assert.Equal(Texts.ulti[0], Game.Text("ulti_label"));
		// A pick made when two are already chosen starts over: only the new school is lit and the
		// count goes back to 1.
		Game.Press("Button_ice");
		Assert.Equal(1, panel.active);
		Assert.True(Lit("Button_ice"));
		Assert.False(Lit("Button_fire"));
		Game.Stop();
	}

	[Fact]
	public void TreeNodesShowTheirTextLockByLevelAndAPickClearsItsPartnerAndIsSaved()
	{
		string prefs = Profile("\"tuto\":1,\"lvl\":3");
		Start(prefs);
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Run(1);
		Tab("Button_spells");
		// Confirming the default pair opens a fire tree as spell 1 and an ice tree as spell 2.
		Game.Press("Button_confirm");
		Engine.Run(1);
		Game.Press("tree/Button_3");
		Assert.Equal(Texts.fire[3], Game.Text("label_description"));
		Assert.True(Lit("tree/Button_3"));
		// Nodes 3 and 4 are partners, so lighting either one clears the other.
		Game.Press("tree/Button_4");
		Assert.True(Lit("tree/Button_4"));
		Assert.False(Lit("tree/Button_3"));
		Game.Press("tree/Button_3");
		Assert.False(Lit("tree/Button_4"));
		// Node 5 needs level 6, so at level 3 pressing it shows its text but does not light it.
		Game.Press("tree/Button_5");
		Assert.Equal(Texts.fire[5], Game.Text("label_description"));
		Assert.False(Lit("tree/Button_5"));
		Assert.Equal("Level 6", Game.Text("tree/Button_5/level_req"));

		Game.Press("Button_spell_2");
		Assert.False(Lit("tree/Button_3"));
		Game.Press("tree/Button_2");
		Assert.Equal(Texts.ice[2], Game.Text("label_description"));
		// Each spell keeps its own picks, so switching back to spell 1 shows node 3 lit again and
		// not ice's node 2.
		Game.Press("Button_spell_1");
		Assert.True(Lit("tree/Button_3"));
		Assert.False(Lit("tree/Button_2"));
		Game.Stop();

		Start(prefs);
		// Picks are saved with an index one below the button number: Button_3 maps to index 2 of
		// fire, Button_2 to index 1 of ice, and the cleared Button_4 maps to fire index 3, which
		// reads false.
		Assert.True(Settings.get_value_spells(2, GameSettingsScript.spells.fire));
		Assert.False(Settings.get_value_spells(3, GameSettingsScript.spells.fire));
		Assert.True(Settings.get_value_spells(1, GameSettingsScript.spells.ice));
		Game.Stop();
	}

	[Fact]
	public void AnArcaneShowsItsValuesAndPriceAndUpgradesToFive()
	{
		// 6200 gold pays for exactly five life levels, starting at 200 for the first, so the gold
		// ends at 0. Life rises from 100 to 200 over the five levels.
		ToWave(",\"gold\":6200");
		Tab("Button_arcanes");
		Game.Press("Button_life");
		Assert.Equal("Life: your wizard's maximum life.\nCurrent: 100\nNext level: 120", Game.Text("Panel_upgrade/details/description"));
		Assert.Equal("200", Game.Text("Panel_upgrade/Button_upgrade/price"));
		Assert.True(Game.Find<UISprite>("Button_upgrade/gold").enabled);
		Assert.False(Game.Find<UISprite>("Button_upgrade/rubys").enabled);
		for (int i = 0; i < 5; i++) Game.Press("Button_upgrade");
		Assert.Equal(5, Settings.get_arcane_level(GameSettingsScript.arcane.life_level));
		Assert.Equal(0, Settings.player_gold);
		Assert.Equal("5/5", Game.Text("Button_life/level"));
		Assert.EndsWith("Current: 200", Game.Text("Panel_upgrade/details/description"));
		// At the 5/5 maximum the upgrade button is gone, and no give_me_time notice is shown.
		Assert.False(Shown("Button_upgrade"));
		Assert.False(Shown("Panel_upgrade/give_me_time"));
		Game.Stop();
	}

	[Fact]
	public void ArcanesRefuseTooLittleGoldOrRubies()
	{
		ToWave(",\"gold\":100,\"ruby\":20");
		Tab("Button_arcanes");
		Game.Press("Button_stones");
		// Stones cost more than the 100 gold on hand, so the level and the gold are unchanged and
		// the notice appears.
		Game.Press("Button_upgrade");
		Assert.Equal(0, Settings.get_arcane_level(GameSettingsScript.arcane.mana_stone_q_level));
		Assert.Equal(100, Settings.player_gold);
		Assert.True(Shown("Panel_upgrade/give_me_time"));
		Game.Press("Button_gold");
		Assert.EndsWith("Current: 0%\nNext level: 10%", Game.Text("Panel_upgrade/details/description"));
		// The gold arcane is priced in rubies. Its first two levels cost 15 of the 20 rubies
		// between them, and the third press is refused because its price of 20 is more than the 5
		// left.
		Assert.True(Game.Find<UISprite>("Button_upgrade/rubys").enabled);
		Game.Press("Button_upgrade");
		Game.Press("Button_upgrade");
		Game.Press("Button_upgrade");
		Assert.Equal(2, Settings.get_arcane_level(GameSettingsScript.arcane.bonus_gold_level));
		Assert.Equal(5, Settings.player_ruby);
		Assert.Equal("20", Game.Text("Panel_upgrade/Button_upgrade/price"));
		Game.Stop();
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Steps = TutorialScript.steps;

/// <summary>The tutorial: a new profile's first game, step by step, then saved as done and won.</summary>
public class TutorialTests
{
	static readonly List<string> seen = new List<string>();

	/// <summary>A new profile (or the one in prefs): play, then normal mode; the tutorial level.</summary>
	static TutorialScript Start(string prefs)
	{
		seen.Clear();
		Game.Start(prefs);
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Step();
		return GameObject.Find("__Tutorial") == null ? null : Game.Find<TutorialScript>("__Tutorial");
	}

	static void Type(string text)
	{
		UIInput input = Game.Find<UIInput>("input_name_tuto");
		input.text = text;
		input.Submit();
		Engine.Step();
	}

	/// <summary>The teacher's text, noted each time it changes.</summary>
	static string Text()
	{
		string text = Game.Find<UILabel>("Label_tuto").text;
		if (seen.Count == 0 || seen[seen.Count - 1] != text) seen.Add(text);
		return text;
	}

	/// <summary>Casts every half second while the tutorial stays at that step (its spider alive).</summary>
	static void While(TutorialScript tutorial, Steps step, Action cast)
	{
		for (int i = 0; i < 60 && tutorial.curr_step == step; i++)
		{
			cast();
			Engine.Run(0.5f);
			if (tutorial.gameObject.activeSelf) Text();
		}
	}

	/// <summary>From hello to the fire step: next, the name, a step left (to the spiders' x), next.</summary>
	static void ToFire(TutorialScript tutorial)
	{
		Text();
		Game.Press("Button_next_tuto");
		Text();
		Type("Merlin");
		Text();
		Game.Key(KeyCode.LeftArrow, 3);
		Game.Press("Button_next_tuto");
		Text();
	}

	[Fact]
	public void ANewProfilesFirstGameIsTheTutorialFromHelloToAWonWave()
	{
		string prefs = Game.NewPrefs();
		TutorialScript tutorial = Start(prefs);
		ToFire(tutorial);
		While(tutorial, Steps.fire, () => Game.Key(KeyCode.E));
		While(tutorial, Steps.special, () => Game.Touch("ButtonA", true));
		While(tutorial, Steps.second_fire, () => Game.Touch("ButtonB", false));
		While(tutorial, Steps.mana, () => { });
		While(tutorial, Steps.combo, () => Game.Key(KeyCode.W));
		// Back in the carriers' way home (the portal's middle), casting as they come.
		Game.Key(KeyCode.RightArrow, 3);
		While(tutorial, Steps.show_mana_stone, () => { });
		Steps[] waves = { Steps.small_wave, Steps.real_wave, Steps.meteor };
		foreach (Steps step in waves) While(tutorial, step, () => { Game.Key(KeyCode.E); Game.Key(KeyCode.W); });
		Engine.Run(1.5f);

		LanguageScript language = Game.Find<LanguageScript>("__Language");
		string[] texts = Enumerable.Range(0, 13).Select(i => language.get_tutorial(i)).ToArray();
		texts[2] = texts[2] + " Merlin ! " + texts[3];
		Assert.Equal(texts.Where((t, i) => i != 3), seen);
		GameObject[] meteors = Engine.all.Where(o => o.name == "meteor(Clone)").ToArray();
		Assert.Equal(10, meteors.Length);
		Assert.All(meteors, m => Assert.True(!m.activeSelf && m.transform.position.y <= 0));
		Assert.Equal(Steps.finish, tutorial.curr_step);
		Assert.False(GameObject.Find("teacher"));
		PanelEndScript end = Game.Find<PanelEndScript>("Panel_end");
		Assert.True(end.sprite_victory.enabled && !end.sprite_defeat.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("tuto", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("wave", 1));
		Game.Stop();

		// The next start goes from the mode panel to the wave panel.
		Assert.Null(Start(prefs));
		Assert.Equal("interface", Engine.loadedLevel);
		Assert.True(GameObject.Find("menu_wave"));
		Game.Stop();
	}

	[Fact]
	public void TimedStepsGoOnAloneTheNextButtonCancelsTheTimerAndTheNameIsThePseudo()
	{
		TutorialScript tutorial = Start(Game.NewPrefs());
		Engine.Run(8.1f);
		Assert.Equal(Steps.name, tutorial.curr_step);
		// The name step has no timer.
		Engine.Run(9);
		Assert.Equal(Steps.name, tutorial.curr_step);
		Type("Merlin");
		Assert.Equal("Merlin", PlayerPrefs.GetString("pseudo", ""));
		Assert.False(GameObject.Find("input_name_tuto"));
		Assert.Equal(Steps.move, tutorial.curr_step);
		Assert.True(GameObject.Find("arrow_left") && !GameObject.Find("ButtonA"));
		Engine.Run(7);
		Game.Press("Button_next_tuto");
		Assert.Equal(Steps.fire, tutorial.curr_step);
		// The move step's timer, due a second later, does not skip the fire step.
		Engine.Run(3);
		Assert.Equal(Steps.fire, tutorial.curr_step);
		Game.Stop();
	}

	[Fact]
	public void EachSpiderStepWaitsForItsSpiderAndTheSpecialStepBlocksTheFirstButton()
	{
		TutorialScript tutorial = Start(Game.NewPrefs());
		StatsScript stats = Game.Find<StatsScript>("__Stats");
		ToFire(tutorial);
		Engine.Run(20);
		Assert.Equal(Steps.fire, tutorial.curr_step);
		Assert.Equal(0, tutorial.spider_pool[0].transform.position.y);
		While(tutorial, Steps.fire, () => Game.Key(KeyCode.E));
		Assert.Equal(Steps.special, tutorial.curr_step);
		Assert.False(tutorial.spider_pool[0].activeSelf);

		Engine.Run(3);
		int spells = stats.stats_get_value(StatsScript.Value.nbr_spell);
		for (int i = 0; i < 4; i++) Game.Touch("ButtonA", false);
		Engine.Run(3);
		Assert.Equal(spells, stats.stats_get_value(StatsScript.Value.nbr_spell));
		Assert.Equal(Steps.special, tutorial.curr_step);
		Assert.Equal(20, tutorial.spider_pool[1].GetComponent<EnemyScript>().health);
		While(tutorial, Steps.special, () => Game.Touch("ButtonA", true));
		While(tutorial, Steps.second_fire, () => Game.Touch("ButtonB", false));
		Engine.Run(6);
		Assert.Equal(Steps.combo, tutorial.curr_step);
		Assert.True(tutorial.button_a.tutorial_allow);
		Game.Stop();
	}
}

/*
 * Plays the level scene through the Game helper and checks what the player would see. Each test
 * writes a prefs file with the tutorial done plus its own saved ints, opens the menu, loads
 * "loadinscreen", then steps the engine frame by frame and reads labels, stats and saved values.
 * Walking, WaitFor, FightToTheEnd, EndPanel and End build on one another to find monsters, wait
 * for conditions, play by keys and reach the counted end panel. Every run ends with Game.Stop,
 * which writes the prefs and fails the test if any script threw.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level ("loadinscreen"): a normal wave from the portal to the end panel, mana and life.</summary>
public class LevelTests
{
	/// <summary>A profile with the tutorial done and these saved values, the menu, then the level.</summary>
	static GameSettingsScript StartLevel(string ints = "")
	{
		string prefs = Game.NewPrefs();
		// The text has the shape PlayerPrefs reads: an ints and a strings dictionary. The extra
		// ints are pasted in raw, so they must begin with a comma; for example ",\"lvl\":5" gives
		// {"tuto":1,"lvl":5}.
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1" + ints + "},\"strings\":{}}");
		// Game.Start resets the engine, seeds Random with 1 so that spawns and targets repeat,
		// opens this file and loads "interface" first.
		Game.Start(prefs);
		Engine.LoadLevel("loadinscreen");
		// One frame in the level runs before the settings object is looked up.
		Engine.Step();
		return Game.Find<GameSettingsScript>("__GameSettings");
	}

	static EnemyScript[] Walking()
	{
		// activeInHierarchy leaves out pooled monsters that are switched off. Each call builds a
		// new array, so a caller can keep an earlier snapshot while it steps.
		return Engine.all.Where(o => o.activeInHierarchy && o.tag == "Enemy").Select(o => o.GetComponent<EnemyScript>()).ToArray();
	}

	static EnemyScript WaitFor(System.Func<EnemyScript, bool> test)
	{
		// The Step sits in the loop's increment, so the check runs once before any frame passes.
		// After 1800 frames with no match, the method returns null.
		for (int i = 0; i < 30 * 60; i++, Engine.Step())
			foreach (EnemyScript enemy in Walking()) if (test(enemy)) return enemy;
		return null;
	}

	/// <summary>As a player would: steps to the line of the nearest monster with the arrows and casts with E, until the round ends.</summary>
	static void FightToTheEnd()
	{
		Transform player = GameObject.Find("Player").transform;
		PortalScript portal = Game.Find<PortalScript>("Portal");
		// Time.time < 300 bounds the loop if the round never ends.
		while (!portal.end_of_wave && Time.time < 300)
		{
			// With no monster walking, FirstOrDefault gives null and a frame passes with no input.
			EnemyScript target = Walking().OrderBy(e => (e.transform.position - player.position).magnitude).FirstOrDefault();
			// Aimed where it will be when the ball (50 a second) gets there.
			float gap = target == null ? 0 : target.transform.position.x + target.transform.forward.x * target.speed * (target.transform.position.z - player.position.z) / 50 - player.position.x;
			// With the player at x 0, a gap of 1 is past the 0.7 dead zone, so the right arrow is
			// pressed. Each Game.Key call holds for one frame and releases for one, so each choice
			// costs two frames.
			if (target == null) Engine.Step();
			else if (gap < -0.7f) Game.Key(KeyCode.LeftArrow, 1);
			else if (gap > 0.7f) Game.Key(KeyCode.RightArrow, 1);
			else Game.Key(KeyCode.E, 1);
		}
	}

	/// <summary>The end panel once its results are counted: the next button shows.</summary>
	static PanelEndScript EndPanel()
	{
		PanelEndScript end = Game.Find<PanelEndScript>("Panel_end");
		// The loop waits up to 600 frames. The assert after it makes a panel that never shows fail
		// here rather than later.
		for (int i = 0; i < 30 * 20 && !end.button_next.activeSelf; i++) Engine.Step();
		Assert.True(end.button_next.activeSelf);
		return end;
	}

	[Fact]
	public void NormalWaveSendsMonstersThatTakeStonesToThePortalUntilTheRoundIsLost()
	{
		GameSettingsScript settings = StartLevel();
		// The stone count comes from the arcane level held in the settings.
		int stones = settings.get_value_arcane(GameSettingsScript.arcane.mana_stone_q_level);
		Assert.Equal("" + stones, Game.Text("nbr_rubys"));
		// 5 single spawns and 1.4 per level, the first one sent.
		Assert.Equal("5/6", Game.Text("label_wave"));
		// A vaudo is left out because it channels before it carries.
		EnemyScript carrier = WaitFor(e => e.rubys_ready && e.value != StatsScript.Monsters.vaudo);
		Assert.True(carrier.transform.Find("manastone").gameObject.activeSelf);
		Assert.Equal(carrier.spawn.gameObject, carrier.target);
		Assert.InRange(carrier.transform.position.z, 30, 40);
		while (carrier.gameObject.activeSelf) Engine.Step();
		Assert.Equal("" + (stones - 1), Game.Text("nbr_rubys"));
		// Any of the eleven crystals may be a monster's target.
		var targets = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 300; i++)
		{
			// Each reset_monster call draws a new target. With Random seeded, the 300 draws come
			// out the same on every run.
			carrier.reset_monster();
			targets.Add(carrier.target.name);
		}
		Assert.Equal(11, targets.Count);

		PortalScript portal = Game.Find<PortalScript>("Portal");
		while (!portal.end_of_wave) Engine.Step();
		// A stone carried into the portal in the second before the end panel ends nothing again.
		int played = settings.player_played_normal;
		EnemyScript late = Walking().First();
		late.back_to_portal();
		late.transform.position = portal.transform.position;
		Engine.Run(0.2f);
		Assert.False(late.gameObject.activeSelf);
		Assert.Equal(played, settings.player_played_normal);
		Assert.Equal("0", Game.Text("nbr_rubys"));
		Assert.Equal("0/6", Game.Text("label_wave"));
		PanelEndScript end = EndPanel();
		Assert.False(end.victory);
		Assert.True(end.sprite_defeat.enabled);
		Assert.Equal(1, settings.player_wave);
		Game.Stop();
	}

	[Fact]
	public void IntroWavesShowTheNewMonsterWaitFiveSecondsAndSendOnlyTheKindsAllowed()
	{
		foreach (int wave in new[] { 2, 3 })
		{
			// Both waves run in one test. StartLevel restarts the engine each time, and the slow
			// arcane at level 2 affects the vaudo check.
			StartLevel(",\"wave\":" + wave + ",\"mana_stone_slow_level\":2");
			Assert.Equal(wave == 2 ? "dirko" : "vaudo", Game.Text("meet_name"));
			// 4.8 s and then 0.4 s more fall on either side of the five-second pause.
			Engine.Run(4.8f);
			Assert.Empty(Walking());
			Assert.NotNull(GameObject.Find("meet"));
			Engine.Run(0.4f);
			Assert.Null(GameObject.Find("meet"));
			if (wave == 3)
			{
				// A vaudo stops short of its crystal and channels, its animation frozen, then carries,
				// 10% slower at slow level 2.
				EnemyScript vaudo = WaitFor(e => e.immobile);
				Animator body = vaudo.transform.Find("fbxtest").GetComponent<Animator>();
				Assert.Equal(StatsScript.Monsters.vaudo, vaudo.value);
				Assert.Equal(0, body.speed);
				Assert.True(vaudo.transform.Find("cast").GetComponent<LineRenderer>().enabled);
				// Assert.Same checks that the carrier WaitFor finds is this same vaudo, now
				// carrying.
				Assert.Same(vaudo, WaitFor(e => e == vaudo && e.rubys_ready));
				Assert.Equal(1, body.speed);
				Engine.Run(1.5f);
				Assert.Equal(4.5f, vaudo.speed, 3);
			}
			var kinds = new System.Collections.Generic.HashSet<StatsScript.Monsters>();
			PortalScript portal = Game.Find<PortalScript>("Portal");
			for (int i = 0; i < 30 * 60 && !portal.end_of_wave; i++)
			{
				// The snapshot is taken before the step, so each monster damaged has run at least
				// one frame. The is_dead check keeps a dead one from being hit again.
				EnemyScript[] seen = Walking();
				Engine.Step();
				foreach (EnemyScript enemy in seen)
				{
					kinds.Add(enemy.value);
					if (!enemy.is_dead) enemy.receiveDamage(1000);
				}
			}
			// The kinds are sorted by name, so dirko comes before vaudo.
			Assert.Equal(wave == 2 ? new[] { StatsScript.Monsters.dirko } : new[] { StatsScript.Monsters.dirko, StatsScript.Monsters.vaudo }, kinds.OrderBy(k => k.ToString()));
			Game.Stop();
		}
	}

	[Fact]
	public void KilledCarriersStoneGoesBackAndIsNotLost()
	{
		GameSettingsScript settings = StartLevel(",\"mana_stone_slow_level\":2");
		EnemyScript carrier = WaitFor(e => e.rubys_ready);
		// The arcane slows carriers by its percentage.
		Assert.Equal(carrier.save_speed * (1 - settings.get_value_arcane(GameSettingsScript.arcane.mana_stone_slow_level) / 100f), carrier.speed, 3);
		Assert.True(carrier.speed < carrier.save_speed);
		string stones = Game.Text("nbr_rubys");
		Vector3 fell = carrier.transform.Find("manastone").position;
		// The damage goes through SendMessage with a float, as other scripts deliver it.
		carrier.SendMessage("receiveDamage", 1000f);
		Assert.True(carrier.is_dead);
		Assert.False(carrier.transform.Find("manastone").gameObject.activeSelf);
		Assert.Equal(1, Game.Find<StatsScript>("__Stats").nbr_monsters_dead_with_ruby);
		GameObject stone = GameObject.Find("stone_restore(Clone)");
		Engine.Run(0.5f);
		Vector3 back = GameObject.Find("restore_generator").transform.position;
		// After 0.5 s the restored stone lies between where it fell and the generator: its x falls
		// inside their span and its distance falls strictly inside the full gap.
		Assert.InRange(stone.transform.position.x, System.Math.Min(fell.x, back.x) - 0.01f, System.Math.Max(fell.x, back.x) + 0.01f);
		Assert.InRange((stone.transform.position - back).magnitude, 0.1f, (fell - back).magnitude - 0.1f);
		Engine.Run(3);
		Assert.False(stone.activeSelf);
		Assert.False(carrier.gameObject.activeSelf);
		Assert.Equal(stones, Game.Text("nbr_rubys"));
		Game.Stop();
	}

	[Fact]
	public void AMonsterKilledWhileBlockedByACarrierWalksOnceReused()
	{
		StartLevel();
		PortalScript portal = Game.Find<PortalScript>("Portal");
		EnemyScript carrier = WaitFor(e => e.rubys_ready);
		EnemyScript blocked = WaitFor(e => !e.rubys_ready && !e.is_dead);
		// Placing the carrier on the other monster's spot makes that monster blocked after one
		// frame.
		carrier.transform.position = blocked.transform.position;
		Engine.Step();
		Assert.True(blocked.block);
		// The singles killed as they come, until the full wave takes the pools from their start.
		for (EnemyScript[] seen = Walking(); Walking().Length < portal.max_monsters; seen = Walking())
		{
			Engine.Step();
			foreach (EnemyScript enemy in seen) if (!enemy.is_dead) enemy.receiveDamage(1000);
		}
		Assert.Contains(blocked, Walking());
		Vector3 start = blocked.transform.position;
		Engine.Run(1);
		// Moving more than 1 in a second shows the reused monster is no longer blocked.
		Assert.True((blocked.transform.position - start).magnitude > 1);
		Game.Stop();
	}

	[Fact]
	public void VictoryComesOnlyWhenTheLastMonsterOfTheFullWaveIsGone()
	{
		StartLevel();
		PortalScript portal = Game.Find<PortalScript>("Portal");
		// The singles killed as they come (each once it has started), until the full wave is out.
		for (EnemyScript[] seen = Walking(); Walking().Length < portal.max_monsters; seen = Walking())
		{
			Engine.Step();
			foreach (EnemyScript enemy in seen) if (!enemy.is_dead) enemy.receiveDamage(1000);
		}
		Engine.Step();
		EnemyScript[] wave = Walking();
		// Every monster but the first is killed. The round must not end while wave[0] still walks.
		foreach (EnemyScript enemy in wave.Skip(1)) enemy.receiveDamage(1000);
		Engine.Run(4);
		Assert.False(portal.end_of_wave);
		wave[0].receiveDamage(1000);
		Engine.Run(3);
		Assert.True(portal.end_of_wave);
		Assert.True(EndPanel().victory);
		Game.Stop();
	}

	[Fact]
	public void RoundWonByCastingShowsTheEndPanelAndNextGoesBackToTheWavePanel()
	{
		GameSettingsScript settings = StartLevel();
		StatsScript stats = Game.Find<StatsScript>("__Stats");
		FightToTheEnd();
		PanelEndScript end = EndPanel();
		Assert.True(end.victory);
		Assert.True(end.sprite_victory.enabled);
		Assert.Equal(Vector3.zero, end.button_next.transform.position);
		Assert.True(stats.nbr_monsters_dead >= 20 - 4);
		Assert.True(stats.nbr_spell >= stats.nbr_monsters_dead / 3);
		Assert.Equal(2, settings.player_wave);
		Assert.Equal("" + end.gold, Game.Text("label_gold"));
		Assert.Equal(end.gold, settings.player_gold);
		Assert.Equal(end.xp, settings.player_curr_exp);
		Assert.Equal(settings.player_curr_exp + " / 100", Game.Text("label_curr_exp"));
		Assert.Equal("Kill 10 monsters (10/10)", Game.Text("quest_1"));
		Assert.Equal("Kill 50 monsters (" + stats.nbr_monsters_dead + "/50)", Game.Text("new_quest_1"));
		Assert.StartsWith("+", Game.Text("stat_1"));
		Assert.NotEqual("", Game.Find<ItemGeneratorScript>("__Item_generator").player_items_acces()[0]);

		GameObject next = GameObject.Find("button_next");
		Engine.Step();
		// Only OnPress(true) is sent, unlike Game.Press.
		next.SendMessage("OnPress", true);
		Engine.Step();
		Assert.Equal("interface", Application.loadedLevelName, ignoreCase: true);
		Assert.True(settings.on_game);
		Assert.NotNull(GameObject.Find("menu_wave"));
		Game.Stop();
	}

	/// <summary>A round ended now by the portal, at the end panel's count.</summary>
	static PanelEndScript End(string ints, bool victory)
	{
		StartLevel(ints);
		// call_end ends the round at once, so the panel's reward count can be checked without a
		// fight.
		Game.Find<PortalScript>("Portal").call_end(victory);
		return EndPanel();
	}

	[Fact]
	public void GoldAndExperienceByLevelWithQuestsArcanesDefeatCutAndLevelUp()
	{
		// Level 5: a wave gives 60 experience and 264 gold; the stones 60/20 experience each.
		PanelEndScript end = End(",\"lvl\":5", true);
		int stones = Game.Find<GameSettingsScript>("__GameSettings").get_value_arcane(GameSettingsScript.arcane.mana_stone_q_level);
		// At level 5 the stones give 3 experience each, and no quest is done.
		Assert.Equal(new[] { 60, stones * 3, 0, 60 + stones * 3, 264 }, new[] { end.xp_level, end.rubys, end.quests_exp, end.xp, end.gold });
		Game.Stop();

		// Two quests done: 20 experience and a third of the gold each; the arcanes add 10 %.
		end = End(",\"lvl\":5,\"nbr_monsters_dead\":10,\"nbr_spell\":20,\"bonus_gold_level\":1,\"bonus_exp_level\":1", true);
		// Two quests add a third of 264 each, 88 + 88, making 440. The 10% arcanes then multiply,
		// and the cast truncates.
		Assert.Equal(new[] { 40, (int)((60 + stones * 3 + 40) * 1.1f), (int)(440 * 1.1f) }, new[] { end.quests_exp, end.xp, end.gold });
		QuestsScript quests = Game.Find<QuestsScript>("__Quests");
		Assert.Equal(new[] { 2, 2, 1 }, new[] { quests.quest_1, quests.quest_2, quests.quest_3 });
		Assert.Equal(2, PlayerPrefs.GetInt("quest_2"));
		Assert.Equal("Kill 50 monsters (10/50)", Game.Text("new_quest_1"));
		Assert.True(end.quest_valid[1].enabled && !end.quest_valid[2].enabled);
		Game.Stop();

		// A defeat keeps a third.
		end = End(",\"lvl\":5", false);
		// Integer division keeps a third, so 264 gives 88.
		Assert.Equal(new[] { (60 + stones * 3) / 3, 264 / 3 }, new[] { end.xp, end.gold });
		Assert.True(end.sprite_defeat.enabled && !end.sprite_victory.enabled);
		Game.Stop();

		// Level 1 with 90 of 100: 40 + stones * 2 more reach level 2, the rest carried over.
		end = End(",\"curr_exp\":90", true);
		GameSettingsScript settings = Game.Find<GameSettingsScript>("__GameSettings");
		Assert.Equal(2, settings.player_level);
		// The 100 needed for level 2 is taken out, and the rest is kept toward 200.
		Assert.Equal(90 + 40 + stones * 2 - 100, settings.player_curr_exp);
		Assert.Equal("Level 2", Game.Text("Label_lvl"));
		Assert.Equal(settings.player_curr_exp + " / 200", Game.Text("label_curr_exp"));
		Assert.NotNull(GameObject.Find("level_up_particles(Clone)"));
		Game.Stop();

		// 290 of 100: level 2 takes 100 of it, level 3 the next 200.
		End(",\"curr_exp\":290", true);
		settings = Game.Find<GameSettingsScript>("__GameSettings");
		Assert.Equal(3, settings.player_level);
		// Level 2 takes 100 and level 3 takes 200, so 300 comes out.
		Assert.Equal(290 + 40 + stones * 2 - 300, settings.player_curr_exp);
		Game.Stop();
	}

	[Fact]
	public void ManaRegeneratesTheOutOfManaPulsePlaysAndDeathLosesTheRound()
	{
		StartLevel();
		UISlider mana = GameObject.Find("progress_mana").GetComponent<UISlider>();
		Assert.Equal("100/100", Game.Text("label_life"));
		Assert.Equal("100/100", Game.Text("label_mana"));
		// The ultimate takes 70; regeneration gives about 10 a second (one a tick of 0.1 s and a frame).
		Game.Key(KeyCode.W, 1);
		Engine.Run(0.2f);
		Assert.InRange(int.Parse(Game.Text("label_mana").Split('/')[0]), 30, 32);
		Game.Key(KeyCode.W, 1);
		Engine.Run(1);
		int now = int.Parse(Game.Text("label_mana").Split('/')[0]);
		Assert.InRange(now, 37, 42);
		Assert.Equal(now / 100f, mana.sliderValue, 3);

		// Asking for 80 while mana is near 40 starts the label's TweenColor pulse. After 1.1 s the
		// label is white again.
		GameObject.Find("life_mana").SendMessage("mana_available", 80);
		TweenColor pulse = GameObject.Find("label_mana").GetComponent<TweenColor>();
		Assert.True(pulse.enabled);
		Engine.Run(1.1f);
		Assert.Equal(Color.white, Game.Find<UILabel>("label_mana").color);

		LifeManaScript life = Game.Find<LifeManaScript>("life_mana");
		PortalScript portal = Game.Find<PortalScript>("Portal");
		life.modif_life(-60);
		Engine.Step();
		Assert.Equal("40/100", Game.Text("label_life"));
		Assert.False(portal.end_of_wave);
		// The -60 and then -40 reach exactly 0. Death stops the player and loses the round.
		life.modif_life(-40);
		Assert.Equal("0/100", Game.Text("label_life"));
		Assert.Equal(0, GameObject.Find("progress_life").GetComponent<UISlider>().sliderValue);
		Assert.False(Game.Find<CharacterScript>("Player").enabled);
		Assert.False(EndPanel().victory);
		Game.Stop();
	}

	[Fact]
	public void ManaSourceSpeedsRegenerationWhileThePlayerStandsInIt()
	{
		StartLevel();
		Game.Key(KeyCode.W, 1);
		GameObject.Find("mana_source_generator").SendMessage("go_spawn");
		Transform aura = GameObject.Find("AURA").transform, player = GameObject.Find("Player").transform;
		// One key press at a time moves the player until he is within 1 in x of the aura.
		while (System.Math.Abs(aura.position.x - player.position.x) > 1)
			Game.Key(aura.position.x < player.position.x ? KeyCode.LeftArrow : KeyCode.RightArrow, 1);
		Assert.Equal(1, Game.Find<StatsScript>("__Stats").rune_mana);
		Assert.True(GameObject.Find("mana_bonus").GetComponent<ParticleSystem>().isPlaying);
		int before = int.Parse(Game.Text("label_mana").Split('/')[0]);
		Engine.Run(1);
		// A rise of 20 to 31 in a second is well above the normal regeneration of about 10.
		Assert.InRange(int.Parse(Game.Text("label_mana").Split('/')[0]) - before, 20, 31);
		Engine.Run(8);
		Assert.Null(GameObject.Find("AURA"));
		// Once the aura is gone, regeneration is back to its base quantity.
		Assert.Equal(1, Game.Find<LifeManaScript>("life_mana").mana_regen_quantity);
		Assert.False(GameObject.Find("mana_bonus").GetComponent<ParticleSystem>().enableEmission);
		Game.Stop();
	}
}

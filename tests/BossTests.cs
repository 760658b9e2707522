using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The boss waves (15, 30 ... 90): the arena, the boss's phases, its death.</summary>
public class BossTests
{
	/// <summary>A profile past the tutorial at that wave, the menu, then the level; the boss's attacks.</summary>
	static BossProjectilesScript StartWave(int wave)
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1,\"lvl\":10,\"wave\":" + wave + "},\"strings\":{}}");
		Game.Start(prefs);
		Engine.LoadLevel("loadinscreen");
		Engine.Step();
		start = Time.time;
		GameObject boss = GameObject.Find("ulto");
		return boss == null ? null : boss.GetComponent<BossProjectilesScript>();
	}

	static float start;

	static string Life() { return Game.Find<UILabel>("label_life").text; }

	[Fact]
	public void OnWave15TheBossFacesThePlayerWhoCirclesItAndCastingItDownWinsTheRound()
	{
		BossProjectilesScript boss = StartWave(15);
		Transform player = GameObject.Find("Player").transform;
		Game.Key(KeyCode.LeftArrow, 30);
		// 20 degrees a second around the boss, to the player's left, at the same distance.
		Vector3 gap = player.position - boss.transform.position;
		Assert.Equal(50, gap.magnitude, 1);
		Assert.InRange(gap.x, -18, -16);
		Assert.True(Vector3.Dot(boss.transform.forward, gap / gap.magnitude) > 0.999f);
		Assert.True(Vector3.Dot(player.forward, -gap / gap.magnitude) > 0.999f);

		// Cast with E between steps around it, so that its bolts miss.
		PortalScript portal = Game.Find<PortalScript>("Portal");
		while (!portal.end_of_wave && Time.time < 120)
		{
			Game.Key(KeyCode.E, 1);
			Game.Key(KeyCode.LeftArrow, 10);
		}
		Assert.NotEqual("100/100", Life());
		Assert.NotEqual("0/100", Life());
		Engine.Run(1.1f);
		PanelEndScript end = Game.Find<PanelEndScript>("Panel_end");
		Assert.True(end.victory);
		Assert.True(end.sprite_victory.enabled);
		Assert.Equal(16, PlayerPrefs.GetInt("wave", 0));
		Game.Stop();
	}

	[Fact]
	public void BossHealthAndArenaMaterialsFollowTheWave()
	{
		// wave: health multiplier, ground material, tree material
		int[,] table = { { 15, 1, 0, 0 }, { 30, 2, 1, 0 }, { 75, 5, 4, 1 }, { 90, 6, 5, 0 } };
		for (int row = 0; row < table.GetLength(0); row++)
		{
			EnemyScript boss = StartWave(table[row, 0]).GetComponent<EnemyScript>();
			Assert.Equal(400 * table[row, 1], boss.health);
			BossMapScript map = GameObject.Find("boss_map").GetComponent<BossMapScript>();
			Assert.Same(map.ground_material[table[row, 2]], map.all_element[0].sharedMaterial);
			Assert.Same(map.ground_material[table[row, 2]], map.all_element[1].sharedMaterial);
			Assert.Same(map.tree_material[table[row, 3]], map.all_element[2].sharedMaterial);
			Game.Stop();
		}
		// Between them, a normal wave.
		Assert.Null(StartWave(16));
		Assert.False(Game.Find<CharacterScript>("Player").boss_level);
	}

	[Fact]
	public void NothingFor9SecondsThenTheWallBurnsWhileThePlayerStandsInItAndBoltsHitHimStandingStill()
	{
		BossProjectilesScript boss = StartWave(15);
		Engine.Run(8.8f);
		Assert.Null(GameObject.Find("wall(Clone)"));
		Assert.Null(GameObject.Find("boss_bolt(Clone)"));
		Assert.Equal("100/100", Life());
		Engine.Run(0.4f);
		GameObject wall = GameObject.Find("wall(Clone)");
		Assert.Equal(GameObject.Find("Player").transform.position, wall.transform.position);
		// 10 every 0.1 s (4 frames) inside.
		Assert.Equal("80/100", Life());
		Engine.Run(0.4f);
		Assert.Equal("50/100", Life());
		// Out of it, and the bolts shot where the player stands miss him while he moves.
		Game.Key(KeyCode.LeftArrow, 150);
		Assert.Equal("50/100", Life());
		// Two a second, spread a little: some hit him standing still.
		for (int i = 0; i < 150 && Life() == "50/100"; i++) Engine.Step();
		Assert.Equal("40/100", Life());
		// The phase ends 15 s after it began, and takes its wall away.
		Game.Key(KeyCode.LeftArrow, (int)((23.8f - Time.time + start) * 30));
		Assert.Equal("40/100", Life());
		Assert.Equal(BossProjectilesScript.state.block, boss.curr_state);
		Engine.Run(0.5f);
		Assert.NotEqual(BossProjectilesScript.state.block, boss.curr_state);
		Assert.False(wall.activeSelf);
		Game.Stop();
	}

	[Fact]
	public void RainBoltsRiseOnEachRingInTurnAndHitOnlyInsideTheirRadius()
	{
		BossProjectilesScript boss = StartWave(15);
		boss.fire_rate = 1000;
		boss.curr_state = BossProjectilesScript.state.rain;
		// The player stands on a target of the first ring, 9.8 from the second ring's.
		Engine.Run(10.2f);
		Assert.Equal(1, GameObject.Find("ground_bolt(Clone)").transform.position.y, 2);
		Assert.Equal("100/100", Life());
		Engine.Run(2);
		Assert.Equal("80/100", Life());
		Engine.Run(2);
		Assert.Equal("80/100", Life());
		// Each bolt keeps one tween through the waves.
		Assert.Single(GameObject.Find("ground_bolt(Clone)").GetComponents<TweenPosition>());
		Engine.Run(11);
		Assert.NotEqual(BossProjectilesScript.state.rain, boss.curr_state);
		Assert.Null(GameObject.Find("ground_bolt(Clone)"));
		Game.Stop();
	}

	[Fact]
	public void BlowHits40UnlessThePlayerIsProtectedAndEndsItsPhaseAfter6Seconds()
	{
		foreach (bool protect in new[] { false, true })
		{
			BossProjectilesScript boss = StartWave(15);
			boss.curr_state = BossProjectilesScript.state.blow;
			Game.Find<CharacterScript>("Player").is_protected = protect;
			Engine.Run(9.2f);
			Assert.True(boss.particle_before.isPlaying);
			Engine.Run(3.5f);
			Assert.Equal("100/100", Life());
			Engine.Run(0.4f);
			Assert.Equal(protect ? "100/100" : "60/100", Life());
			Assert.True(boss.particle_explosion.isPlaying);
			Assert.Equal(BossProjectilesScript.state.blow, boss.curr_state);
			Engine.Run(2);
			Assert.NotEqual(BossProjectilesScript.state.blow, boss.curr_state);
			Game.Stop();
		}
	}

	[Fact]
	public void TheRoundIsWonTwoSecondsAfterTheBossDiesAndItsAttacksStop()
	{
		BossProjectilesScript boss = StartWave(30);
		Engine.Run(5);
		boss.GetComponent<EnemyScript>().receiveDamage(800);
		Engine.Step();
		Assert.Equal(0, boss.GetComponent<EnemyScript>().health);
		Assert.False(boss.enabled);
		PortalScript portal = Game.Find<PortalScript>("Portal");
		Engine.Run(1.8f);
		Assert.False(portal.end_of_wave);
		Engine.Run(0.3f);
		Assert.True(portal.end_of_wave);
		Assert.Equal(31, PlayerPrefs.GetInt("wave", 0));
		Assert.Equal(1, Game.Find<StatsScript>("__Stats").nbr_ulto_dead);
		Engine.Run(5);
		Assert.False(boss.gameObject.activeSelf);
		Assert.Null(GameObject.Find("wall(Clone)"));
		Assert.Equal("100/100", Life());
		Game.Stop();
	}
}

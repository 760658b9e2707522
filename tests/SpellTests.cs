using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level: moving, casting the six schools with their tree's effects, arrows.</summary>
public class SpellTests
{
	// A critical level that no roll reaches: hits deal their plain damage.
	const string NoCrit = ",\"lvl_critical\":-30";

	/// <summary>A profile past the tutorial with these schools and saved values, the menu, then the level.</summary>
	static StatsScript StartLevel(string spell1, string spell2, string ints = NoCrit)
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1,\"lvl\":20" + ints + "},\"strings\":{\"spell_1\":\"" + spell1 + "\",\"spell_2\":\"" + spell2 + "\"}}");
		Game.Start(prefs);
		Engine.LoadLevel("loadinscreen");
		// The earth balls' explosions, made active with them, hide after 0.5 s.
		Engine.Run(0.5f);
		return Game.Find<StatsScript>("__Stats");
	}

	/// <summary>A standing dirko of health 10 times multi, 10 ahead of the player at x.</summary>
	static EnemyScript Dirko(float x, float multi)
	{
		PortalScript portal = Game.Find<PortalScript>("Portal");
		EnemyScript enemy = (Object.Instantiate(portal.mobs[0]) as GameObject).GetComponent<EnemyScript>();
		enemy.transform.position = new Vector3(x, 0, 20);
		enemy.spawn = portal.spawn[0];
		enemy.multi_health = multi;
		enemy.save_speed = 0;
		Engine.Step();
		return enemy;
	}

	static T[] Active<T>() where T : Component
	{
		return Engine.all.Where(o => o.activeInHierarchy && o.GetComponent<T>() != null).Select(o => o.GetComponent<T>()).ToArray();
	}

	/// <summary>Steps until the ball cast at it has hit the monster.</summary>
	static float HitOn(EnemyScript enemy)
	{
		float before = enemy.health;
		for (int i = 0; i < 30 && enemy.health == before; i++) Engine.Step();
		return before - enemy.health;
	}

	[Fact]
	public void ArrowKeysAndOnScreenArrowsMoveThePlayerFasterWithLight9()
	{
		StartLevel("fire", "ice", ",\"light9\":1");
		Transform player = GameObject.Find("Player").transform;
		// 20 a second, 30% more: 26 in the second held, 13 in the half second touched.
		Game.Key(KeyCode.LeftArrow, 30);
		Assert.Equal(-94, player.position.x, 2);
		Game.Touch("arrow_right", false, 14);
		Assert.Equal(-81, player.position.x, 2);
		Game.Stop();
	}

	[Fact]
	public void ECastsButtonASchoolAndASwipeOffItTheSpecialFor15Mana()
	{
		StatsScript stats = StartLevel("fire", "ice");
		EnemyScript enemy = Dirko(-68, 0.8f);
		Game.Key(KeyCode.E, 1);
		FireBallScript ball = Active<FireBallScript>().Single();
		Assert.False(ball.special);
		Assert.Equal(6, HitOn(enemy));
		// Its two burn ticks of 1 and the dirko of 8 is dead.
		Engine.Run(1.1f);
		Assert.True(enemy.is_dead);
		Assert.Equal(1, stats.nbr_spell);

		Game.Touch("ButtonA", true, 1);
		Assert.Single(Active<FireBallScript>(), b => b.special && b.ready);
		Assert.Equal(1, stats.nbr_special);
		Engine.Run(0.1f);
		Assert.InRange(int.Parse(Game.Text("label_mana").Split('/')[0]), 85, 87);
		// Mana left under 15: the swipe casts nothing and the mana label pulses.
		GameObject.Find("life_mana").SendMessage("modif_mana", -80);
		Game.Touch("ButtonA", true, 1);
		Assert.Equal(1, stats.nbr_special);
		Assert.True(GameObject.Find("label_mana").GetComponent<TweenColor>().enabled);
		Game.Stop();
	}

	[Fact]
	public void ACastOnOneButtonStopsTheOtherForItsFireRate()
	{
		StartLevel("fire", "ice");
		// E casts button A's fire; the ice of button B, touched at once, waits 0.4 s.
		Game.Key(KeyCode.E, 1);
		Assert.Single(Active<FireBallScript>());
		Game.Touch("ButtonB", false, 6);
		Assert.Empty(Active<IceBallScript>());
		// A touch that stays on the button casts a plain ball, not the special.
		Game.Touch("ButtonB", false, 6);
		Assert.False(Active<IceBallScript>().Single().special);
		Game.Stop();
	}

	[Theory]
	[InlineData("fire")]
	[InlineData("ice")]
	[InlineData("rock")]
	[InlineData("energy")]
	[InlineData("light")]
	[InlineData("shadow")]
	public void EachSchoolHitsTheMonstersAroundWithItsEffect(string school)
	{
		StartLevel(school, school == "ice" ? "fire" : "ice");
		EnemyScript struck = Dirko(-68, 14), near = Dirko(-65, 14);
		Game.Key(KeyCode.E, 1);
		// Power level 1 adds 1.5 to the ball's damage, counted whole: 5 fire, 50 earth, 10 the others.
		Assert.Equal(school == "fire" ? 6 : school == "rock" ? 51 : 11, HitOn(struck));
		Assert.Equal(struck.health, near.health);
		if (school == "fire")
		{
			Engine.Run(1.1f);
			Assert.Equal(132, struck.health);
		}
		if (school == "ice")
		{
			FrostEnemyScript frost = struck.GetComponentInChildren<FrostEnemyScript>();
			Assert.Same(frost.materials[2], frost.GetComponent<Renderer>().sharedMaterial);
		}
		if (school == "energy")
		{
			Assert.Equal(0, struck.GetComponentInChildren<Animator>().speed);
			Assert.Equal(1, near.GetComponentInChildren<Animator>().speed);
		}
		if (school == "light")
		{
			Assert.Equal(5.75f, struck.damage_mark, 3);
			Assert.Equal(0, near.damage_mark);
		}
		if (school == "shadow")
		{
			// Weakened by 25%: the next ball's 11.5 deals 14.
			Engine.Run(0.4f);
			Game.Key(KeyCode.E, 1);
			Assert.Equal(14, HitOn(struck));
			Assert.Equal(118, near.health);
		}
		Game.Stop();
	}

	[Fact]
	public void OneBallHittingThreeMonstersCountsADoubleAndATripleHit()
	{
		StatsScript stats = StartLevel("rock", "ice");
		// Two single hits a second apart are no double hit.
		EnemyScript lone = Dirko(-68, 14);
		for (int i = 0; i < 2; i++)
		{
			Game.Key(KeyCode.E, 1);
			HitOn(lone);
			Engine.Run(1);
		}
		Assert.Equal(0, stats.nbr_double_hit);
		lone.receiveDamage(1000);
		Engine.Run(0.3f);
		Dirko(-70, 14);
		Dirko(-66, 14);
		EnemyScript struck = Dirko(-68, 14);
		Game.Key(KeyCode.E, 1);
		HitOn(struck);
		Engine.Run(0.3f);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { stats.nbr_double_hit, stats.nbr_triple_hit, stats.nbr_quadra_hit });
		Game.Stop();
	}

	[Fact]
	public void CritRollGoesUpWithTheCriticalLevelAndIceAndEnergy8()
	{
		int Crits(string ints)
		{
			StartLevel("fire", "ice", ints);
			FireBallScript[] pool = Engine.all.Where(o => o.name == "fireBall(Clone)").Take(20).Select(o => o.GetComponent<FireBallScript>()).ToArray();
			int crits = 0;
			foreach (FireBallScript ball in pool)
			{
				Game.Key(KeyCode.E, 1);
				crits += ball.crit ? 1 : 0;
				Engine.Run(0.4f);
			}
			Game.Stop();
			return crits;
		}
		// A roll of 0 to 100 crits up to 10 + 10 + the level, and 10 more for each upgrade.
		Assert.InRange(Crits(",\"lvl_critical\":60"), 1, 19);
		Assert.Equal(20, Crits(",\"lvl_critical\":60,\"ice8\":1,\"energy8\":1"));
	}

	[Fact]
	public void KillsLeaveTheirSchoolsTreeEffects()
	{
		// Fire 0: the kill's explosion hits the monsters around for a quarter of 20. Ice 0: a
		// frost area where the monster fell.
		StartLevel("fire", "ice", NoCrit + ",\"lvl_power\":10,\"fire0\":1,\"ice0\":1");
		EnemyScript near = Dirko(-65, 14), victim = Dirko(-68, 1);
		Game.Key(KeyCode.E, 1);
		HitOn(victim);
		Assert.Equal(140 - 20 - 5, near.health);
		Engine.Run(0.4f);
		Dirko(-68, 1);
		Game.Touch("ButtonB", false, 8);
		Assert.Single(Active<FrostAreaScript>());
		Game.Stop();

		// Rock 0: a small wall where the monster fell. Ice 1: an ice cube.
		StartLevel("rock", "ice", NoCrit + ",\"rock0\":1,\"ice1\":1");
		victim = Dirko(-68, 1);
		Game.Key(KeyCode.E, 1);
		HitOn(victim);
		Assert.Equal(victim.transform.position, Active<SmallWallScript>().Single().transform.position);
		Engine.Run(0.4f);
		Dirko(-60, 1);
		Game.Touch("arrow_right", false, 11);
		Game.Touch("ButtonB", false, 8);
		Assert.Single(Active<IceCubeScript>());
		Game.Stop();
	}

	[Fact]
	public void ARockKillRaisesAShieldThatAddsDamageAndHalvesAHit()
	{
		StartLevel("rock", "ice", NoCrit + ",\"rock1\":1,\"rock9\":1");
		ShieldScript shield = Game.Find<ShieldScript>("Player");
		EnemyScript victim = Dirko(-68, 1);
		Game.Key(KeyCode.E, 1);
		HitOn(victim);
		Assert.Equal(1, shield.count_active());
		Engine.Run(0.4f);
		Game.Key(KeyCode.E, 1);
		// 51.5, 10% more for the shield worn.
		Assert.Equal(56.65f, Active<EarthBallScript>().Single(b => b.ready).damage, 3);
		Game.Find<LifeCharScript>("Player").hit(20, false, false);
		Assert.Equal("90/100", Game.Text("label_life"));
		Assert.Equal(0, shield.count_active());
		Game.Stop();
	}

	[Fact]
	public void TimedBoostsOfKillsLastThreeSecondsWithoutCompounding()
	{
		StartLevel("fire", "light", NoCrit + ",\"lvl_power\":10,\"fire1\":1,\"light1\":1,\"light9\":1");
		GameSettingsScript settings = Game.Find<GameSettingsScript>("__GameSettings");
		CharacterScript player = Game.Find<CharacterScript>("Player");
		// Fire 1: two kills at once give one power level.
		Dirko(-66, 1);
		EnemyScript victim = Dirko(-68, 1);
		Game.Key(KeyCode.E, 1);
		HitOn(victim);
		Assert.Equal(1, settings.player_bonus_damage);
		// Light 1: two kills at once make the player 50% faster, once, on light 9's 30% more.
		Engine.Run(0.4f);
		Dirko(-66, 1);
		victim = Dirko(-68, 1);
		Game.Touch("ButtonB", false, 1);
		HitOn(victim);
		Assert.Equal(39, player.speed, 3);
		Engine.Run(3.1f);
		Assert.Equal(0, settings.player_bonus_damage);
		Assert.Equal(26, player.speed, 3);
		Game.Stop();
	}

	[Theory]
	[InlineData("fire", ",\"fire8\":1")]
	[InlineData("ice", ",\"ice2\":1")]
	public void FireAndIceTreesWidenTheirBlastsBy30Percent(string school, string upgrade)
	{
		StartLevel(school, school == "ice" ? "fire" : "ice", NoCrit + upgrade);
		EnemyScript struck = Dirko(-68, 14), far = Dirko(-62, 14);
		Game.Key(KeyCode.E, 1);
		HitOn(struck);
		Assert.Equal(struck.health, far.health);
		Game.Stop();
	}

	[Fact]
	public void EachFreezeCutsAThirdOnceForItsOwnTimeAndGivesItBackOnTheCarryingSlow()
	{
		// Ice 4: monsters above half life are frozen 2 s half as long again, each 3 s.
		StartLevel("ice", "fire", NoCrit + ",\"ice4\":1,\"mana_stone_slow_level\":2");
		EnemyScript first = Dirko(-68, 14), second = Dirko(-66, 14);
		Game.Key(KeyCode.E, 1);
		HitOn(first);
		Engine.Run(3.1f);
		foreach (EnemyScript enemy in new[] { first, second })
		{
			FrostEnemyScript frost = enemy.GetComponentInChildren<FrostEnemyScript>();
			Assert.Same(frost.materials[0], frost.GetComponent<Renderer>().sharedMaterial);
		}

		// A monster of speed 6 held in place, frozen, then carrying a stone (slow level 2: 10%),
		// frozen again 1 s later.
		first.save_speed = first.speed = 6;
		first.immobile = true;
		Game.Key(KeyCode.E, 1);
		HitOn(first);
		Assert.Equal(4, first.speed, 3);
		Engine.Run(1);
		first.back_to_portal();
		Game.Key(KeyCode.E, 1);
		HitOn(first);
		Assert.Equal(3.6f, first.speed, 3);
		Engine.Run(2.2f);
		Assert.Equal(3.6f, first.speed, 3);
		Engine.Run(1);
		Assert.Equal(5.4f, first.speed, 3);
		Game.Stop();
	}

	[Fact]
	public void Rock3RaisesTheSameSpecialWallHalfAsBigAgainEachTimeItsBallComesRound()
	{
		StartLevel("rock", "ice", NoCrit + ",\"rock3\":1");
		Game.Touch("ButtonA", true, 1);
		Transform wall = Active<EarthSpecialScript>().Single().transform.parent;
		// The pool of 20 balls comes round to the first one.
		for (int i = 0; i < 19; i++)
		{
			Engine.Run(0.4f);
			Game.Key(KeyCode.E, 1);
		}
		Engine.Run(2);
		Game.Touch("ButtonA", true, 1);
		Assert.Same(wall, Active<EarthSpecialScript>().Single().transform.parent);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), wall.localScale);
		Game.Stop();
	}

	[Fact]
	public void HoldingSpaceFiresArrowsFromTheBowOnePerFireRate()
	{
		StartLevel("fire", "ice");
		Game.Key(KeyCode.Space, 31);
		GameObject[] arrows = Engine.all.Where(o => o.name == "arrow(Clone)").ToArray();
		Assert.Equal(4, arrows.Length);
		// The Bow is at the arm, 1 up and 2 ahead of the player.
		Assert.All(arrows, a => Assert.Equal(new Vector3(-68, 1, 12), a.transform.position));
		Game.Stop();
	}
}

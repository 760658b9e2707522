/*
 * Tests the ultimates of the level's button W, each cast by the pair of schools saved or picked in
 * the menu. Each test starts a profile past the tutorial at level 20, places a standing 140-health
 * dirko in reach, presses W or E and steps game time. It then reads the damage, the monster's
 * state and the cooldown and mana labels. Mana() parses the current value from the mana label's
 * "current/max" text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's ultimates: button W casts the chosen pair's one, for 70 mana, once a cooldown.</summary>
public class UltimateTests
{
	/// <summary>A dirko of 140 health standing at the crystals, 2 right of the player's line.</summary>
	static EnemyScript Dirko()
	{
		// Mob 0 of the portal, given the first spawn point that the "back" effect returns it to.
		PortalScript portal = Game.Find<PortalScript>("Portal");
		EnemyScript enemy = (Object.Instantiate(portal.mobs[0]) as GameObject).GetComponent<EnemyScript>();
		enemy.transform.position = new Vector3(-66, 0, 35);
		enemy.spawn = portal.spawn[0];
		enemy.multi_health = 14;
		// One frame runs before the monster is held in place, so it moves no further after that.
		Engine.Step();
		enemy.immobile = true;
		return enemy;
	}

	static int Mana() { return int.Parse(Game.Find<UILabel>("label_mana").text.Split('/')[0]); }

	[Fact]
	public void ThePairPickedInTheMenuCastsItsUltimateWithWOnceACooldownFor70Mana()
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1,\"lvl\":20}}");
		Game.Start(prefs);
		Game.Press("Button_play");
		Game.Press("Button_normal");
		Engine.Run(1);
		Game.Press("Button_spells");
		Engine.Run(1);
		Game.Press("Button_light");
		Game.Press("Button_rock");
		Game.Press("Button_confirm");
		Game.Press("Button_start");
		Engine.Run(0.5f);
		StatsScript stats = Game.Find<StatsScript>("__Stats");
		UILabel cooldown = Game.Find<UILabel>("cooldown_spell3");
		EnemyScript enemy = Dirko();
		Assert.False(cooldown.enabled);

		// Light + earth: the portal of light hits and sends the monster back to its spawn.
		Game.Key(KeyCode.W);
		// Slot 11 of the combo counts counts casts of light and earth's ultimate.
		Assert.Equal(1, stats.combo[11]);
		Assert.True(cooldown.enabled);
		Assert.Equal("15", cooldown.text);
		Engine.Run(0.6f);
		// From full mana, 70 spent leaves 30, and up to 7 more comes back in 0.6 s.
		Assert.InRange(Mana(), 30, 37);
		// The portal takes 25 from 140, leaving 115, and a crit doubles that to 50, leaving 90.
		Assert.Equal(Game.Find<ButtonWScript>("ButtonW").projectile.GetComponent<PortalLightEarthScript>().crit ? 90 : 115, enemy.health);
		Assert.Equal(enemy.spawn.position, enemy.transform.position);
		// A second W during the cooldown casts nothing and costs nothing.
		Engine.Run(0.5f);
		int mana = Mana();
		Game.Key(KeyCode.W);
		Assert.Equal(1, stats.combo[11]);
		// The refused cast costs nothing; regeneration may still add a point.
		Assert.InRange(Mana(), mana, mana + 1);
		Assert.Equal("14", cooldown.text);
		// Each second's tick starts on the frame after the last one ends.
		Engine.Run(13.6f);
		// The label counts down 15 to 1, then hides one second later.
		Assert.Equal("1", cooldown.text);
		Engine.Run(1);
		Assert.False(cooldown.enabled);

		// Ready again, but under 70 mana: nothing, and the mana label pulses.
		GameObject.Find("life_mana").SendMessage("modif_mana", -40);
		Game.Key(KeyCode.W);
		Assert.Equal(1, stats.combo[11]);
		Assert.True(Game.Find<TweenColor>("label_mana").enabled);
		GameObject.Find("life_mana").SendMessage("modif_mana", 10);
		Game.Key(KeyCode.W);
		Assert.Equal(2, stats.combo[11]);
		Assert.Equal(2, stats.stats_get_value(StatsScript.Value.nbr_combo));
		Game.Stop();
	}

	[Theory]
	[InlineData("fire", "ice", 1.5f, 45, "frost")]
	[InlineData("fire", "rock", 0.9f, 20, "")]
	[InlineData("fire", "energy", 0.5f, 35, "stun")]
	[InlineData("fire", "shadow", 0.6f, 15, "weak12")]
	[InlineData("fire", "light", 0.5f, 65, "mark")]
	[InlineData("rock", "ice", 1.5f, 55, "frost")]
	[InlineData("energy", "ice", 0.5f, 15, "frost")]
	[InlineData("shadow", "ice", 2, 35, "frost weak15")]
	[InlineData("light", "ice", 1.1f, 20, "frost mark")]
	[InlineData("energy", "rock", 1.1f, 20, "taunt stun")]
	[InlineData("shadow", "rock", 0.6f, 15, "weak12")]
	[InlineData("light", "rock", 0.6f, 25, "back")]
	[InlineData("shadow", "energy", 1, 35, "stun weak15")]
	[InlineData("light", "energy", 0.6f, 20, "stun")]
	[InlineData("light", "shadow", 0.6f, 15, "pull")]
	public void EachUltimateReachesAMonsterAheadWithItsEffectThenEnds(string spell1, string spell2, float seconds, int loss, string effects)
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1,\"lvl\":20},\"strings\":{\"spell_1\":\"" + spell1 + "\",\"spell_2\":\"" + spell2 + "\"}}");
		Game.Start(prefs);
		Engine.LoadLevel("loadinscreen");
		Engine.Run(0.5f);
		EnemyScript enemy = Dirko();
		Game.Key(KeyCode.W);
		GameObject ultimate = Game.Find<ButtonWScript>("ButtonW").projectile;
		// A crit, rolled at each cast, doubles the hits of those that have one.
		MonoBehaviour script = ultimate.GetComponents<MonoBehaviour>()[0];
		// GetField returns null for ultimates with no public crit field, and their loss is never
		// doubled.
		System.Reflection.FieldInfo crit = script.GetType().GetField("crit");
		// The table's time for each pair, less two frames of 1/30 s, is when the hit and its
		// effects are checked.
		Engine.Run(seconds - 2 / 30f);
		Assert.Equal(crit != null && (bool)crit.GetValue(script) ? 2 * loss : loss, 140 - enemy.health);
		foreach (string effect in effects.Split(' '))
		{
			if (effect == "frost")
				Assert.Equal(4, enemy.speed);
			if (effect == "stun")
				Assert.Equal(0, enemy.GetComponentInChildren<Animator>().speed);
			if (effect == "mark")
				Assert.True(enemy.damage_mark > 0);
			if (effect.StartsWith("weak"))
			{
				float health = enemy.health;
				// Weakness makes 10 damage take 12 or 15, as written after "weak".
				enemy.receiveDamage(10);
				Assert.Equal(int.Parse(effect.Substring(4)), health - enemy.health);
			}
			if (effect == "taunt")
				Assert.True(enemy.is_taunt && enemy.target == ultimate);
			if (effect == "back")
				Assert.Equal(enemy.spawn.position, enemy.transform.position);
			if (effect == "pull")
				Assert.InRange(enemy.transform.position.x, -68, -67);
		}
		// The checks end 6.5 s after the cast, by which time the ultimate is inactive and any
		// taunt has ended.
		Engine.Run(6.5f - seconds);
		Assert.False(ultimate.activeSelf);
		if (effects.Contains("taunt"))
			Assert.False(enemy.is_taunt);
		Game.Stop();
	}

	[Fact]
	public void AnEarthCritWithRock7TauntsTheMonstersAroundItsMonsterForFiveSeconds()
	{
		string prefs = Game.NewPrefs();
		// A critical level of 90 makes the earth ball crit, which rock 7 needs for its taunt.
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1,\"lvl\":20,\"lvl_critical\":90,\"rock7\":1},\"strings\":{\"spell_1\":\"rock\",\"spell_2\":\"ice\"}}");
		Game.Start(prefs);
		Engine.LoadLevel("loadinscreen");
		Engine.Run(0.5f);
		EnemyScript struck = Dirko(), near = Dirko(), far = Dirko();
		// The near monster is 4 from the struck one, close enough to be taunted; the far one is 10
		// away and is not.
		struck.transform.position = new Vector3(-68, 0, 25);
		near.transform.position = new Vector3(-64, 0, 25);
		far.transform.position = new Vector3(-58, 0, 25);
		// The target before the taunt, which the near monster goes back to when it ends.
		GameObject crystal = near.target;
		Game.Key(KeyCode.E);
		Engine.Run(0.3f);
		// The first active TrapScript is the taunt left where the struck monster stood.
		TrapScript taunt = Engine.all.First(o => o.activeInHierarchy && o.GetComponent<TrapScript>() != null).GetComponent<TrapScript>();
		Assert.Equal(struck.transform.position, taunt.transform.position);
		Assert.True(struck.is_taunt && near.is_taunt && near.target == taunt.gameObject);
		Assert.False(far.is_taunt);
		Engine.Run(5);
		Assert.False(near.is_taunt);
		Assert.Same(crystal, near.target);
		Assert.False(taunt.gameObject.activeSelf);
		Game.Stop();
	}
}

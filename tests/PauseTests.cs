/*
 * Runs the game level on a saved profile to check enemy bolts, player life, the pause panel with
 * its quests and ad banner, and the way home to the menu. StartLevel writes the profile, starts
 * the game and loads "loadinscreen" directly, without going through the menu. Shooter builds on
 * it: it stops the portal and takes control of one vaudo's position, movement and hit chance, so
 * bolt behaviour depends only on where objects are placed. Tests move objects or the player by
 * hand and advance frames with Engine.Step or Engine.Run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's enemy bolts and the player's life, the pause with its quests and banner, home.</summary>
public class PauseTests
{
	/// <summary>A profile past the tutorial with these saved values, the menu, then the level.</summary>
	static void StartLevel(string ints)
	{
		string prefs = Game.NewPrefs();
		File.WriteAllText(prefs, "{\"ints\":{\"tuto\":1" + ints + "},\"strings\":{}}");
		Game.Start(prefs);
		// Loading the level straight after Game.Start skips the menu, so the settings loaded from
		// the profile carry into the level.
		Engine.LoadLevel("loadinscreen");
		Engine.Step();
	}

	/// <summary>On wave 3 (spawns held 5 s), the portal stopped and one vaudo sent, held where it
	/// is put, facing the player, sure to shoot when it may.</summary>
	static AttackScript Shooter(Vector3 at)
	{
		StartLevel(",\"wave\":3");
		PortalScript portal = Game.Find<PortalScript>("Portal");
		// Disabling the portal stops further spawns, so only monsters the test activates by hand
		// take part.
		portal.enabled = false;
		GameObject vaudo = Engine.all.First(o => o.name == "vaudo(Clone)");
		portal.active_monster_normal_rush(vaudo, 2);
		// With EnemyScript off the vaudo stays where it is put, so only AttackScript decides
		// whether it fires.
		vaudo.GetComponent<EnemyScript>().enabled = false;
		vaudo.transform.position = at;
		vaudo.transform.rotation = Quaternion.Euler(0, 180, 0);
		AttackScript attack = vaudo.GetComponent<AttackScript>();
		attack.chance_to_hit = 100;
		return attack;
	}

	[Fact]
	public void VaudoInTheFireAreaShootsAndTheHitShowsOnScreen()
	{
		StartLevel(",\"wave\":3");
		// The loop waits up to 1800 steps for the first hit. One bolt takes 10 from a life of 100.
		for (int i = 0; i < 30 * 60 && Game.Text("label_life") == "100/100"; i++) Engine.Step();
		Assert.Equal("90/100", Game.Text("label_life"));
		AttackScript shooter = Engine.all.Select(o => o.GetComponent<AttackScript>()).First(a => a != null && a.is_fire);
		Assert.True(shooter.area_fire);
		LifeCharScript life = Game.Find<LifeCharScript>("Player");
		Assert.True(life.spraf_sprite.enabled || life.sprif_sprite.enabled);
		Engine.Run(1.1f);
		// The hit flash uses one of two sprites and is off again 1.1 s after the hit.
		Assert.False(life.spraf_sprite.enabled || life.sprif_sprite.enabled);
		Game.Stop();
	}

	[Fact]
	public void NoBoltOutsideTheFireAreaNorWithAMonsterInTheWay()
	{
		AttackScript attack = Shooter(new Vector3(-68, 0, 80));
		Engine.Run(3);
		// At z 80 the vaudo is outside the fire area, so no bolt is active after 3 s.
		Assert.False(attack.area_fire);
		Assert.False(attack.projectile.activeSelf);

		GameObject dirko = Engine.all.First(o => o.name == "dirko(Clone)");
		Game.Find<PortalScript>("Portal").active_monster_normal_rush(dirko, 0);
		dirko.GetComponent<EnemyScript>().enabled = false;
		dirko.transform.position = new Vector3(-68, 0, 30);
		attack.transform.position = new Vector3(-68, 0, 50);
		// Back inside the fire area, but with the held dirko placed on the same x line, area_fire
		// is true yet no bolt is fired. Deactivating the dirko lets a bolt go within 1.1 s.
		Engine.Run(3);
		Assert.True(attack.area_fire);
		Assert.False(attack.projectile.activeSelf);

		dirko.SetActive(false);
		Engine.Run(1.1f);
		Assert.True(attack.projectile.activeSelf);
		Game.Stop();
	}

	[Fact]
	public void MissedBoltIsCountedAsAvoidedAndABoltHitsOnlyOnce()
	{
		AttackScript attack = Shooter(new Vector3(-68, 0, 50));
		StatsScript stats = Game.Find<StatsScript>("__Stats");
		Transform player = GameObject.Find("Player").transform;
		while (!attack.projectile.activeSelf) Engine.Step();
		// Moving the player 10 units aside once the bolt is in flight makes it miss: it is counted
		// in avoid_projectiles and life stays full.
		player.position += new Vector3(10, 0, 0);
		Engine.Run(4.1f);
		Assert.Equal(1, stats.avoid_projectiles);
		Assert.Equal("100/100", Game.Text("label_life"));

		player.position -= new Vector3(10, 0, 0);
		for (int i = 0; i < 30 * 20 && Game.Text("label_life") == "100/100"; i++) Engine.Step();
		// After the hit lands, the player steps out for one frame and back. A life of 90 after one
		// more second shows the bolt dealt its 10 only once.
		player.position += new Vector3(10, 0, 0);
		Engine.Step();
		player.position -= new Vector3(10, 0, 0);
		Engine.Run(1);
		Assert.Equal("90/100", Game.Text("label_life"));
		Game.Stop();
	}

	[Fact]
	public void EarthShieldHalvesOneHit()
	{
		StartLevel("");
		GameObject.Find("Player").GetComponent<ShieldScript>().active_shield();
		LifeCharScript life = Game.Find<LifeCharScript>("Player");
		// With the earth shield up the first 25-point hit takes 12 off the 100, and the second
		// takes the full 25, so the shield covers one hit.
		life.hit(25, true, false);
		Assert.Equal("88/100", Game.Text("label_life"));
		life.hit(25, true, false);
		Assert.Equal("63/100", Game.Text("label_life"));
		Game.Stop();
	}

	[Fact]
	public void EscapePausesWithQuestsAndBannerResumesAndHomeGoesBackToTheWavePanelUnmuted()
	{
		StartLevel(",\"son_mute\":1");
		// A saved son_mute of 1 sets the volume to 0 as soon as the level starts.
		Assert.Equal(0, AudioListener.volume);
		Game.Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Kill 10 monsters (0/10)", Game.Text("pause_quest_1"));
		Assert.Equal("End 3 waves with full life (0/3)", Game.Text("pause_quest_3"));
		Assert.True(AdMobUnityPlugin.Shown);
		Assert.Equal("BANNER", AdMobUnityPlugin.BannerType);
		// While paused the Interface is moved out to x 2000 and the spell 3 cooldown object is
		// gone. Both come back on resume.
		Assert.Equal(2000, GameObject.Find("Interface").transform.position.x);
		Assert.Null(GameObject.Find("cooldown_spell3"));
		Engine.Run(1);
		Assert.Equal(Vector3.zero, GameObject.Find("Panel_pause/Button_home").transform.position);

		Game.Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AdMobUnityPlugin.Shown);
		Assert.Equal(0, GameObject.Find("Interface").transform.position.x);
		Assert.NotNull(GameObject.Find("cooldown_spell3"));
		Engine.Run(1);
		// On resume the pause panel slides back up to a local y of 800 within a second.
		Assert.Equal(800, GameObject.Find("Panel_pause").transform.localPosition.y);

		Game.Press("Button_pause");
		Game.Press("Button_home");
		Assert.Equal("interface", Application.loadedLevelName, ignoreCase: true);
		Assert.NotNull(GameObject.Find("menu_wave"));
		// Going home reloads the menu on the wave panel, with the volume back to 1 even though the
		// profile is muted and the time scale back to 1.
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Time.timeScale);
		Game.Stop();
	}

	[Fact]
	public void PauseFreezesMonstersAndWaitsAndResumeRestoresThem()
	{
		StartLevel(",\"wave\":3");
		// Six seconds passes the five-second spawn hold on wave 3, so at least one active enemy
		// exists.
		Engine.Run(6);
		Transform monster = Engine.all.First(o => o.activeInHierarchy && o.tag == "Enemy").transform;
		LifeCharScript life = Game.Find<LifeCharScript>("Player");
		life.hit(10, true, false);
		Game.Press("Button_pause");
		Vector3 at = monster.position;
		float time = Time.time;
		Engine.Run(2);
		Assert.Equal(at, monster.position);
		// While paused, Time.time does not advance and the monster does not move. The hit flash
		// stays on and only clears once play resumes.
		Assert.Equal(time, Time.time);
		Assert.True(life.spraf_sprite.enabled || life.sprif_sprite.enabled);
		Game.Press("Button_pause");
		Engine.Run(1);
		Assert.NotEqual(at, monster.position);
		Assert.False(life.spraf_sprite.enabled || life.sprif_sprite.enabled);
		Game.Stop();
	}

	[Fact]
	public void NoBannerOnANarrowScreenNorWithAdsOff()
	{
		foreach (bool narrow in new[] { true, false })
		{
			// HideAds resets the plugin's shown state left over from an earlier start, so each
			// pass checks its own pause.
			AdMobUnityPlugin.HideAds();
			Screen.width = narrow ? 640 : 1280;
			StartLevel(narrow ? "" : ",\"aff_ads\":0");
			Game.Key(KeyCode.Escape);
			// The width is put back after the pause so later starts see the wide screen. In the
			// wide pass, aff_ads set to 0 alone keeps the banner hidden.
			Screen.width = 1280;
			Assert.Equal(0, Time.timeScale);
			Assert.False(AdMobUnityPlugin.Shown);
			Game.Stop();
		}
	}
}

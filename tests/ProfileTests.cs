/*
 * Checks that a fresh profile loads its defaults, that changed values survive a stop and restart,
 * and that player_game counts launches. It also checks that loading the menu scene leaves exactly
 * one settings object, the same one as before, with its values kept.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void ProfileLoadsDefaultsSurvivesRestartCountsLaunchesAndKeepsOneCopy()
	{
		string prefs = Game.NewPrefs();
		Game.Start(prefs);
		GameSettingsScript settings = Game.Find<GameSettingsScript>("__GameSettings");
		Assert.Equal(1, settings.player_level);
		Assert.Equal(1, settings.player_wave);
		Assert.Equal(0, settings.player_gold);
		Assert.Equal("Nemo", settings.player_pseudo);
		Assert.Equal(1, settings.player_game);
		settings.player_gold = 250;
		settings.player_pseudo = "Merlin";
		Game.Stop();

		Game.Start(prefs);
		settings = Game.Find<GameSettingsScript>("__GameSettings");
		Assert.Equal(250, settings.player_gold);
		Assert.Equal("Merlin", settings.player_pseudo);
		Assert.Equal(2, settings.player_game);

		Engine.LoadLevel("interface");
		Engine.Step();
		// Searching all objects for the name, rather than calling GameObject.Find, catches a
		// second copy if the scene load created one alongside the object kept from the first
		// start.
		GameObject[] copies = System.Array.FindAll(System.Linq.Enumerable.ToArray(Engine.all), o => o.name == "__GameSettings");
		Assert.Single(copies);
		Assert.True(copies[0] == settings.gameObject);
		Assert.Equal(250, settings.player_gold);
		Assert.Equal(2, settings.player_game);
		Game.Stop();
	}
}

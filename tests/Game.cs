using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does: a fresh engine, a prefs file, the scenes by name, "interface" first.</summary>
static class Game
{
	/// <summary>No test's request leaves this machine: only a test that starts a loopback server sets http_proxy.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void NoProxy() { Environment.SetEnvironmentVariable("http_proxy", null); }

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"); }

	public static void Start(string prefs)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		PlayerPrefs.Open(prefs);
		foreach (var scene in Scenes.all) Engine.RegisterScene(scene.Key, scene.Value);
		Engine.LoadLevel("interface");
		Engine.Step();
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>Ends the run: the prefs are written as at quit, and no script threw.</summary>
	public static void Stop()
	{
		PlayerPrefs.Save();
		Assert.Empty(Engine.exceptions);
	}
}

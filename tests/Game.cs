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

	/// <summary>NGUI's press, as the player's `press`: OnPress(true), a frame, OnPress(false), a frame.</summary>
	public static void Press(string path)
	{
		GameObject go = GameObject.Find(path);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Engine.Step();
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	/// <summary>A key held for that many frames, then released for one, as the player's `key` and `hold`.</summary>
	public static void Key(KeyCode key, int frames = 1)
	{
		Input.hostKeys.Add(key);
		for (int i = 0; i < frames; i++) Engine.Step();
		Input.hostKeys.Remove(key);
		Engine.Step();
	}

	public static string Text(string name) { return Find<UILabel>(name).text; }

	/// <summary>A touch that begins on the button (and, for a swipe, moves off it), stays still for frames, then ends.</summary>
	public static void Touch(string button, bool swipe, int frames = 3)
	{
		Rect rect = Find<GUITexture>(button).GetScreenRect();
		Vector2 at = rect.center;
		Feed(at, TouchPhase.Began);
		if (swipe)
		{
			at.y += rect.height;
			Feed(at, TouchPhase.Moved);
		}
		for (int i = 0; i < frames; i++) Feed(at, TouchPhase.Stationary);
		Feed(at, TouchPhase.Ended);
		Input.hostTouches = new UnityEngine.Touch[0];
	}

	static void Feed(Vector2 at, TouchPhase phase)
	{
		Input.hostTouches = new[] { new UnityEngine.Touch { position = at, phase = phase } };
		Engine.Step();
	}

	/// <summary>Ends the run: the prefs are written as at quit, and no script threw.</summary>
	public static void Stop()
	{
		PlayerPrefs.Save();
		Assert.Empty(Engine.exceptions);
	}
}

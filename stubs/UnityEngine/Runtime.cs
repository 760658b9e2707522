// Stand-in for the rest of UnityEngine that the scripts touch: Time, Input (fed by the host),
// Screen, PlayerPrefs (kept in a file), Debug, Application, and the rendering, sound and effect
// parts, which record what they are told instead of drawing or playing it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Engine.frameLength; } }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];
		/// <summary>Set by the host: the keys down and the touches on the screen during the next frame.</summary>
		public static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		public static Touch[] hostTouches = new Touch[0];

		internal static void Reset() { held.Clear(); previous.Clear(); hostKeys.Clear(); hostTouches = touchList = new Touch[0]; }
		internal static void NextFrame()
		{
			previous = held;
			held = new HashSet<KeyCode>(hostKeys);
			touchList = hostTouches.ToArray();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		/// <summary>Host settings: the screen's size in pixels.</summary>
		public static int width = 1280, height = 720;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	/// <summary>Kept in a JSON file whose path the host sets, written at the end of a frame that changed it.</summary>
	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
		static Store store = new Store();
		static string path;
		static bool dirty;

		/// <summary>The host's part: reads the profile kept in that file (none yet: an empty one).</summary>
		public static void Open(string file)
		{
			path = file;
			dirty = false;
			store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return store.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { store.ints[key] = value; dirty = true; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return store.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { store.strings[key] = value; dirty = true; }
		public static void Save() { dirty = true; Flush(); }
		internal static void Flush()
		{
			if (!dirty || path == null) return;
			dirty = false;
			File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>Loads the level at the end of this frame, as the Unity player does.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quitRequested = true; PlayerPrefs.Flush(); }
	}

	// ---------- recorded, not drawn ----------

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = false; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float startWidth = 1, endWidth = 1;
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth = 1, endWidth = 1;
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float[] layerWeights = new float[4];
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetLayerWeight(int layer, float weight)
		{
			if (layer >= layerWeights.Length) Array.Resize(ref layerWeights, layer + 1);
			layerWeights[layer] = weight;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>The clips asked for, newest last (nothing is heard).</summary>
		public static readonly List<AudioClip> played = new List<AudioClip>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { played.Add(clip); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Engine.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	/// <summary>A flat picture on the screen: its transform's x and y place it in viewport units,
	/// pixelInset sizes and offsets it in pixels.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = pixelInset.width + s.x * Screen.width, h = pixelInset.height + s.y * Screen.height;
			return new Rect(p.x * Screen.width + pixelInset.x - s.x * Screen.width / 2, p.y * Screen.height + pixelInset.y - s.y * Screen.height / 2, w, h);
		}
		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition); }
	}

	/// <summary>An HTTP GET started at once through the http_proxy setting; with none set it fails at once.
	/// A coroutine that waits for it resumes on the next frame, which waits for the answer (a frame as long
	/// as the download), so game time does not run ahead of the network.</summary>
	public class WWW
	{
		volatile bool done;
		string body, failure;
		System.Threading.Tasks.Task request;

		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy)) { failure = "No proxy configured: the network is not reachable"; done = true; return; }
			request = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					var handler = new System.Net.Http.HttpClientHandler { Proxy = new System.Net.WebProxy(proxy), UseProxy = true };
					using (var client = new System.Net.Http.HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
					{
						var response = await client.GetAsync(url);
						body = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { failure = e.GetBaseException().Message; }
				done = true;
			});
		}

		internal void Finish() { if (request != null) request.Wait(); }
		public string text { get { return done ? body ?? "" : ""; } }
		public string error { get { return done ? failure : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
	}
}

// The Unity player's part for the game's scripts: it registers the game's scenes by name, starts on
// "interface", steps frames of fixed length and feeds input from commands read on standard input,
// and prints the screen's labels or an object's state (README.md lists the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Finger held after a touch or swipe command, or null when none is down. It stays down through
	/// wait commands, and any other command lifts it first.
	/// </summary>
	static Touch? touch;

	static int Main(string[] args)
	{
		string prefs = "prefs.json";
		// Each flag takes the word after it as its value, so a flag in last place is skipped. A
		// repeated flag's last value wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[i + 1];
			if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			if (args[i] == "--screen") Screen.width = int.Parse(args[i + 1]);
		}
		PlayerPrefs.Open(prefs);
		foreach (var scene in Scenes.all) Engine.RegisterScene(scene.Key, scene.Value);
		Engine.LoadLevel("interface");
		// Runs one frame so the first scene is live before the first command is read.
		Engine.Step();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			// A '#' anywhere starts a comment, so no argument can contain one.
			int hash = line.IndexOf('#');
			if (hash >= 0) line = line.Substring(0, hash);
			// At most three words: the command, the first argument, and the rest of the line kept
			// whole. For example, "type Box hello world" gives the text "hello world".
			string[] word = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			// A failing command prints its message after "! " and reading goes on, so one bad line
			// never ends the run.
			try { Run(word); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		PlayerPrefs.Save();
		return 0;
	}

	static void Run(string[] word)
	{
		string command = word[0], arg = word.Length > 1 ? word[1] : null;
		// The lift gets a frame of its own with phase Ended before this command acts.
		if (command != "wait" && touch.HasValue) EndTouch();
		switch (command)
		{
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			// Down for one frame, up the next. The name is parsed case-insensitively, once for
			// each use.
			case "key": Input.hostKeys.Add(Key(arg)); Engine.Step(); Input.hostKeys.Remove(Key(arg)); Engine.Step(); break;
			// Needs a third word for the seconds. Without one, word[2] throws and the loop reports
			// it.
			case "hold":
				Input.hostKeys.Add(Key(arg));
				Engine.Run(float.Parse(word[2], CultureInfo.InvariantCulture));
				Input.hostKeys.Remove(Key(arg));
				Engine.Step();
				break;
			case "press":
				GameObject target = Locate(arg);
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				Engine.Step();
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Engine.Step();
				break;
			case "touch":
			case "swipe":
				// The target must carry a GUITexture, and the touch starts at the centre of its
				// screen rect.
				Rect rect = Locate(arg).GetComponent<GUITexture>().GetScreenRect();
				touch = new Touch { position = rect.center, phase = TouchPhase.Began };
				Feed(TouchPhase.Began);
				if (command == "swipe")
				{
					Vector2 off = rect.center;
					// Moves the finger one rect height up if that stays on screen, else one height
					// down. For example, with y 100, height 40 and a screen height of 480, 160 <
					// 480 gives 160, which is 40 above the centre at 120. With y 450, 510 is not
					// below 480, so the result is 430, which is 40 below the centre at 470.
					off.y = rect.y + rect.height * 1.5f < Screen.height ? rect.y + rect.height * 1.5f : rect.y - rect.height / 2;
					touch = new Touch { position = off, phase = TouchPhase.Moved };
					Feed(TouchPhase.Moved);
				}
				Feed(TouchPhase.Stationary);
				break;
			case "type":
				UIInput input = Locate(arg).GetComponent<UIInput>();
				input.text = word.Length > 2 ? word[2] : "";
				input.Submit();
				Engine.Step();
				break;
			case "send":
				string[] rest = (word.Length > 2 ? word[2] : "").Split(new[] { ' ' }, 2);
				int number;
				// The rest splits into a method name and an optional value. A value that parses as
				// an int is sent as an int, otherwise as a string, and a missing value is sent as
				// null.
				object value = rest.Length < 2 ? null : int.TryParse(rest[1], out number) ? (object)number : rest[1];
				Locate(arg).SendMessage(rest[0], value);
				Engine.Step();
				break;
			case "show":
				foreach (GameObject go in Engine.all.ToArray())
					foreach (UILabel label in go.GetComponents<UILabel>())
						if (label.enabled && go.activeInHierarchy && Drawn(go)) Console.WriteLine(Path(go) + " = " + label.text);
				break;
			// Joins every word after the command, so a path may contain spaces.
			case "inspect": Inspect(Locate(string.Join(" ", word, 1, word.Length - 1))); break;
			case "load": Application.LoadLevel(arg); Engine.Step(); break;
			case "quit": Engine.quitRequested = true; break;
			default: Console.WriteLine("! unknown command " + command); break;
		}
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	/// <summary>
	/// Shows the phase for exactly one frame, then stores the touch as Stationary so later frames,
	/// such as those of a wait, see the finger held still at the same position.
	/// </summary>
	static void Feed(TouchPhase phase)
	{
		Touch t = touch.Value;
		t.phase = phase;
		touch = t;
		Input.hostTouches = new[] { t };
		Engine.Step();
		t.phase = TouchPhase.Stationary;
		touch = t;
		Input.hostTouches = new[] { t };
	}

	static void EndTouch()
	{
		Feed(TouchPhase.Ended);
		touch = null;
		Input.hostTouches = new Touch[0];
	}

	/// <summary>GameObject.Find's answer, else the object at that path from a root or of that name, active or not.</summary>
	static GameObject Locate(string path)
	{
		GameObject found = GameObject.Find(path);
		if (found != null) return found;
		// Splits at the first '/' into an object name and a path below it. "Panel/Button/Label"
		// looks for an object named "Panel", then Find("Button/Label") beneath it.
		string[] parts = path.Split(new[] { '/' }, 2);
		foreach (GameObject go in Engine.all.ToArray())
		{
			// The first match in Engine.all order wins.
			if (go.name != parts[0]) continue;
			if (parts.Length == 1) return go;
			Transform t = go.transform.Find(parts[1]);
			if (t != null) return t.gameObject;
		}
		throw new Exception("no object " + path);
	}

	/// <summary>NGUI draws no widget whose nearest UIPanel is disabled.</summary>
	static bool Drawn(GameObject go)
	{
		// The object's own UIPanel counts too. The nearest panel decides, and with no panel up to
		// the root the object is drawn.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<UIPanel>() != null) return t.GetComponent<UIPanel>().enabled;
		return true;
	}

	static string Path(GameObject go)
	{
		// Names from the root down, joined by '/', which is the form Locate resolves.
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	static void Inspect(GameObject go)
	{
		Console.WriteLine(Path(go) + ": active " + go.activeSelf + " (in hierarchy " + go.activeInHierarchy + "), position " + go.transform.position + ", rotation " + go.transform.eulerAngles + ", tag " + go.tag + ", layer " + go.layer);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			Console.WriteLine("  " + c.GetType().Name + (c is Behaviour ? (((Behaviour)c).enabled ? "" : " (disabled)") : ""));
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				Console.WriteLine("    " + f.Name + " = " + Show(f.GetValue(c)));
			// Only properties declared by the component's own class in the game's or NGUI's
			// assemblies are listed, so engine properties are left out.
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (p.CanRead && p.GetIndexParameters().Length == 0 && new[] { "Assembly-CSharp", "NGUI" }.Contains(p.DeclaringType.Assembly.GetName().Name))
				{
					string shown;
					// A throwing getter prints its innermost exception's type in parentheses, and
					// the listing goes on.
					try { shown = Show(p.GetValue(c)); } catch (Exception e) { shown = "(" + e.GetBaseException().GetType().Name + ")"; }
					Console.WriteLine("    " + p.Name + " = " + shown);
				}
		}
	}

	static string Show(object value)
	{
		// A destroyed engine object tests false, so it prints "null" like a real null. Arrays are
		// shown recursively.
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Show)) + "]";
		return value == null ? "null" : value.ToString();
	}
}

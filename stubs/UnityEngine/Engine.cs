// Stand-in for the Unity player's runtime: the scene's objects, activation and life-cycle messages
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), frames of fixed
// length, coroutines, SendMessage by reflection, Instantiate's deep copy, Destroy at the end of the
// frame, DontDestroyOnLoad and level loading. The host (the console player, the tests) registers the
// game's scene builders by name and steps frames; it is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Every live object, in creation order (GameObject.Find relies on it).</summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static string pendingLevel;
		/// <summary>While a scene is built, activation waits: then every object of it is active before the first Awake, as in a loaded scene.</summary>
		internal static bool loading;

		/// <summary>The length of one frame in seconds, before Time.timeScale.</summary>
		public static float frameLength = 1f / 30f;
		public static int frameCount { get; private set; }
		public static bool quitRequested { get; set; }
		public static string loadedLevel { get; private set; }
		/// <summary>Exceptions thrown by the game's code: logged as Unity logs them, kept for the host.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Forgets every object and all engine state: a fresh player.</summary>
		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); exceptions.Clear();
			Physics.Reset(); Input.Reset();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; frameCount = 0;
			pendingLevel = null; loadedLevel = null; quitRequested = false; AudioListener.volume = 1;
		}

		/// <summary>Every live object in creation order, for the host.</summary>
		public static IReadOnlyList<GameObject> all { get { return objects; } }
		public static IEnumerable<GameObject> roots { get { return objects.Where(o => o.transform.parent == null).ToArray(); } }

		// ---------- scenes ----------

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void LoadLevel(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
			pendingLevel = null;
			foreach (GameObject root in roots) if (!root.persistent) DestroyNow(root);
			Physics.Reset();
			loadedLevel = name;
			loading = true;
			try { Guard(build); }
			finally { loading = false; }
			foreach (GameObject root in roots) if (root.activeInHierarchy) Activate(root);
		}

		// ---------- frames ----------

		public static void Step()
		{
			frameCount++;
			Time.deltaTime = frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			RunStarts();
			// FixedUpdate runs exactly once a frame here, with Time.deltaTime at the frame's
			// length; Unity runs it zero or more times a frame on its own fixed timestep, where
			// Time.deltaTime reads as Time.fixedDeltaTime.
			ForEachBehaviour("FixedUpdate");
			RunStarts();
			ForEachBehaviour("Update");
			ResumeCoroutines(false);
			ForEachBehaviour("LateUpdate");
			Physics.Simulate();
			ResumeCoroutines(true);
			foreach (var d in destroys.ToArray())
				if (d.Key <= Time.time) { destroys.Remove(d); DestroyNow(d.Value); }
			if (pendingLevel != null) LoadLevel(pendingLevel);
			PlayerPrefs.Flush();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameLength);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.started || !Live(b)) continue;
				b.started = true;
				Call(b, "Start", null);
			}
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void ForEachBehaviour(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b)) Call(b, message, null);
		}

		// ---------- messages ----------

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		static MethodInfo Pick(MethodInfo[] methods, object arg, out object[] args)
		{
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { args = new[] { arg }; return m; }
			}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
			args = null;
			return null;
		}

		/// <summary>Calls a message method if the behaviour has one; a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			object[] args;
			MethodInfo m = Pick(Methods(b.GetType(), name), arg, out args);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Guard(Action a)
		{
			try { a(); } catch (Exception e) { Report(e); }
		}

		internal static bool SendMessage(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Call((MonoBehaviour)c, name, arg);
			return received;
		}

		// ---------- activation ----------

		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				behaviours.Add(b);
				Call(b, "Awake", null);
			}
			Notify(b);
		}

		/// <summary>Sends OnEnable or OnDisable when the behaviour's live state differs from the last one sent.</summary>
		static void Notify(MonoBehaviour b)
		{
			bool live = b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
			if (live == b.notifiedEnabled) return;
			b.notifiedEnabled = live;
			if (!live) StopCoroutinesIfInactive(b);
			Call(b, live ? "OnEnable" : "OnDisable", null);
		}

		static void StopCoroutinesIfInactive(MonoBehaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) StopCoroutines(b, null);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (loading) return;
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				Wake(c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeFlag && !child.destroyed) Deactivate(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.awoken) continue;
				StopCoroutines(b, null);
				Notify(b);
			}
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) Notify(b);
		}

		internal static Component AddComponentSilently(GameObject go, Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.owner = go;
			go.components.Add(c);
			return c;
		}

		// ---------- finding ----------

		internal static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool fromRoot = name.StartsWith("/");
			path = path.Where(p => p.Length > 0).ToArray();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == path[i];
				}
				if (ok && (!fromRoot || t.parent == null)) return go;
			}
			return null;
		}

		internal static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined simply finds nothing in this stub, unlike Unity, which
			// throws for a tag missing from the tag list.
			foreach (GameObject go in objects) if (!go.destroyed && go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null || !owner.gameObject.activeInHierarchy)
			{
				if (routine != null) Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object arg)
		{
			MethodInfo m = Methods(owner.GetType(), name).FirstOrDefault(x => typeof(IEnumerator).IsAssignableFrom(x.ReturnType));
			if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			if (!owner.gameObject.activeInHierarchy) return StartCoroutine(owner, (IEnumerator)null, name);
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(owner, m.GetParameters().Length == 1 ? new[] { arg } : new object[0]); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
			return StartCoroutine(owner, routine, name);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitingFor = y;
				co.yieldedFrame = frameCount;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds - 1e-4;
				return;
			}
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitingFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.yieldedFrame >= frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) ((WWW)w).Finish();
			return true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		// ---------- instantiate ----------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneObjects(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			clone.transform.localScale = source.transform.lossyScale;
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (clone.activeFlag && !loading) Activate(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.activeFlag = source.activeFlag;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) map[c] = AddComponentSilently(go, c.GetType());
			foreach (Transform child in source.transform.children)
				if (!child.destroyed) CloneObjects(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>What a clone keeps: a script's public and [SerializeField] fields, an engine part's state.</summary>
		static FieldInfo[] Serialized(Type type)
		{
			FieldInfo[] found;
			if (fieldCache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
			}
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialized(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : value; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other value, such as a plain class instance or a Dictionary, is put into the
			// clone as it stands, so original and clone share one instance; Unity deep-copies
			// fields of [Serializable] classes and leaves unserialized types such as Dictionary at
			// the clone's own initial value.
			return value;
		}

		// ---------- destroy ----------

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<double, Object>(delay > 0 ? Time.time + delay : double.MinValue, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				MonoBehaviour b = c as MonoBehaviour;
				c.destroyed = true;
				if (b != null && b.awoken)
				{
					StopCoroutines(b, null);
					Notify(b);
					Call(b, "OnDestroy", null);
				}
				c.gameObject.components.Remove(c);
				if (b != null) behaviours.Remove(b);
				return;
			}
			bool was = go.activeInHierarchy;
			go.destroyed = true;
			if (was) Deactivate(go);
			Dispose(go);
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
		}

		static void Dispose(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Dispose(child.gameObject);
			foreach (Component c in go.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) { Call(b, "OnDestroy", null); behaviours.Remove(b); }
			}
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}
	}
}

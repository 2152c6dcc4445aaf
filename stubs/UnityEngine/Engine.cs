// Stand-in for the Unity engine: the player loop. Not part of Unity's API: these are the calls
// that the host and the tests use to drive the engine (register scenes and assets, load a scene,
// run frames, set input, read the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static bool buildingAsset;
		internal static bool loading;
		internal static string pendingScene;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object target, int frame)> destroys = new List<(Object, int)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object[]>> assetMakers = new Dictionary<string, Func<Object[]>>();
		static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject mouseOver;

		/// <summary>Frames run since the start; each is 0.02 s of game time.</summary>
		public static int frameCount { get; private set; }

		/// <summary>What would be heard or shown: sounds, scene loads, window size, print(), script errors.</summary>
		public static readonly List<string> log = new List<string>();
		public static event Action<string> Logged;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		/// <summary>A prefab or a piece of art; make runs at the first load, as an asset outside the scene.</summary>
		public static void RegisterAsset(string path, Func<Object> make) => assetMakers[path] = () => new[] { make() };

		/// <summary>A sheet of several sprites under one path, for Resources.LoadAll.</summary>
		public static void RegisterAssets(string path, Func<Object[]> make) => assetMakers[path] = make;

		/// <summary>Every object in the scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects => objects.ToList();

		public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }
		public static void PressMouse(int button) { Input.mouseHeld[button] = true; Input.mouseDown[button] = true; }
		public static void ReleaseMouse(int button) => Input.mouseHeld[button] = false;
		public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

		/// <summary>Back to a new start: no objects, frame 0, no input, 800 x 450. Registrations stay.</summary>
		public static void Reset() {
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			behaviours.Clear();
			coroutines.Clear();
			destroys.Clear();
			assets.Clear();
			Physics2D.contacts.Clear();
			Input.held.Clear();
			Input.EndFrame();
			Array.Clear(Input.mouseHeld);
			Input.mousePosition = new Vector3(0, 0, 0);
			Screen.SetResolution(800, 450, false);
			log.Clear();
			Application.loadedLevelName = null;
			Random.generator = new System.Random(0);
			pendingScene = null;
			mouseOver = null;
			frameCount = 0;
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad, builds the named scene, then
		/// awakes it.
		/// </summary>
		public static void LoadScene(string name) {
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToList()) DestroyNow(o);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = name;
			Write("scene " + name);
			if (!scenes.TryGetValue(name, out Action build)) {
				Write("error: no scene named " + name);
				return;
			}
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject o in objects.ToList())
				if (o.transform.parent == null && o.activeInHierarchy) AwakeHierarchy(o);
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame() {
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b)) EnsureStarted(b);
			Phase("FixedUpdate");
			Physics2D.Step();
			MouseMessages();
			Phase("Update");
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.owner.destroyed) c.done = true;
				if (!c.done && c.resumeFrame <= frameCount) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			Phase("LateUpdate");
			foreach (var d in destroys.Where(d => d.frame <= frameCount).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			Input.EndFrame();
			frameCount++;
		}

		internal static void Write(string line) {
			log.Add(line);
			Logged?.Invoke(line);
		}

		internal static void Register(GameObject o) {
			if (!o.isAsset) objects.Add(o);
		}

		internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(o => o.activeInHierarchy);

		internal static IEnumerable<Collider2D> Colliders() =>
			ActiveObjects().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);

		internal static Object[] Asset(string path) {
			if (!assets.TryGetValue(path, out Object[] found)) {
				if (!assetMakers.TryGetValue(path, out Func<Object[]> make)) return new Object[0];
				bool outer = buildingAsset;
				buildingAsset = true;
				try { found = assets[path] = make(); }
				finally { buildingAsset = outer; }
			}
			return found;
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);

		internal static void Attach(GameObject o, Component c) {
			c.gameObject = o;
			o.components.Add(c);
			if (c is MonoBehaviour b && !o.isAsset) behaviours.Add(b);
		}

		/// <summary>Awake for each behaviour of an active object and its active children that has not had it.</summary>
		internal static void AwakeHierarchy(GameObject o) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) {
					b.awoken = true;
					Send(b, "Awake");
				}
			foreach (Transform child in o.transform.children.ToList())
				if (child.gameObject.activeSelf) AwakeHierarchy(child.gameObject);
		}

		/// <summary>Instantiate: copies the object, its children and components into the scene, then awakes them.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation) {
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(original, null, copies);
			foreach (MonoBehaviour b in copies.Values.OfType<MonoBehaviour>()) b.Remap(copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) AwakeHierarchy(copy);
			return copy;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localAngle = source.transform.localAngle;
			copy.transform.localScale = source.transform.localScale;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => c is not Transform).ToList()) {
				Component cc = c.CopyTo(copy);
				Attach(copy, cc);
				copies[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToList()) CopyHierarchy(child.gameObject, copy.transform, copies);
			return copy;
		}

		internal static void QueueDestroy(Object target, float seconds) =>
			destroys.Add((target, frameCount + Frames(seconds)));

		/// <summary>The frames that this much game time takes, rounded up.</summary>
		static int Frames(float seconds) => (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-4);

		static void DestroyNow(Object target) {
			if (target.destroyed) return;
			target.destroyed = true;
			if (target is GameObject o) {
				foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in o.components) c.destroyed = true;
				o.transform.SetParent(null);
				objects.Remove(o);
			} else if (target is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && c.name == name) c.done = true;
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much game time.</summary>
		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Error(c.owner, c.name ?? "coroutine", e);
				return;
			}
			int frames = c.routine.Current is WaitForSeconds wait ? Frames(wait.seconds) : 1;
			c.resumeFrame = frameCount + Math.Max(1, frames);
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void EnsureStarted(MonoBehaviour b) {
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
		}

		static void Phase(string message) {
			foreach (MonoBehaviour b in behaviours.ToList())
				if (Runs(b) && FindMethod(b.GetType(), message) != null) {
					EnsureStarted(b);
					if (Runs(b)) Send(b, message);
				}
		}

		/// <summary>The object under the pointer gets OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDown.</summary>
		static void MouseMessages() {
			Camera camera = Camera.main;
			Collider2D hit = camera == null ? null : Physics2D.OverlapPoint(camera.ScreenToWorldPoint(Input.mousePosition));
			GameObject over = hit == null ? null : hit.gameObject;
			if (!ReferenceEquals(over, mouseOver)) {
				if (mouseOver != null) SendAll(mouseOver, "OnMouseExit");
				mouseOver = over;
				if (over != null) SendAll(over, "OnMouseEnter");
			}
			if (over != null) SendAll(over, "OnMouseOver");
			if (over != null && Input.GetMouseButtonDown(0)) SendAll(over, "OnMouseDown");
		}

		internal static void SendAll(GameObject o, string message, object argument = null) {
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				if (Runs(b)) {
					EnsureStarted(b);
					Send(b, message, argument);
				}
		}

		/// <summary>A message method is found by name on the class or its bases, private ones too.</summary>
		internal static MethodInfo FindMethod(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo found)) {
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		static void Send(MonoBehaviour b, string message, object argument = null) {
			MethodInfo method = FindMethod(b.GetType(), message);
			if (method == null) return;
			try {
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Error(b, message, e.InnerException);
			}
		}

		static void Error(MonoBehaviour b, string where, Exception e) {
			string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Write("error: " + b.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
		}
	}
}

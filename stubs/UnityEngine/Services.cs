// Stand-in for the Unity engine: time, input, screen, scenes, resources, saved data and 2D physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>Every frame is one fixed step of 0.02 s of game time.</summary>
	public static class Time {
		public static float deltaTime => fixedDeltaTime;
		public static float fixedDeltaTime => 0.02f;
	}

	public enum KeyCode { A, D, S, W, Alpha0, Alpha8, Alpha9, LeftShift }

	/// <summary>Set between frames by the host or a test; Down and Up hold for one frame.</summary>
	public static class Input {
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3];

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => mouseHeld[button];
		public static bool GetMouseButtonDown(int button) => mouseDown[button];

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			Array.Clear(mouseDown);
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 450;

		/// <summary>Draws no window: the new size goes to the log.</summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			Engine.Write("window " + width + "x" + height);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingScene = name;
	}

	/// <summary>Serves what the host registers: its prefabs and blank placeholder art.</summary>
	public static class Resources {
		public static Object Load(string path) => Engine.Asset(path).FirstOrDefault();
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static T[] LoadAll<T>(string path) where T : Object => Engine.Asset(path).OfType<T>().ToArray();
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, so saved data outlives a run.</summary>
	public static class PlayerPrefs {
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FILE)
			? File.ReadAllLines(FILE).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Save() => File.WriteAllLines(FILE, Values.Select(pair => pair.Key + "=" + pair.Value));
	}

	/// <summary>
	/// Gravity, velocities, push-out of dynamic bodies from solid boxes, and enter messages for pairs
	/// that start touching.
	/// </summary>
	public static class Physics2D {
		const float SKIN = 0.01f;
		static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		public static Collider2D OverlapPoint(Vector2 point) => OverlapPointAll(point).FirstOrDefault();
		public static Collider2D[] OverlapPointAll(Vector2 point) => Engine.Colliders().Where(c => c.Contains(point)).ToArray();

		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			List<Collider2D> all = Engine.Colliders().ToList();
			foreach (Rigidbody2D body in Engine.ActiveObjects().Select(o => o.rigidbody2D).Where(b => b != null).ToList()) {
				if (!body.isKinematic) body.velocity += gravity * body.gravityScale * dt;
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
				if (body.isKinematic) continue;
				foreach (Collider2D own in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToList())
					foreach (Collider2D other in all)
						if (other.gameObject != body.gameObject && !other.isTrigger) PushOut(body, own, other);
			}

			var touching = new List<(Collider2D, Collider2D)>();
			foreach (Collider2D a in all)
				foreach (Collider2D b in all)
					if (a.id < b.id && a.gameObject != b.gameObject && (a.rigidbody2D != null || b.rigidbody2D != null) && Touching(a, b))
						touching.Add((a, b));
			var started = touching.Where(pair => !contacts.Contains(pair)).ToList();
			contacts = new HashSet<(Collider2D, Collider2D)>(touching);
			foreach ((Collider2D a, Collider2D b) in started) {
				if (a.isTrigger || b.isTrigger) {
					Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
				} else {
					Engine.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
					Engine.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
				}
			}
		}

		static bool Touching(Collider2D a, Collider2D b) {
			Vector2 d = b.Center - a.Center, e = a.Extents + b.Extents;
			return Math.Abs(d.x) <= e.x + SKIN && Math.Abs(d.y) <= e.y + SKIN;
		}

		/// <summary>Out along the shallower axis; the body loses its velocity into the other on that axis.</summary>
		static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other) {
			Vector2 d = other.Center - own.Center, e = own.Extents + other.Extents;
			float overlapX = e.x - Math.Abs(d.x), overlapY = e.y - Math.Abs(d.y);
			if (overlapX <= 0 || overlapY <= 0) return;
			float signX = d.x < 0 ? -1 : 1, signY = d.y < 0 ? -1 : 1;
			Vector3 p = body.transform.position;
			Vector2 v = body.velocity;
			if (overlapX < overlapY) {
				body.transform.position = new Vector3(p.x - signX * overlapX, p.y, p.z);
				if (v.x * signX > 0) body.velocity = new Vector2(0, v.y);
			} else {
				body.transform.position = new Vector3(p.x, p.y - signY * overlapY, p.z);
				if (v.y * signY > 0) body.velocity = new Vector2(v.x, 0);
			}
		}
	}
}

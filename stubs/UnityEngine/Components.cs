// Stand-in for the Unity engine: the built-in components. Nothing is drawn or heard: a renderer
// keeps its sprite and colour for the host's look, and sound is written to the engine's log.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	/// <summary>Blank placeholder art: only a name.</summary>
	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
		public Bounds bounds => new Bounds(new Vector3(1, 1, 0));
	}

	/// <summary>Blank placeholder sound: only a name.</summary>
	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		Material ownMaterial;

		public bool enabled { get; set; } = true;
		public Material material => ownMaterial ??= new Material();

		/// <summary>A sprite is one unit square, so the bounds are the object's scale; a prefab, outside the scene, has none.</summary>
		public Bounds bounds {
			get {
				if (gameObject.isAsset) return new Bounds();
				Vector3 scale = transform.LossyScale;
				return new Bounds(new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
			}
		}

		internal override Component CopyTo(GameObject target) {
			Renderer copy = (Renderer)base.CopyTo(target);
			copy.ownMaterial = ownMaterial == null ? null : new Material { color = ownMaterial.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Camera : Behaviour {
		internal const float orthographicSize = 5;

		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 1);

		/// <summary>The active, enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.ActiveObjects().Where(o => o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	/// <summary>Plays nothing: each call is a line in the engine's log, with the clip's name and volume.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }

		public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Write("sound " + ClipName(clip) + " " + Format(volumeScale));
		public void Play() => Engine.Write("play " + ClipName(clip) + " " + Format(volume) + (loop ? " loop" : ""));
		public void Stop() => Engine.Write("stop " + ClipName(clip));

		static string ClipName(AudioClip clip) => clip == null ? "(none)" : clip.name;
		static string Format(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public bool isKinematic { get; set; }

		/// <summary>A force over one physics step on a body of mass 1.</summary>
		public void AddForce(Vector2 force) {
			if (!isKinematic) velocity += force * Time.fixedDeltaTime;
		}

		internal override Component CopyTo(GameObject target) {
			Rigidbody2D copy = (Rigidbody2D)base.CopyTo(target);
			copy.velocity = Vector2.zero;
			return copy;
		}
	}

	/// <summary>An axis-aligned box at the object's position, size times the object's scale.</summary>
	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 size { get; set; } = Vector2.one;

		internal Vector2 Center => transform.position;

		internal Vector2 Extents {
			get {
				Vector3 scale = transform.LossyScale;
				return new Vector2(Math.Abs(scale.x * size.x) / 2, Math.Abs(scale.y * size.y) / 2);
			}
		}

		internal bool Contains(Vector2 p) {
			Vector2 c = Center, e = Extents;
			return Math.Abs(p.x - c.x) <= e.x && Math.Abs(p.y - c.y) <= e.y;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class PolygonCollider2D : Collider2D { }

	public class Collision2D {
		public GameObject gameObject { get; }

		internal Collision2D(GameObject other) { gameObject = other; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; } = "";
	}
}

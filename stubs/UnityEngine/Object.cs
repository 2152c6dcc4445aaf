// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>Unity's rule: a destroyed object compares equal to null.</summary>
		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => id;
		/// <summary>
		/// Gives the bare name; Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		/// <summary>
		/// Takes only GameObjects: a component passed here fails the cast, whereas Unity clones the
		/// component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj != null) Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keptOnLoad = true;
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isAsset;
		internal bool keptOnLoad;

		public string tag = "Untagged";
		public Transform transform { get; }

		/// <summary>A new object enters the scene, or the asset being built while Resources makes one.</summary>
		public GameObject(string name) {
			this.name = name;
			isAsset = Engine.buildingAsset;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			activeSelf = value;
			AwakeInScene();
		}

		public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

		Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			Engine.Attach(this, component);
			AwakeInScene();
			return component;
		}

		/// <summary>Awake, outside a scene load, for an active object in the scene.</summary>
		void AwakeInScene() {
			if (!Engine.loading && !isAsset && activeInHierarchy) Engine.AwakeHierarchy(this);
		}

		/// <summary>By name, or by a path such as "Indispensables/Managers/GameManager"; active objects only.</summary>
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			return Engine.ActiveObjects().FirstOrDefault(o => PathEndsWith(o.transform, path, path.Length - 1));
		}

		static bool PathEndsWith(Transform t, string[] path, int i) =>
			t != null && t.gameObject.name == path[i] && (i == 0 || PathEndsWith(t.parent, path, i - 1));

		/// <summary>
		/// No tag list is kept, so any tag that nothing carries gives null; Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.ActiveObjects().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		/// <summary>The copy that Instantiate gives this component on the object target.</summary>
		internal virtual Component CopyTo(GameObject target) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = target;
			return copy;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain flag: setting it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	/// <summary>2D transform: local position, z angle and scale under a parent.</summary>
	public class Transform : Component, IEnumerable {
		/// <summary>
		/// An internal field here, so scripts cannot use it; in Unity, localPosition is a public
		/// property.
		/// </summary>
		internal Vector3 localPosition;
		internal float localAngle;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation {
			get => Quaternion.Euler(0, 0, WorldAngle);
			set => localAngle = value.eulerAngles.z - (parentTransform == null ? 0 : parentTransform.WorldAngle);
		}

		/// <summary>
		/// Read-only here; Unity's localEulerAngles can also be set.
		/// </summary>
		public Vector3 localEulerAngles => new Vector3(0, 0, ((localAngle % 360) + 360) % 360);

		/// <summary>Setting it keeps the world position, angle and scale.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				float worldAngle = WorldAngle;
				Vector3 lossy = LossyScale;
				SetParent(value);
				localAngle = worldAngle - (value == null ? 0 : value.WorldAngle);
				localScale = value == null ? lossy : Divide(lossy, value.LossyScale);
				position = world;
			}
		}

		public int childCount => children.Count;

		/// <summary>
		/// Only z turns; Unity also applies the x and y angles.
		/// </summary>
		public void Rotate(float x, float y, float z) => localAngle += z;

		public void Translate(float x, float y, float z) {
			Vector2 step = Turn(new Vector2(x, y), WorldAngle);
			position = new Vector3(position.x + step.x, position.y + step.y, position.z + z);
		}

		/// <summary>A child by name or path; inactive children too.</summary>
		public Transform Find(string name) {
			Transform found = this;
			foreach (string part in name.Split('/')) {
				found = found.children.FirstOrDefault(c => c.gameObject.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public Transform FindChild(string name) => Find(name);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal float WorldAngle => localAngle + (parentTransform == null ? 0 : parentTransform.WorldAngle);
		internal Vector3 LossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.LossyScale, localScale);

		/// <summary>
		/// Internal here, and it changes only the parent link and keeps the local values; Unity's
		/// public SetParent keeps the world position by default.
		/// </summary>
		internal void SetParent(Transform value) {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		Vector3 TransformPoint(Vector3 p) {
			Vector2 turned = Turn(new Vector2(p.x * localScale.x, p.y * localScale.y), localAngle);
			Vector3 local = new Vector3(localPosition.x + turned.x, localPosition.y + turned.y, localPosition.z + p.z);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector2 back = Turn(new Vector2(q.x - localPosition.x, q.y - localPosition.y), -localAngle);
			return new Vector3(Divide(back.x, localScale.x), Divide(back.y, localScale.y), q.z - localPosition.z);
		}

		static Vector2 Turn(Vector2 v, float degrees) {
			double rad = degrees * Math.PI / 180, cos = Math.Cos(rad), sin = Math.Sin(rad);
			return new Vector2((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos));
		}

		static float Divide(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z));
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, arguments), methodName);
		}

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

		public static void print(object message) => Engine.Write(message == null ? "Null" : message.ToString());

		/// <summary>Instantiate's copy: a new instance with the fields that Unity serializes.</summary>
		internal override Component CopyTo(GameObject target) {
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType());
			copy.gameObject = target;
			copy.enabled = enabled;
			foreach (FieldInfo field in SerializedFields()) {
				object value = field.GetValue(this);
				field.SetValue(copy, value is Array array ? array.Clone() : value);
			}
			return copy;
		}

		/// <summary>Points the copied references to parts of the original object at their copies.</summary>
		internal void Remap(Dictionary<Object, Object> copies) {
			foreach (FieldInfo field in SerializedFields()) {
				object value = field.GetValue(this);
				if (value is Object o && copies.TryGetValue(o, out Object copy)) field.SetValue(this, copy);
				if (value is Object[] array)
					for (int i = 0; i < array.Length; i++)
						if (array[i] is not null && copies.TryGetValue(array[i], out Object element)) array[i] = element;
			}
		}

		/// <summary>
		/// Public fields only: private fields marked SerializeField, which Unity copies on
		/// Instantiate, stay at their defaults in the copy.
		/// </summary>
		IEnumerable<FieldInfo> SerializedFields() {
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized) yield return field;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

// A stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool template, keep;
		bool _active = true;
		string _tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			template = Engine.makingTemplates;
			Engine.objects.Add(this);
			transform = (Transform)Add(new Transform());
		}

		public Transform transform { get; private set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag the project does not
		/// define is set.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag(string tag) { return _tag == tag; }
		public bool active {
			get { return _active; }
			set { _active = value; if (value) Engine.AwakeWaiting(this); }
		}
		internal bool Live { get { return !destroyed && _active && !template; } }

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		public Component AddComponent(string className) {
			return Add((Component)Activator.CreateInstance(typeof(Object).Assembly.GetType("UnityEngine." + className)));
		}
		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// Matches the whole name only, while Unity's GameObject.Find also accepts a path of names
		/// joined by slashes.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.LiveObjects()) if (go.name == name) return go;
			return null;
		}
		/// <summary>
		/// A tag nobody uses gives null here, while Unity throws for a tag the project does not
		/// define.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.LiveObjects()) if (go.CompareTag(tag)) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) if (go.CompareTag(tag)) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		// Called when the component is added or cloned, for state that each copy keeps of its own.
		internal virtual void Created() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, null, time); }
		public Coroutine StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); return new Coroutine(); }
	}

	public sealed class Coroutine { }

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class Transform : Component {
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return _parent == null ? localPos : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPos); }
			set {
				if (_parent == null) { localPos = value; return; }
				Vector3 v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
				localPos = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return _parent == null ? localRot : _parent.rotation * localRot; }
			set { localRot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>
		/// Searches direct children by exact name only, while Unity's FindChild also follows a path
		/// of names joined by slashes.
		/// </summary>
		public Transform FindChild(string name) {
			foreach (Transform t in children) if (t.name == name) return t;
			return null;
		}
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) {
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}
		public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
	}
}

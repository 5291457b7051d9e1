// A stand-in for the Unity engine: cameras and the state-only components (renderers, lights,
// particles, audio, rigidbodies, GUI text) that the scripts set and the host prints.
using System;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material _material;
		// Each renderer has a material of its own, as renderer.material gives in Unity.
		public Material material { get { return _material ?? (_material = new Material("Default")); } set { _material = value; } }
		internal override void Created() { if (_material != null) _material = new Material(_material); }
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class Light : Behaviour {
		public float range = 10f;
		public float intensity = 1f;
	}

	public class ParticleSystem : Component {
		public float startSpeed;
		// Set by the host: how long the system plays after it is made.
		public float duration = 1f;
		double born;
		internal override void Created() { born = Engine.clock; }
		public bool isPlaying { get { return Engine.clock - born < duration; } }
	}

	public class ParticleEmitter : Component {
		public float maxSize = 1f;
	}

	public class AudioClip : Object {
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public int timeSamples;
		// Set by the host for music: plays until stopped.
		public bool loop;
		bool playing;
		double startedAt;

		public void Play() { playing = true; startedAt = Engine.realClock; }
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && clip != null && (loop || Engine.realClock - startedAt < clip.length); } }
		internal override void Created() { playing = false; }
	}

	public static class AudioListener {
		public static float volume = 1f;
		public static bool pause;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	// A perspective camera with a 60 degree vertical field of view and the screen's aspect.
	public class Camera : Behaviour {
		const double FieldOfView = 60.0;

		// The enabled camera tagged MainCamera; the newest where a level brings a second one.
		public static Camera main {
			get {
				Camera found = null;
				foreach (GameObject go in Engine.LiveObjects()) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.CompareTag("MainCamera")) found = c;
				}
				return found;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float Focal { get { return Screen.height / 2f / (float)Math.Tan(FieldOfView * Math.PI / 360.0); } }

		// Pixels from the bottom-left corner; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + v.x / v.z * Focal, Screen.height / 2f + v.y / v.z * Focal, v.z);
		}
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}
}

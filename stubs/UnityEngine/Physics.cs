// A stand-in for the Unity engine: colliders, the overlap messages and raycasts, computed from
// the objects' transforms (boxes axis-aligned, rotation ignored).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal Vector3 Center { get { return transform.position; } }
		internal Vector3 Half {
			get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f; }
		}
		internal float Radius { get { Vector3 h = Half; return Math.Max(h.x, Math.Max(h.y, h.z)); } }

		// The point of this collider nearest to p.
		internal Vector3 Closest(Vector3 p) {
			Vector3 c = Center;
			if (this is SphereCollider) {
				Vector3 d = p - c;
				return d.magnitude <= Radius ? p : c + d.normalized * Radius;
			}
			Vector3 h = Half;
			return new Vector3(Clamp(p.x, c.x - h.x, c.x + h.x), Clamp(p.y, c.y - h.y, c.y + h.y), Clamp(p.z, c.z - h.z, c.z + h.z));
		}
		static float Clamp(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }

		internal bool Overlaps(Collider other) {
			if (this is SphereCollider) return Vector3.Distance(other.Closest(Center), Center) < Radius;
			if (other is SphereCollider) return other.Overlaps(this);
			Vector3 a = Center, b = other.Center, ha = Half, hb = other.Half;
			return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y && Math.Abs(a.z - b.z) < ha.z + hb.z;
		}

		// Distance along the ray to where it enters this collider, or -1.
		internal float Enter(Ray ray) {
			Vector3 o = ray.origin, d = ray.direction, c = Center;
			if (this is SphereCollider) {
				Vector3 oc = o - c;
				float b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - Radius * Radius, disc = b * b - q;
				if (q <= 0f || disc < 0f) return -1f;
				float t = -b - (float)Math.Sqrt(disc);
				return t >= 0f ? t : -1f;
			}
			Vector3 h = Half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (os[i] < lo[i] || os[i] > hi[i]) return -1f;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0f ? near : -1f;
		}
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		internal static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Live() {
			return Engine.LiveObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		// Once a frame: pairs that start to overlap get OnCollisionEnter, or OnTriggerEnter where
		// either is a trigger; a trigger pair that parts gets OnTriggerExit.
		internal static void Step() {
			List<Collider> live = Live();
			contacts.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					// Pairs are tested even when neither object has a Rigidbody, while Unity sends
					// no collision or trigger messages unless one side has one.
					if (a.transform.root == b.transform.root) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					bool trigger = a.isTrigger || b.isTrigger;
					if (a.Overlaps(b)) {
						if (!contacts.Add(pair)) continue;
						if (trigger) {
							Engine.Message(a.gameObject, "OnTriggerEnter", b);
							Engine.Message(b.gameObject, "OnTriggerEnter", a);
						} else {
							ContactPoint[] at = { new ContactPoint { point = (a.Closest(b.Center) + b.Closest(a.Center)) / 2f } };
							Engine.Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = at });
							Engine.Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = at });
						}
					} else if (contacts.Remove(pair) && trigger) {
						Engine.Message(a.gameObject, "OnTriggerExit", b);
						Engine.Message(b.gameObject, "OnTriggerExit", a);
					}
				}
		}

		// The nearest enabled, non-trigger collider on an active object along the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Live()) {
				// Triggers are always skipped, while Unity's Raycast hits triggers by default.
				if (c.isTrigger) continue;
				float t = c.Enter(ray);
				if (t < 0f || t > best) continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.point = ray.origin + ray.direction * t;
			}
			return hitInfo.collider != null;
		}
	}
}

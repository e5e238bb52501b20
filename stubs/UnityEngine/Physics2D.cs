// Stands in for the Unity engine: plain 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
		public bool fixedAngle;
		/// <summary>
		/// The torque is added straight to the angular velocity. Unity scales it by the body's
		/// inertia.
		/// </summary>
		public void AddTorque(float torque) => angularVelocity += torque;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	// The box is size x |world scale|, centred on the object and never rotated. A box with no body
	// and no trigger is static, as in Unity: its bounds are read when the scene changes.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal Vector2 center, extents;
		internal bool moving;

		internal void Measure() {
			Vector3 s = transform.lossyScale;
			center = transform.position;
			extents = new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2;
		}
	}

	public class Collision2D {
		public readonly Collider2D collider;
		internal Collision2D(Collider2D collider) { this.collider = collider; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct Ray2D {
		public Vector2 origin;
		public Vector2 direction;
		public Ray2D(Vector2 origin, Vector2 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		// What the resting bodies keep of their sideways speed each step.
		const float friction = 0.8f;
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static bool Meet(Component a, Component b) => !ignored[a.gameObject.layer, b.gameObject.layer];

		// Overlap deeper than margin on both axes (a negative margin counts boxes that touch).
		static bool Overlap(BoxCollider2D a, BoxCollider2D b, float margin) {
			Vector2 d = a.center - b.center, e = a.extents + b.extents;
			return Math.Abs(d.x) < e.x - margin && Math.Abs(d.y) < e.y - margin;
		}

		// The nearest box in the mask; an origin inside a box hits it at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			direction = direction.normalized;
			var hit = new RaycastHit2D();
			Vector2 end = origin + direction * distance;
			foreach (BoxCollider2D box in Scene.Colliders) {
				if ((layerMask & 1 << box.gameObject.layer) == 0 || !box.alive) continue;
				if (box.moving) box.Measure();
				Vector2 c = box.center, e = box.extents;
				if (c.x + e.x < Math.Min(origin.x, end.x) || c.x - e.x > Math.Max(origin.x, end.x)
					|| c.y + e.y < Math.Min(origin.y, end.y) || c.y - e.y > Math.Max(origin.y, end.y)) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 2; i++) {
					if (direction[i] == 0) {
						if (Math.Abs(origin[i] - c[i]) > e[i]) far = -1;
						continue;
					}
					float t1 = (c[i] - e[i] - origin[i]) / direction[i], t2 = (c[i] + e[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || hit && near >= hit.distance) continue;
				hit = new RaycastHit2D { collider = box, point = origin + direction * near, distance = near };
			}
			return hit;
		}

		// One step: bodies fall and move, are pushed out of boxes without a body, then contacts are told.
		internal static void Simulate(float dt) {
			List<BoxCollider2D> boxes = Scene.Colliders;
			// Bodies are pushed out of solids only, so two boxes that both move pass through each
			// other and only get Enter messages. Unity's solver would separate them.
			List<BoxCollider2D> solids = boxes.Where(b => !b.moving).ToList();
			foreach (Rigidbody2D body in Scene.All<Rigidbody2D>()) {
				body.velocity += gravity * body.gravityScale * dt;
				if (!body.fixedAngle) body.transform.rotation = body.transform.rotation * Quaternion.AngleAxis(body.angularVelocity * dt, new Vector3(0, 0, 1));
				BoxCollider2D box = body.GetComponent<BoxCollider2D>();
				if (box != null && box.isTrigger) box = null;
				Move(body, box, solids, 0, dt);
				Move(body, box, solids, 1, dt);
			}
			foreach (BoxCollider2D box in boxes) if (box.moving) box.Measure();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				BoxCollider2D a = boxes[i];
				if (!a.alive || !a.moving) continue;
				for (int j = 0; j < boxes.Count; j++) {
					BoxCollider2D b = boxes[j];
					if (b.gameObject == a.gameObject || !b.alive || b.moving && j < i || !Meet(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Only Enter messages are sent. No Stay or Exit message is sent, while Unity
					// sends both.
					if (!Overlap(a, b, trigger ? 0 : -0.01f)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					if (trigger) {
						Scene.SendAll(a.gameObject, "OnTriggerEnter2D", b);
						Scene.SendAll(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Scene.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
						Scene.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
					}
				}
			}
			contacts = now;
		}

		static void Move(Rigidbody2D body, BoxCollider2D box, List<BoxCollider2D> solids, int axis, float dt) {
			Transform t = body.transform;
			Vector3 p = t.position;
			p[axis] += body.velocity[axis] * dt;
			t.position = p;
			if (box == null) return;
			box.Measure();
			foreach (BoxCollider2D solid in solids) {
				if (!Meet(box, solid) || !Overlap(box, solid, 0.001f)) continue;
				float d = box.center[axis] - solid.center[axis];
				p = t.position;
				p[axis] += Mathf.Sign(d) * (box.extents[axis] + solid.extents[axis] - Math.Abs(d));
				t.position = p;
				box.Measure();
				Vector2 v = body.velocity;
				v[axis] = 0;
				if (axis == 1 && d > 0) v.x *= friction;
				body.velocity = v;
			}
		}
	}
}

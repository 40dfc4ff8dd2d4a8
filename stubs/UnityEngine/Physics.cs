// Stands in for the engine's physics: sphere and box colliders, rigid bodies, and the contacts
// between overlapping colliders that are found after Update each frame. Nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}

		// The collider's world shape: a sphere (center and radius) or the box around it.
		internal virtual void WorldShape(out Vector3 min, out Vector3 max, out Vector3 sphereCenter, out float sphereRadius)
		{
			min = max = sphereCenter = transform.position;
			sphereRadius = -1f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override void WorldShape(out Vector3 min, out Vector3 max, out Vector3 sphereCenter, out float sphereRadius)
		{
			Vector3 s = transform.lossyScale;
			sphereCenter = transform.TransformPoint(center);
			sphereRadius = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			Vector3 r = new Vector3(sphereRadius, sphereRadius, sphereRadius);
			min = sphereCenter - r;
			max = sphereCenter + r;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// The world-space box around the collider's turned and scaled box.
		internal override void WorldShape(out Vector3 min, out Vector3 max, out Vector3 sphereCenter, out float sphereRadius)
		{
			Vector3 h = size * 0.5f;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			sphereCenter = (min + max) * 0.5f;
			sphereRadius = -1f;
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezePosition = 14,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints { get; set; }

		// The last explosion force applied, as it was asked for (nothing moves).
		public float explosionForce { get; private set; }
		public Vector3 explosionPosition { get; private set; }
		public float explosionRadius { get; private set; }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			this.explosionForce = explosionForce;
			this.explosionPosition = explosionPosition;
			this.explosionRadius = explosionRadius;
		}
	}

	public class Collision
	{
		internal Collision(Collider other)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
		}

		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }

		public GameObject gameObject
		{
			get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public static class Physics
	{
		class Shape
		{
			public Collider collider;
			public Rigidbody body;
			public Vector3 min, max, center;
			public float radius;
		}

		class Pair
		{
			public Collider a, b;
			public bool trigger;
		}

		static Dictionary<long, Pair> contacts = new Dictionary<long, Pair>();

		// Overlapping colliders, at least one with a rigid body and not both on the same one, touch:
		// a pair that starts to overlap gets OnTriggerEnter (when one is a trigger) or
		// OnCollisionEnter; a pair that stops gets OnTriggerExit or OnCollisionExit, on the scripts of
		// both sides (the collider's object and its rigid body's object).
		internal static void Contacts(List<GameObject> objects)
		{
			List<Shape> shapes = new List<Shape>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col == null || !col.enabled) continue;
					Shape s = new Shape { collider = col, body = col.attachedRigidbody };
					col.WorldShape(out s.min, out s.max, out s.center, out s.radius);
					shapes.Add(s);
				}
			}

			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape a = shapes[i];
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Shape b = shapes[j];
					if (ReferenceEquals(a.body, b.body)) continue;
					if (!Overlap(a, b)) continue;
					Collider first = a.collider.instanceId < b.collider.instanceId ? a.collider : b.collider;
					Collider second = first == a.collider ? b.collider : a.collider;
					long key = ((long)first.instanceId << 32) | (uint)second.instanceId;
					Pair p;
					if (!contacts.TryGetValue(key, out p))
						p = new Pair { a = first, b = second, trigger = first.isTrigger || second.isTrigger };
					now[key] = p;
				}
			}

			Dictionary<long, Pair> before = contacts;
			contacts = now;
			foreach (KeyValuePair<long, Pair> kv in before)
				if (!now.ContainsKey(kv.Key) && Present(kv.Value.a) && Present(kv.Value.b))
					Send(kv.Value, kv.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			// Only enter and exit messages are sent here, whereas Unity also sends OnTriggerStay
			// or OnCollisionStay every step that a pair keeps touching.
			foreach (KeyValuePair<long, Pair> kv in now)
				if (!before.ContainsKey(kv.Key))
					Send(kv.Value, kv.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
		}

		internal static void Reset()
		{
			contacts = new Dictionary<long, Pair>();
		}

		static bool Present(Collider c)
		{
			return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z)
				return false;
			if (a.radius >= 0f && b.radius >= 0f)
				return (a.center - b.center).sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
			if (a.radius >= 0f) return SphereInBox(a, b);
			if (b.radius >= 0f) return SphereInBox(b, a);
			// Two boxes touch here as soon as their world-aligned bounding boxes overlap, so
			// turned boxes can touch sooner than in Unity, which tests the turned boxes
			// themselves.
			return true;
		}

		static bool SphereInBox(Shape sphere, Shape box)
		{
			Vector3 c = sphere.center;
			Vector3 closest = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y), Mathf.Clamp(c.z, box.min.z, box.max.z));
			return (closest - c).sqrMagnitude <= sphere.radius * sphere.radius;
		}

		static void Send(Pair p, string message)
		{
			bool trigger = p.trigger;
			Deliver(p.a, message, trigger ? (object)p.b : new Collision(p.b));
			Deliver(p.b, message, trigger ? (object)p.a : new Collision(p.a));
		}

		static void Deliver(Collider self, string message, object argument)
		{
			if (self.destroyed) return;
			GameObject go = self.gameObject;
			Engine.Notify(go, message, argument);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != go) Engine.Notify(body.gameObject, message, argument);
		}
	}
}

// Stand-in for the engine (UnityEngine): plain physics — Rigidbody integration, collider bounds, trigger and collision messages (Fixed step hook).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		Vector3 accel;

		public Vector3 velocity;
		public Vector3 angularVelocity; // radians per second, world axes
		public bool isKinematic;
		public float mass = 1f;
		public float angularDrag = 0.05f;
		/// <summary>
		/// Only stored: Integrate never reads it and turns the body about its transform position,
		/// whereas Unity rotates a body about its center of mass.
		/// </summary>
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			force = transform.rotation * force;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force /= mass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) accel += force;
			else velocity += force;
		}

		// Plain Euler step, no gravity (the track is flat); angular drag; frozen rotation axes (world) are zeroed.
		internal void Integrate(float dt)
		{
			if (isKinematic) { accel = Vector3.zero; return; }
			velocity += accel * dt;
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			accel = Vector3.zero;
			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			if (velocity != Vector3.zero) transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public Bounds bounds => new Bounds(WorldCenter(), Extents() * 2f);

		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal Vector3 WorldCenter() => transform.TransformPoint(LocalCenter);
		internal virtual Vector3 Extents() => Vector3.zero;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter => center;

		// Axis-aligned box around the rotated, scaled box.
		internal override Vector3 Extents()
		{
			Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 a = r * new Vector3(e.x, 0, 0), b = r * new Vector3(0, e.y, 0), c = r * new Vector3(0, 0, e.z);
			return new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter => center;

		internal override Vector3 Extents()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Vector3(r, r, r);
		}
	}

	public struct ContactPoint
	{
		public Vector3 normal; // points from the other collider toward this one
	}

	// What the receiver learns about the other side of the contact.
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	// Overlap of world bounds stands for contact; a pair needs a rigidbody on one side (a non-kinematic one for collisions), as in the engine.
	internal static class PhysicsWorld
	{
		static Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset() => pairs.Clear();

		internal static void Step(float dt)
		{
			var cols = new List<(Collider c, Rigidbody rb, Vector3 center, Vector3 ext)>();
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) rb.Integrate(dt);
			}
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled) cols.Add((c, c.attachedRigidbody, c.WorldCenter(), c.Extents()));
			}
			var now = new Dictionary<(Collider, Collider), bool>();
			var events = new List<(Collider a, Collider b, bool trigger, bool enter)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					var A = cols[i];
					var B = cols[j];
					if (A.rb == null && B.rb == null || A.rb != null && ReferenceEquals(A.rb, B.rb)) continue;
					bool trigger = A.c.isTrigger || B.c.isTrigger;
					if (!trigger && !(A.rb != null && !A.rb.isKinematic || B.rb != null && !B.rb.isKinematic)) continue;
					Vector3 d = A.center - B.center, s = A.ext + B.ext;
					// Overlapping bodies are never pushed apart or bounced and only messages
					// follow, whereas Unity's solver keeps solid colliders from passing through
					// each other.
					if (Math.Abs(d.x) > s.x || Math.Abs(d.y) > s.y || Math.Abs(d.z) > s.z) continue;
					var key = (A.c, B.c);
					now[key] = trigger;
					// A pair that stays in contact with the same trigger state yields no event, so
					// OnTriggerStay and OnCollisionStay, which Unity sends every physics step, are
					// never sent here.
					if (pairs.TryGetValue(key, out bool was) && was == trigger) continue;
					if (pairs.ContainsKey(key)) events.Add((A.c, B.c, was, false));
					events.Add((A.c, B.c, trigger, true));
				}
			var exits = new List<(Collider a, Collider b, bool trigger, bool enter)>();
			foreach (var p in pairs)
			{
				var (a, b) = p.Key;
				// Like the engine: no exit when a side was destroyed, disabled or deactivated.
				if (!now.ContainsKey(p.Key) && a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
					exits.Add((a, b, p.Value, false));
			}
			events.InsertRange(0, exits);
			pairs = now;
			foreach (var e in events)
			{
				if (e.trigger)
				{
					string msg = e.enter ? "OnTriggerEnter" : "OnTriggerExit";
					Send(e.a, msg, e.b);
					Send(e.b, msg, e.a);
				}
				else
				{
					string msg = e.enter ? "OnCollisionEnter" : "OnCollisionExit";
					Send(e.a, msg, Hit(e.a, e.b, e.enter));
					Send(e.b, msg, Hit(e.b, e.a, e.enter));
				}
			}
		}

		static void Send(Collider to, string msg, object arg)
		{
			if (!to) return;
			GameObject go = to.gameObject;
			go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		static Vector3 Velocity(Collider c) { Rigidbody rb = c.attachedRigidbody; return rb != null ? rb.velocity : Vector3.zero; }

		// Contact normal along the axis of least overlap, pointing from other to self.
		static Collision Hit(Collider self, Collider other, bool enter)
		{
			var col = new Collision { gameObject = other.gameObject, relativeVelocity = Velocity(other) - Velocity(self), contacts = new ContactPoint[0] };
			if (!enter) return col;
			Bounds a = self.bounds, b = other.bounds;
			Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max), o = hi - lo, d = a.center - b.center;
			Vector3 n = o.x <= o.y && o.x <= o.z ? new Vector3(Math.Sign(d.x), 0, 0) : o.y <= o.z ? new Vector3(0, Math.Sign(d.y), 0) : new Vector3(0, 0, Math.Sign(d.z));
			if (n == Vector3.zero) n = Vector3.up;
			col.contacts = new[] { new ContactPoint { normal = n } };
			return col;
		}
	}
}

// Stand-in for Unity's physics as the scripts use it: colliders (sphere, box, capsule, character
// controller), rigidbodies as flags, OverlapSphere and Linecast with layer masks, and each frame's
// trigger and collision enter/exit messages. Nothing pushes: objects move by their scripts; a body
// with gravity falls to the ground, height 0 (the levels' terrain, which the scenes don't build).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		public RigidbodyConstraints constraints;
		internal float fall;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
		/// <summary>The distance from a point to the collider's surface in world space (negative inside).</summary>
		internal abstract float Distance(Vector3 p);
		internal abstract Vector3 ClosestPoint(Vector3 p);
		internal virtual Vector3 worldCenter { get { return ClosestPoint(transform.position); } }
		protected static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
	}

	/// <summary>A sphere swept along a segment: spheres, capsules and character controllers.</summary>
	public abstract class SweptCollider : Collider
	{
		public Vector3 center;
		protected abstract float halfLength { get; }
		protected abstract float localRadius { get; }
		internal float worldRadius { get { return localRadius * MaxAbs(transform.lossyScale); } }
		internal void Segment(out Vector3 a, out Vector3 b)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 half = transform.up * Math.Max(0, halfLength * Math.Abs(transform.lossyScale.y) - worldRadius);
			a = c - half; b = c + half;
		}
		internal override Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		internal static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float len = Vector3.Dot(ab, ab);
			float t = len < 1e-8f ? 0 : Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
			return a + ab * t;
		}
		internal override float Distance(Vector3 p)
		{
			Vector3 a, b;
			Segment(out a, out b);
			return (p - OnSegment(a, b, p)).magnitude - worldRadius;
		}
		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 a, b;
			Segment(out a, out b);
			Vector3 s = OnSegment(a, b, p);
			Vector3 d = p - s;
			return d.magnitude <= worldRadius ? p : s + d.normalized * worldRadius;
		}
	}

	public class SphereCollider : SweptCollider
	{
		public float radius = 0.5f;
		protected override float halfLength { get { return 0; } }
		protected override float localRadius { get { return radius; } }
	}

	public class CapsuleCollider : SweptCollider
	{
		public float radius = 0.5f;
		public float height = 2;
		protected override float halfLength { get { return height / 2; } }
		protected override float localRadius { get { return radius; } }
	}

	public class CharacterController : SweptCollider
	{
		public float radius = 0.5f;
		public float height = 2;
		protected override float halfLength { get { return height / 2; } }
		protected override float localRadius { get { return radius; } }
		/// <summary>Moves the transform by the given offset (no obstacles stop it here).</summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s; max = c + s;
		}
		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
		internal override float Distance(Vector3 p)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			Vector3 q = ClosestPoint(p);
			if (q != p) return (p - q).magnitude;
			return -Math.Min(Math.Min(Math.Min(p.x - min.x, max.x - p.x), Math.Min(p.y - min.y, max.y - p.y)), Math.Min(p.z - min.z, max.z - p.z));
		}
		internal override Vector3 worldCenter { get { return transform.TransformPoint(center); } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset() { touching.Clear(); }

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
					if (c is Collider && Live((Collider)c)) yield return (Collider)c;
			}
		}

		/// <summary>How far apart two colliders are (negative or zero when they touch).</summary>
		static float Gap(Collider a, Collider b)
		{
			BoxCollider ba = a as BoxCollider, bb = b as BoxCollider;
			if (ba != null && bb != null)
			{
				Vector3 amin, amax, bmin, bmax;
				ba.Bounds(out amin, out amax); bb.Bounds(out bmin, out bmax);
				float dx = Math.Max(amin.x - bmax.x, bmin.x - amax.x), dy = Math.Max(amin.y - bmax.y, bmin.y - amax.y), dz = Math.Max(amin.z - bmax.z, bmin.z - amax.z);
				return Math.Max(dx, Math.Max(dy, dz));
			}
			SweptCollider s = a as SweptCollider;
			if (s == null) { s = (SweptCollider)b; b = a; }
			Vector3 p, q;
			s.Segment(out p, out q);
			float best = float.MaxValue;
			for (int i = 0; i <= 8; i++) best = Math.Min(best, b.Distance(p + (q - p) * (i / 8f)));
			return best - s.worldRadius;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => c.Distance(position) <= radius).ToArray();
		}

		/// <summary>The first collider of the mask that the segment from start to end meets.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			float length = (end - start).magnitude, best = float.MaxValue;
			int steps = Math.Max(1, (int)(length / 0.1f));
			foreach (Collider c in Colliders(layerMask))
			{
				// Trigger colliders are never reported here, while Unity's Linecast reports them
				// by default, since Physics.queriesHitTriggers starts true.
				if (c.isTrigger) continue;
				for (int i = 0; i <= steps; i++)
				{
					float t = i / (float)steps;
					if (c.Distance(start + (end - start) * t) > 0) continue;
					float d = t * length;
					if (d < best) { best = d; hitInfo = new RaycastHit { distance = d, collider = c }; }
					break;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Body(Collider c) { return c.attachedRigidbody != null || c is CharacterController; }

		static bool Moves(Collider c)
		{
			Rigidbody r = c.attachedRigidbody;
			return r != null && !r.isKinematic;
		}

		/// <summary>One frame's contacts: enter messages for new pairs, exit messages for pairs that came apart.</summary>
		internal static void Simulate()
		{
			Fall();
			Collider[] all = Colliders(~0).ToArray();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Moves(a) && !Moves(b)) continue;
					// As in Unity, two colliders with neither a Rigidbody nor a CharacterController get no trigger messages.
					if (trigger && !Body(a) && !Body(b)) continue;
					if (Gap(a, b) <= 0) now[(a, b)] = trigger;
				}
			var before = touching;
			touching = now;
			// Only enter and exit messages are sent, so a pair that keeps touching gets nothing
			// more. Unity also sends OnTriggerStay or OnCollisionStay at each physics step while
			// the contact lasts.
			foreach (var pair in now)
				if (!before.ContainsKey(pair.Key)) Send(pair.Key.Item1, pair.Key.Item2, pair.Value, true);
			foreach (var pair in before)
				if (!now.ContainsKey(pair.Key) && Live(pair.Key.Item1) && Live(pair.Key.Item2)) Send(pair.Key.Item1, pair.Key.Item2, pair.Value, false);
		}

		/// <summary>Gravity: an active non-kinematic Rigidbody with useGravity, free in y, falls (drag slows it) while above the ground.</summary>
		static void Fall()
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody r = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (r == null) continue;
				Vector3 p = go.transform.position;
				if (r.isKinematic || !r.useGravity || (r.constraints & RigidbodyConstraints.FreezePositionY) != 0 || p.y <= 0) { r.fall = 0; continue; }
				r.fall = (r.fall + 9.81f * Time.deltaTime) * Math.Max(0, 1 - r.drag * Time.deltaTime);
				go.transform.position = new Vector3(p.x, Math.Max(0, p.y - r.fall * Time.deltaTime), p.z);
			}
		}

		static void Send(Collider a, Collider b, bool trigger, bool enter)
		{
			if (trigger)
			{
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Engine.SendMessage(a.gameObject, message, b);
				Engine.SendMessage(b.gameObject, message, a);
				return;
			}
			string name = enter ? "OnCollisionEnter" : "OnCollisionExit";
			Vector3 point = (a.ClosestPoint(b.worldCenter) + b.ClosestPoint(a.worldCenter)) / 2;
			Engine.SendMessage(a.gameObject, name, new Collision { collider = b, contacts = new[] { new ContactPoint { point = point } } });
			Engine.SendMessage(b.gameObject, name, new Collision { collider = a, contacts = new[] { new ContactPoint { point = point } } });
		}
	}
}

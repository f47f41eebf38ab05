// Stand-in for the Unity engine's 2D physics: colliders, rigidbodies, contacts, triggers and casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

	public class Rigidbody2D : Behaviour
	{
		public Vector2 velocity;
		public RigidbodyConstraints2D constraints;
		[NonSerialized] internal Vector2? moveTo;
		public void MovePosition(Vector2 position) { moveTo = position; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		static int count;
		[NonSerialized] internal int id = ++count;
		internal Rigidbody2D body { get { return GetComponentInParent<Rigidbody2D>(); } }

		// The collider in world space, measured once a physics step: a circle (round) or a box (half extents along ax, ay).
		internal class Shape
		{
			public Collider2D c;
			public Rigidbody2D body;
			public Vector2 center, half, ax, ay;
			public float round, reach;
		}

		internal Shape Measure()
		{
			Vector3 p, s;
			Quaternion r;
			transform.World(out p, out r, out s);
			Shape m = new Shape { c = this, body = body, ax = r * Vector3.right, ay = r * Vector3.up };
			m.center = p + r * Vector3.Scale(s, offset);
			Size(new Vector2(Math.Abs(s.x), Math.Abs(s.y)), m);
			m.reach = m.round + m.half.magnitude;
			return m;
		}

		internal virtual void Size(Vector2 scale, Shape m) { }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override void Size(Vector2 scale, Shape m) { m.round = radius * Math.Max(scale.x, scale.y); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override void Size(Vector2 scale, Shape m) { m.half = new Vector2(size.x * scale.x, size.y * scale.y) / 2; }
	}

	/// <summary>
	/// This stub measures it as a plain box of its size, without the rounded ends Unity gives a
	/// capsule.
	/// </summary>
	public class CapsuleCollider2D : BoxCollider2D { }

	public struct ContactPoint2D { public Vector2 point; }

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		static HashSet<int> ignored = new HashSet<int>();
		static Dictionary<long, Collider2D.Shape[]> touching = new Dictionary<long, Collider2D.Shape[]>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			int key = Math.Min(a, b) * 32 + Math.Max(a, b);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		static bool Ignored(int a, int b) { return ignored.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

		static List<Collider2D.Shape> Live()
		{
			return Engine.behaviours.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).Select(c => c.Measure()).ToList();
		}

		// Point of b nearest to p, in world space.
		static Vector2 Nearest(Collider2D.Shape b, Vector2 p)
		{
			Vector2 d = p - b.center;
			if (b.half == Vector2.zero)
			{
				float m = d.magnitude;
				return m == 0 ? b.center : b.center + d / m * Math.Min(m, b.round);
			}
			float x = Math.Max(-b.half.x, Math.Min(b.half.x, Dot(d, b.ax)));
			float y = Math.Max(-b.half.y, Math.Min(b.half.y, Dot(d, b.ay)));
			return b.center + b.ax * x + b.ay * y;
		}

		static bool Overlap(Collider2D.Shape a, Collider2D.Shape b)
		{
			if ((a.center - b.center).magnitude > a.reach + b.reach) return false;
			if (a.half == Vector2.zero) return Touches(b, a.center, a.round);
			if (b.half == Vector2.zero) return Touches(a, b.center, b.round);
			return !Separated(a, b) && !Separated(b, a);
		}

		static bool Touches(Collider2D.Shape b, Vector2 p, float r) { return (Nearest(b, p) - p).magnitude <= r + 1e-4f; }

		// Separating axis test of two boxes along a's axes.
		static bool Separated(Collider2D.Shape a, Collider2D.Shape b)
		{
			Vector2 d = b.center - a.center;
			for (int i = 0; i < 2; i++)
			{
				Vector2 n = i == 0 ? a.ax : a.ay;
				float rb = Math.Abs(Dot(b.ax, n)) * b.half.x + Math.Abs(Dot(b.ay, n)) * b.half.y;
				if (Math.Abs(Dot(d, n)) > (i == 0 ? a.half.x : a.half.y) + rb) return true;
			}
			return false;
		}
		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		/// <summary>
		/// Bodies move only by velocity or MovePosition here, with no gravity, mass or forces, and
		/// overlapping colliders are never pushed apart. Unlike Unity, contacts produce only the
		/// Enter, Stay and Exit messages.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in Engine.behaviours.OfType<Rigidbody2D>().Where(r => r.isActiveAndEnabled).ToList())
			{
				Vector3 p = rb.transform.position;
				Vector2 next = rb.moveTo ?? (Vector2)p + rb.velocity * dt;
				rb.moveTo = null;
				if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) next.x = p.x;
				if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) next.y = p.y;
				rb.transform.position = new Vector3(next.x, next.y, p.z);
			}
			// Sweep along x: only shapes whose spans overlap there are tested.
			List<Collider2D.Shape> live = Live().OrderBy(m => m.center.x - m.reach).ToList();
			var now = new Dictionary<long, Collider2D.Shape[]>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count && live[j].center.x - live[j].reach <= live[i].center.x + live[i].reach; j++)
				{
					Collider2D.Shape a = live[i].c.id < live[j].c.id ? live[i] : live[j], b = a == live[i] ? live[j] : live[i];
					if ((a.body == null && b.body == null) || a.body == b.body || Ignored(a.c.gameObject.layer, b.c.gameObject.layer)) continue;
					if (Overlap(a, b)) now[(long)a.c.id << 32 | (uint)b.c.id] = new[] { a, b };
				}
			foreach (var pair in now)
				Send(pair.Value, touching.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
			foreach (var pair in touching.Where(p => !now.ContainsKey(p.Key)).ToList())
				Send(pair.Value, "Exit2D");
			touching = now;
		}

		static void Send(Collider2D.Shape[] pair, string phase)
		{
			bool trigger = pair[0].c.isTrigger || pair[1].c.isTrigger;
			Deliver(pair[0], pair[1], trigger, phase);
			Deliver(pair[1], pair[0], trigger, phase);
		}

		static void Deliver(Collider2D.Shape self, Collider2D.Shape other, bool trigger, string phase)
		{
			if (self.c.destroyed || other.c.destroyed) return;
			object arg = trigger ? (object)other.c : new Collision2D { collider = other.c, contacts = new[] { new ContactPoint2D { point = Nearest(other, self.center) } } };
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.c.gameObject.SendMessage(name, arg);
			if (self.body != null && self.body.gameObject != self.c.gameObject && !self.body.destroyed) self.body.gameObject.SendMessage(name, arg);
		}

		/// <summary>
		/// Unlike Unity's continuous sweep, this samples the circle every half radius (at least
		/// 0.05) along the path, so a thin collider that falls between samples can be missed. The
		/// hit holds only the collider, with no point, normal or distance.
		/// </summary>
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			List<Collider2D.Shape> targets = Engine.behaviours.OfType<Collider2D>().Where(c => c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0).Select(c => c.Measure()).ToList();
			direction = direction / direction.magnitude;
			float step = Math.Max(radius / 2, 0.05f);
			for (float d = 0; d <= distance + step / 2; d += step)
			{
				Vector2 at = origin + direction * Math.Min(d, distance);
				Collider2D.Shape hit = targets.Where(c => Touches(c, at, radius)).OrderBy(c => (c.center - at).magnitude).FirstOrDefault();
				if (hit != null) return new RaycastHit2D { collider = hit.c };
			}
			return new RaycastHit2D();
		}
	}
}

// Stand-in for the Unity engine's 2D physics: colliders, rigidbodies, contacts, triggers and casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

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
		internal Rigidbody2D body { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal Vector2 center { get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, offset); } }
		// Half extents along the object's axes; a circle has none.
		internal virtual Vector2 half { get { return Vector2.zero; } }
		internal virtual float round { get { return 0; } }
		protected float ScaleOf(float v, bool y) { Vector3 s = transform.lossyScale; return v * Math.Abs(y ? s.y : s.x); }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float round { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half { get { return new Vector2(ScaleOf(size.x, false), ScaleOf(size.y, true)) / 2; } }
	}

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
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		static HashSet<int> ignored = new HashSet<int>();
		static Dictionary<Tuple<Collider2D, Collider2D>, bool> touching = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			int key = Math.Min(a, b) * 32 + Math.Max(a, b);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		static bool Ignored(int a, int b) { return ignored.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

		static List<Collider2D> Live()
		{
			return Engine.behaviours.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
		}

		// Point of b nearest to p, in world space.
		static Vector2 Nearest(Collider2D b, Vector2 p)
		{
			Vector2 c = b.center;
			Vector2 d = p - c;
			if (b.half == Vector2.zero)
			{
				float m = d.magnitude;
				return m == 0 ? c : c + d / m * Math.Min(m, b.round);
			}
			Quaternion r = b.transform.rotation;
			Vector2 l = Quaternion.Inverse(r) * (Vector3)d;
			l = new Vector2(Math.Max(-b.half.x, Math.Min(b.half.x, l.x)), Math.Max(-b.half.y, Math.Min(b.half.y, l.y)));
			return c + (Vector2)(r * (Vector3)l);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a.half == Vector2.zero) return Touches(b, a.center, a.round);
			if (b.half == Vector2.zero) return Touches(a, b.center, b.round);
			return !Separated(a, b) && !Separated(b, a);
		}

		static bool Touches(Collider2D b, Vector2 p, float r) { return (Nearest(b, p) - p).magnitude <= r + 1e-4f; }

		// Separating axis test of two boxes along a's axes.
		static bool Separated(Collider2D a, Collider2D b)
		{
			Vector2[] axes = { a.transform.right, a.transform.up };
			Vector2[] bAxes = { b.transform.right, b.transform.up };
			Vector2 d = b.center - a.center;
			for (int i = 0; i < 2; i++)
			{
				Vector2 n = axes[i];
				float ra = i == 0 ? a.half.x : a.half.y;
				float rb = Math.Abs(Dot(bAxes[0], n)) * b.half.x + Math.Abs(Dot(bAxes[1], n)) * b.half.y;
				if (Math.Abs(Dot(d, n)) > ra + rb) return true;
			}
			return false;
		}
		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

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
			List<Collider2D> live = Live();
			var now = new Dictionary<Tuple<Collider2D, Collider2D>, bool>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					Rigidbody2D ra = a.body, rb = b.body;
					if ((ra == null && rb == null) || ra == rb || Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					if (Overlap(a, b)) now[Tuple.Create(a, b)] = a.isTrigger || b.isTrigger;
				}
			foreach (var pair in now)
				Send(pair.Key, pair.Value, touching.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
			foreach (var pair in touching.Where(p => !now.ContainsKey(p.Key)).ToList())
				Send(pair.Key, pair.Value, "Exit2D");
			touching = now;
		}

		static void Send(Tuple<Collider2D, Collider2D> pair, bool trigger, string phase)
		{
			Deliver(pair.Item1, pair.Item2, trigger, phase);
			Deliver(pair.Item2, pair.Item1, trigger, phase);
		}

		static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = trigger ? (object)other : new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = Nearest(other, self.center) } } };
			string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.SendMessage(name, arg);
			Rigidbody2D rb = self.body;
			if (rb != null && rb.gameObject != self.gameObject && !rb.destroyed) rb.gameObject.SendMessage(name, arg);
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			List<Collider2D> targets = Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
			direction = direction / direction.magnitude;
			float step = Math.Max(radius / 2, 0.05f);
			for (float d = 0; d <= distance + step / 2; d += step)
			{
				Vector2 at = origin + direction * Math.Min(d, distance);
				Collider2D hit = targets.Where(c => Touches(c, at, radius)).OrderBy(c => (c.center - at).magnitude).FirstOrDefault();
				if (hit != null) return new RaycastHit2D { collider = hit, point = Nearest(hit, at), distance = Math.Min(d, distance) };
			}
			return new RaycastHit2D();
		}
	}
}

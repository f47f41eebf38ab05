// Stand-in for the Unity engine's player loop: lifecycle, frames, Invoke, coroutines, destroys, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A plain writable field here; in Unity, Time.deltaTime is a read-only property.
		/// </summary>
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float time, repeat; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		static float fixedTime;
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		internal static List<Behaviour> unstarted = new List<Behaviour>();

		internal static IEnumerable<GameObject> AllObjects() { return roots.ToList().SelectMany(r => Tree(r, false)); }

		// The object and its descendants; with activeOnly, only those whose own flag is set.
		static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				if (!activeOnly || c.gameObject.active)
					foreach (GameObject d in Tree(c.gameObject, activeOnly)) yield return d;
		}

		internal static void Wake(GameObject g)
		{
			if (building || !g.activeInHierarchy) return;
			foreach (GameObject o in Tree(g, true).ToList())
				foreach (Component c in o.components.ToList())
					if (o.activeInHierarchy) Wake(c);
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.isEnabled && b.go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void Sleep(GameObject g)
		{
			foreach (GameObject o in Tree(g, true).ToList())
				foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
				{
					coroutines.RemoveAll(co => ReferenceEquals(co.owner, b));
					if (b.awoken && b.isEnabled) Call(b, "OnDisable", null);
				}
		}

		static MethodInfo Method(Type t, string name, int args)
		{
			var key = Tuple.Create(t, name, args);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[key] = m;
		}

		/// <summary>Calls a method by name (private too) with no argument or one, as Unity's messages do.</summary>
		internal static void Call(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, arg == null ? null : new[] { arg });
				if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static void RunStarts()
		{
			List<Behaviour> due;
			while ((due = unstarted.Where(b => b.awoken && b.isActiveAndEnabled).ToList()).Count > 0)
				foreach (Behaviour b in due)
				{
					b.started = true;
					unstarted.Remove(b);
					Call(b, "Start", null);
				}
		}

		static void Broadcast(string name)
		{
			RunStarts();
			foreach (Behaviour b in behaviours.ToList())
				if (b.started && !b.destroyed && b.isActiveAndEnabled && Method(b.GetType(), name, 0) != null) Call(b, name, null);
		}

		/// <summary>Runs one frame with the given real time step.</summary>
		public static void Frame(float realDelta)
		{
			fixedTime += realDelta * Time.timeScale;
			// Fixed steps catch up without any limit after a long frame, unlike Unity, which caps
			// a frame's time at Time.maximumDeltaTime.
			while (fixedTime >= 0.02f - 1e-5f)
			{
				fixedTime -= 0.02f;
				Time.deltaTime = 0.02f;
				Broadcast("FixedUpdate");
				Physics2D.Step(0.02f);
			}
			Time.deltaTime = realDelta * Time.timeScale;
			Broadcast("Update");
			foreach (Pending p in invokes.ToList())
			{
				if (!invokes.Contains(p)) continue;
				if (p.target.destroyed) { invokes.Remove(p); continue; }
				p.time -= Time.deltaTime;
				if (p.time > 0) continue;
				if (p.repeat < 0) invokes.Remove(p); else p.time += p.repeat;
				Call(p.target, p.method, null);
			}
			// Every coroutine steps once per frame whatever it yielded; Unity would wait out a
			// WaitForSeconds or a nested coroutine before resuming.
			foreach (Coroutine co in coroutines.ToList())
				if (coroutines.Contains(co) && !co.routine.MoveNext()) coroutines.Remove(co);
			foreach (AudioSource a in behaviours.OfType<AudioSource>().ToList()) a.Advance(realDelta);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			var due = destroys;
			destroys = new List<KeyValuePair<Object, float>>();
			foreach (var d in due)
			{
				float left = d.Value - Time.deltaTime;
				if (left > 0) destroys.Add(new KeyValuePair<Object, float>(d.Key, left));
				else DestroyNow(d.Key);
			}
			SceneManagement.SceneManager.EndOfFrame();
			Input.keysDown.Clear();
		}

		/// <summary>A key press that the next frame sees.</summary>
		public static void Press(KeyCode key) { Input.keysDown.Add(key); }

		internal static void Destroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, t)); }

		/// <summary>
		/// Nothing here ever sends OnDestroy, unlike Unity, which calls it on destroyed scripts
		/// that had awoken.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled && ((Behaviour)c).awoken) Call(c, "OnDisable", null);
				Forget(c);
				c.go.components.RemoveAll(x => ReferenceEquals(x, c));
				return;
			}
			if (g.activeInHierarchy) Sleep(g);
			foreach (GameObject o in Tree(g, false).ToList())
			{
				o.destroyed = true;
				foreach (Component c in o.components) Forget(c);
			}
			if (g.transform.parent != null) g.transform.parent.children.RemoveAll(t => ReferenceEquals(t, g.transform));
			else roots.RemoveAll(r => ReferenceEquals(r, g));
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			Behaviour b = c as Behaviour;
			if (ReferenceEquals(b, null)) return;
			// By reference: destroyed objects compare equal to one another, as Unity's null does.
			behaviours.RemoveAll(x => ReferenceEquals(x, b));
			unstarted.RemoveAll(x => ReferenceEquals(x, b));
			invokes.RemoveAll(p => ReferenceEquals(p.target, b));
			coroutines.RemoveAll(co => ReferenceEquals(co.owner, b));
		}

		/// <summary>Builds a scene: objects made in build are woken together once it returns.</summary>
		public static void Build(Action build)
		{
			List<GameObject> before = roots.ToList();
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject g in roots.Except(before).ToList()) Wake(g);
		}

		internal static void DestroyScene()
		{
			foreach (GameObject g in roots.Where(r => !r.kept).ToList()) DestroyNow(g);
			destroys.RemoveAll(d => d.Key.destroyed);
		}

		internal static T Clone<T>(T original, GameObject src, Transform parent, Vector3 pos, Quaternion rot, bool world) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			bool was = building;
			building = true;
			GameObject copy = CopyTree(src, map);
			foreach (var kv in map.ToList())
				if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			if (world) { copy.transform.position = pos; copy.transform.rotation = rot; }
			else { copy.transform.localPosition = pos; copy.transform.localRotation = rot; }
			building = was;
			Wake(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g;
			foreach (Component c in src.components)
			{
				if (c is Transform)
				{
					if (c is RectTransform) g.transform.SwapFor(new RectTransform());
					map[c] = g.transform;
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.children)
				CopyTree(ch.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		// Engine components copy their whole state; scripts copy their public fields only.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// Private script fields marked SerializeField are not copied, unlike Unity's
			// Instantiate, which copies them along with the public ones.
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (engine || f.IsPublic)) f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m)) return m;
			Array a = v as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			Events.UnityEventBase e = v as Events.UnityEventBase;
			return e != null ? e.Copy() : v;
		}
	}
}

// Stand-in for the Unity engine's object model: Object, GameObject, components, Transform, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns the bare name in this stub, whereas Unity's Object.ToString appends the type
		/// name in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
			return Engine.Clone(original, src, parent, src.transform.localPosition, src.transform.localRotation, false);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
			return Engine.Clone(original, src, parent, position, rotation, true);
		}

		public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// This stub marks the root of a child object as kept, whereas Unity applies
			// DontDestroyOnLoad only to root objects and logs a warning for anything else.
			go.transform.root.gameObject.kept = true;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched here, so asking for GameObject finds nothing in this
			// stub, whereas Unity returns the active GameObjects.
			return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal bool kept;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.roots.Add(this);
			Engine.Wake(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is Behaviour) { Engine.behaviours.Add((Behaviour)c); Engine.unstarted.Add((Behaviour)c); }
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) Engine.Sleep(this);
			else if (!was && activeInHierarchy) Engine.Wake(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// Unlike Unity, this stub does not also add the components named by a RequireComponent
		/// attribute on T.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			if (typeof(T) == typeof(RectTransform) && !(tr is RectTransform)) tr.SwapFor(new RectTransform());
			else Attach(new T());
			T c = GetComponent<T>();
			if (activeInHierarchy && !Engine.building) Engine.Wake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject root = Engine.roots.FirstOrDefault(r => r.name == parts[0] && r.activeInHierarchy);
				Transform t = root == null ? null : root.transform.Find(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that was never defined gives an empty array in this stub, whereas Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.tr; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>()
		{
			if (!go.activeInHierarchy) return default(T);
			T c = go.GetComponent<T>();
			if (c != null) return c;
			foreach (Transform ch in transform.children)
			{
				c = ch.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go != null && go.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		[NonSerialized] internal bool awoken, started;
		public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, time = time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, time = time, repeat = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.target == this && p.method == methodName); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext()) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// World position, rotation and scale in one walk up the parents.
		internal void World(out Vector3 p, out Quaternion r, out Vector3 s)
		{
			p = localPosition; r = localRotation; s = localScale;
			if (parentT == null) return;
			Vector3 pp, ps;
			Quaternion pr;
			parentT.World(out pp, out pr, out ps);
			p = pr * Vector3.Scale(ps, p) + pp;
			r = pr * r;
			s = Vector3.Scale(ps, s);
		}
		public Vector3 lossyScale { get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return s; } }
		public Vector3 position
		{
			get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return p; }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 pp, ps;
				Quaternion pr;
				parentT.World(out pp, out pr, out ps);
				localPosition = Unscale(Quaternion.Inverse(pr) * (value - pp), ps);
			}
		}
		public Quaternion rotation
		{
			get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return r; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		static Vector3 Unscale(Vector3 v, Vector3 s) { return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z); }

		/// <summary>
		/// This property can only be set in this stub, whereas Unity's eulerAngles can also be
		/// read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(go);
			parentT = p;
			if (p != null) p.children.Add(this); else Engine.roots.Add(go);
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (Engine.building) return;
			if (was && !go.activeInHierarchy) Engine.Sleep(go);
			else if (!was && go.activeInHierarchy) Engine.Wake(go);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		internal void SwapFor(Transform t)
		{
			t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
			t.parentT = parentT; t.children = children;
			foreach (Transform c in children) c.parentT = t;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = t;
			go.components[go.components.IndexOf(this)] = t;
			t.go = go; go.tr = t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 offsetMax;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes straight to standard output; Unity sends the message to its console and log
		/// instead.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

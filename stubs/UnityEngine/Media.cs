// Stand-in for the Unity engine's assets, rendering, audio, animation, camera, input and device settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture2D : Object { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		[NonSerialized] Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void Stop() { enabled = false; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second unless set, unlike Unity, where length is the clip's real
		/// duration and is read-only.
		/// </summary>
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { time = 0; playing = clip != null && isActiveAndEnabled; }
		public void Stop() { playing = false; time = 0; }
		internal void Advance(float dt)
		{
			if (playing && (time += dt * Math.Abs(pitch)) >= clip.length) Stop();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Assumes an orthographic camera facing +z and ignores its rotation, unlike Unity,
			// which applies the camera's full projection and orientation.
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool quitRequested;
		/// <summary>
		/// Only sets a flag and prints, unlike Unity, which shuts the player down.
		/// </summary>
		public static void Quit() { quitRequested = true; Console.WriteLine("Application.Quit"); }
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static int vSyncCount = 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Math.Max(0, Math.Min(5, index)); }
		public static int GetQualityLevel() { return level; }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	/// <summary>Saved values, kept in playerprefs.txt in the current folder: key, type and value a line.</summary>
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static Dictionary<string, object> values;
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!System.IO.File.Exists(File)) return values;
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					string[] f = line.Split('\t');
					if (f.Length < 3) continue;
					var inv = System.Globalization.CultureInfo.InvariantCulture;
					values[f[0]] = f[1] == "int" ? int.Parse(f[2], inv) : f[1] == "float" ? float.Parse(f[2], inv) : (object)f[2];
				}
				return values;
			}
		}
		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(File, lines);
		}
		static T Get<T>(string key, T fallback) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		/// <summary>
		/// Every change is written to the file at once, whereas Unity writes prefs to disk on quit
		/// or on PlayerPrefs.Save.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}

using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The console host: it plays the engine's part, loading scenes, running frames and passing typed input to the game.</summary>
public static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Main()
	{
		MenuScenes.Register();
		Run("load MainMenu");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			if (!Run(line)) break;
	}

	/// <summary>
	/// Seconds per frame at the target rate, or 60 fps when no rate is set. A rate of 30 gives
	/// about 0.0333; the default -1 gives 1/60, about 0.0167.
	/// </summary>
	static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

	static GameObject Find(string path)
	{
		GameObject g = GameObject.Find(path);
		if (g == null) Console.WriteLine("No active object at " + path);
		return g;
	}

	/// <summary>Runs one command; false once the host should end.</summary>
	public static bool Run(string line)
	{
		// Only these three exception kinds are caught. They come from a missing word, a number
		// that won't parse, an unknown key name or an unknown scene; any other exception leaves
		// Main.
		try { return Command(line); }
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("Could not read: " + line);
			return true;
		}
	}

	static bool Command(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		// Only object commands treat their second word as a path. load, wait, key and show take a
		// scene, a number, a key name or an optional path, so they skip Find and its "No active
		// object" message.
		GameObject g = a.Length > 1 && a[0] != "load" && a[0] != "wait" && a[0] != "key" && a[0] != "show" ? Find(a[1]) : null;
		switch (a[0])
		{
			case "load":
				if (!SceneManager.builders.ContainsKey(a[1])) throw new ArgumentException(a[1]);
				SceneManager.LoadScene(a[1]);
				// Neither frame advances time, so no FixedUpdate step fires and no invoke or
				// delayed destroy counts down. Start still runs in each frame's broadcast.
				Engine.Frame(0);
				Engine.Frame(0);
				break;
			case "wait":
				Wait(float.Parse(a[1], Inv));
				break;
			case "click":
				if (g != null) foreach (IPointerClickHandler h in g.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
				break;
			case "set":
				if (g == null) break;
				// Each control kind is checked on its own, so an object with several gets all of
				// them from the same word. Text that isn't a number, given to a Slider, throws and
				// is reported as unreadable.
				if (g.GetComponent<Slider>() != null) g.GetComponent<Slider>().value = float.Parse(a[2], Inv);
				// The toggle turns on for 1 or for true in any letter case; any other word turns
				// it off.
				if (g.GetComponent<Toggle>() != null) g.GetComponent<Toggle>().isOn = a[2] == "1" || a[2].ToLower() == "true";
				if (g.GetComponent<Dropdown>() != null) g.GetComponent<Dropdown>().value = int.Parse(a[2]);
				break;
			case "drag":
				if (g == null) break;
				RectTransform rt = g.GetComponent<RectTransform>();
				// X and Y are fractions of half the rect's size, measured from its position. For a
				// 200×40 rect at (100, 50), "drag P 1 -1" gives (100 + 100, 50 - 20) = (200, 30).
				Vector2 at = (Vector2)rt.position + new Vector2(float.Parse(a[2], Inv) * rt.sizeDelta.x / 2, float.Parse(a[3], Inv) * rt.sizeDelta.y / 2);
				// The point is stored as the mouse position so that a later release reports the
				// same spot. Pointer-down and drag reach the handlers in one step, with no frame
				// run between them.
				Input.mousePosition = at;
				PointerEventData e = new PointerEventData { position = at };
				foreach (IPointerDownHandler h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
				foreach (IDragHandler h in g.GetComponents<IDragHandler>()) h.OnDrag(e);
				break;
			case "release":
				if (g != null) foreach (IPointerUpHandler h in g.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData { position = Input.mousePosition });
				break;
			case "key":
				// The key counts as down only for the one frame run next, because each frame's end
				// clears the pressed keys.
				Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				Engine.Frame(FrameTime);
				break;
			case "send":
				// Any words after the method name are joined with single spaces into one string
				// argument; with none, the message carries no argument.
				if (g != null) g.SendMessage(a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
				break;
			case "show":
				Show(a.Length > 1 ? a[1] : null);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("Commands: load SCENE, wait SECONDS, click PATH, set PATH VALUE, drag PATH X Y, release PATH, key NAME, send OBJECT METHOD [VALUE], show [PATH], quit");
				break;
		}
		// The host also ends when the game asked to quit while the command ran.
		return !Application.quitRequested;
	}

	static void Wait(float seconds)
	{
		// Each frame's delta is the real time since the previous frame, as the engine measures it.
		Stopwatch clock = Stopwatch.StartNew();
		// Each frame sleeps until about one FrameTime after the previous frame, and the loop stops
		// once the measured total reaches the requested seconds. For "wait 0.05" at 60 fps this
		// runs about three frames, ending near 0.0167, 0.0333 and 0.05 s.
		for (double last = 0, now; last < seconds && !Application.quitRequested; last = now)
		{
			int ahead = (int)((last + FrameTime) * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
			now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
		}
	}

	/// <summary>
	/// Builds "Root/Child/Leaf" by recursing to the root first, then appending each name.
	/// </summary>
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	static void Show(string path)
	{
		Transform[] all = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().ToArray();
		// A trailing slash is dropped, so "Menu/" and "Menu" select the same subtree.
		string under = path == null ? null : path.TrimEnd('/');
		foreach (Transform t in all)
		{
			string p = PathOf(t);
			// Keeps the object at the path and its descendants. Testing the prefix with a trailing
			// "/" stops "Menu" from also matching "MenuBar".
			if (under != null && p != under && !p.StartsWith(under + "/")) continue;
			string line = p + " " + t.position.ToVector2();
			Text text = t.GetComponent<Text>();
			// Newlines are escaped so that each object stays on one output line.
			if (text != null) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
			Image img = t.GetComponent<Image>();
			if (img != null) line += " image=" + (img.sprite == null ? "none" : img.sprite.name) + " " + img.color;
			SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
			if (sr != null) line += " sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " " + sr.color;
			Slider s = t.GetComponent<Slider>();
			if (s != null) line += " slider=" + s.value.ToString("0.00", Inv);
			Toggle tg = t.GetComponent<Toggle>();
			if (tg != null) line += " toggle=" + tg.isOn;
			Dropdown d = t.GetComponent<Dropdown>();
			if (d != null) line += " dropdown=" + d.value;
			Button b = t.GetComponent<Button>();
			if (b != null) line += " button" + (b.interactable ? "" : "(disabled)");
			Console.WriteLine(line);
		}
	}
}

/*
 * Creates scene objects and components in code and caches one sprite and one audio clip per name,
 * so the scene builders can assemble whole scenes from these calls. The UI helpers all go through
 * Ui, which goes through Obj, and the component helpers go through the Add extension.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Helpers that the scene builders use to lay out objects as the scene files would.</summary>
public static class Build
{
	public const int PlayerLayer = 8, EnemyLayer = 9, FloorLayer = 10, PlayerShotLayer = 11, EnemyShotLayer = 12;
	/// <summary>
	/// One Sprite per name for the whole run: asking twice for "drone0" returns the same instance,
	/// so references match across scenes.
	/// </summary>
	static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	/// <summary>
	/// Cached like sprites; the length given on the first request for a name is kept, and later
	/// lengths for that name are ignored.
	/// </summary>
	static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// Parenting with worldPositionStays false before setting localPosition makes x and y
		// relative to the parent; z is always 0.
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	public static T Add<T>(this GameObject g, Action<T> init = null) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		// init runs before the component is returned, so a lambda that reads a loop variable sees
		// its value at that moment.
		if (init != null) init(c);
		return c;
	}

	public static Sprite Sprite(string name)
	{
		Sprite s;
		if (!sprites.TryGetValue(name, out s)) sprites[name] = s = new Sprite { name = name };
		return s;
	}

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] all = new Sprite[count];
		// Names are the prefix plus the index: Sprites("eyes", 3) yields eyes0, eyes1 and eyes2.
		for (int i = 0; i < count; i++) all[i] = Sprite(name + i);
		return all;
	}

	public static AudioClip Clip(string name, float length = 1f)
	{
		AudioClip c;
		if (!clips.TryGetValue(name, out c)) clips[name] = c = new AudioClip { name = name, length = length };
		return c;
	}

	public static GameObject Ui(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = Obj(name, parent, x, y, active);
		g.AddComponent<RectTransform>();
		return g;
	}

	public static Text Text(string name, Transform parent, string value = "", bool active = true)
	{
		return Ui(name, parent, 0, 0, active).Add<Text>(t => t.text = value);
	}

	public static Image Image(string name, Transform parent, string sprite = null, bool active = true)
	{
		return Ui(name, parent, 0, 0, active).Add<Image>(i => i.sprite = sprite == null ? null : Sprite(sprite));
	}

	public static Button Button(string name, Transform parent, UnityAction onClick = null, string label = null)
	{
		// The button's image uses a sprite named after the button, and a label goes on a child
		// named "Text".
		GameObject g = Image(name, parent, name).gameObject;
		Button b = g.Add<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		if (label != null) Text("Text", g.transform, label);
		return b;
	}

	public static Toggle Toggle(string name, Transform parent) { return Image(name, parent).gameObject.Add<Toggle>(t => t.isOn = true); }

	public static SpriteRenderer Renderer(GameObject g, string sprite, int order = 0)
	{
		return g.Add<SpriteRenderer>(r => { r.sprite = Sprite(sprite); r.sortingOrder = order; });
	}

	public static SpriteRenderer Piece(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		return Renderer(Obj(name, parent, x, y, active), name);
	}

	public static GameObject Particles(string name, Transform prefabs)
	{
		GameObject g = Obj(name, prefabs);
		g.Add<ParticleSystem>().Play();
		g.Add<DestructionManager>(d => d.deathTime = 1f);
		return g;
	}

	public static Color Hex(string hex) { return hex.hexToColor(); }
}

// Stand-in for Unity's UI: events, pointer handlers and the Text, Image, Button, Toggle, Slider and Dropdown widgets.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase Copy();
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
		internal override UnityEventBase Copy() { return new UnityEvent { calls = new List<UnityAction>(calls) }; }
	}

	public class UnityEvent<T> : UnityEventBase
	{
		List<UnityAction<T>> calls = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T arg) { foreach (UnityAction<T> a in calls.ToArray()) a(arg); }
		internal override UnityEventBase Copy() { return new UnityEvent<T> { calls = new List<UnityAction<T>>(calls) }; }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { public Vector2 position; }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
		protected bool Clickable { get { return isActiveAndEnabled && interactable; } }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();
		public void OnPointerClick(PointerEventData eventData) { if (Clickable) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
		public void OnPointerClick(PointerEventData eventData) { if (Clickable) isOn = !isOn; }
	}

	public class Slider : Selectable
	{
		public RectTransform fillRect;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float v;
		/// <summary>
		/// Always clamped to 0..1 in this stub, whereas Unity's Slider clamps to its minValue and
		/// maxValue, which this stub lacks.
		/// </summary>
		public float value { get { return v; } set { value = Mathf.Clamp01(value); if (v == value) return; v = value; onValueChanged.Invoke(value); } }
	}

	public class Dropdown : Selectable
	{
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();
		int v;
		public int value { get { return v; } set { if (v == value) return; v = value; onValueChanged.Invoke(value); } }
	}
}

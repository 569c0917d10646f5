// Stand-in for the engine's UI controls (Button, Toggle, Slider, ScrollRect, InputField): their state and events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Image image { get; set; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		// A click as the event system delivers it: heard only while the button is active and interactable.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		ToggleGroup group0;

		public ToggleGroup group
		{
			get => group0;
			set { group0?.toggles.Remove(this); group0 = value; value?.toggles.Add(this); }
		}

		// Turning one on turns the others of its group off; each change is announced.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (value && group0 != null)
					foreach (var t in group0.toggles.ToArray()) if (t != this) t.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
		public void SetAllTogglesOff()
		{
			foreach (var t in toggles.ToArray()) t.isOn = false;
		}
	}

	public class Slider : Selectable
	{
		public float value { get; set; }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public Vector2 velocity { get; set; }
		public Vector2 normalizedPosition { get; set; }
		public float horizontalNormalizedPosition
		{
			get => normalizedPosition.x;
			set => normalizedPosition = new Vector2(value, normalizedPosition.y);
		}
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);
		public OnValidateInput onValidateInput { get; set; }
		public string text { get; set; } = "";
		public void ActivateInputField() { }
	}
}

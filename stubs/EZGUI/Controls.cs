// Stand-in for the EZGUI interface kit (global namespace): buttons, toggles, tabs, sliders, text fields
// and sprite text. Written from the game's calls: each control keeps its shown state, colour, text and
// value, and runs the scripts' delegates when the host delivers input (a tap, a drag, typing).
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject {
	GameObject gameObject { get; }
	Transform transform { get; }
	bool controlIsEnabled { get; set; }
}

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }
	public INPUT_EVENT evt;
	public Vector3 devicePos;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

public class SpriteText : MonoBehaviour {
	bool hidden;
	public Color color = Color.white;
	public string Text { get; set; } = "";
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
	public void SetColor(Color c) { color = c; }
}

public abstract class AutoSpriteControlBase : MonoBehaviour, IUIObject {
	bool hidden;
	SpriteText label;
	EZInputDelegate inputDelegate;
	EZValueChangedDelegate changeDelegate;
	public Color color = Color.white;
	public bool controlIsEnabled { get; set; } = true;

	/// <summary>The control's label, on a child object "label" made when first asked for.</summary>
	public SpriteText spriteText {
		get {
			if (label == null) {
				GameObject go = new GameObject("label");
				go.transform.parent = transform;
				label = go.AddComponent<SpriteText>();
				label.Hide(hidden);
			}
			return label;
		}
	}

	public virtual void Hide(bool tf) {
		hidden = tf;
		if (label != null) label.Hide(tf);
	}

	public bool IsHidden() { return hidden; }
	public void SetColor(Color c) { color = c; }
	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }

	protected void ValueChanged() {
		if (changeDelegate != null) changeDelegate(this);
	}

	/// <summary>A hidden, disabled or inactive control takes no input.</summary>
	protected bool TakesInput() { return !hidden && controlIsEnabled && gameObject.activeInHierarchy; }

	/// <summary>Host call: a pointer event on this control.</summary>
	public bool Deliver(POINTER_INFO.INPUT_EVENT evt, Vector3 devicePos) {
		if (!TakesInput()) return false;
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.devicePos = devicePos;
		OnInput(ptr);
		if (inputDelegate != null) inputDelegate(ref ptr);
		return true;
	}

	protected virtual void OnInput(POINTER_INFO ptr) { }
}

/// <summary>A tap calls methodToInvoke, by name, on scriptWithMethodToInvoke.</summary>
public class UIButton : AutoSpriteControlBase {
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	protected override void OnInput(POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && methodToInvoke.Length > 0) {
			scriptWithMethodToInvoke.SendMessage(methodToInvoke);
		}
	}
}

/// <summary>A tap steps to the next state, then calls the method.</summary>
public class UIStateToggleBtn : UIButton {
	const int stateCount = 2;
	public int StateNum { get; private set; }
	public void SetState(int s) { StateNum = s; }

	protected override void OnInput(POINTER_INFO ptr) {
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) StateNum = (StateNum + 1) % stateCount;
		base.OnInput(ptr);
	}
}

/// <summary>A tap turns the tab on and brings in its panel; any change of Value runs the value-changed delegates.</summary>
public class UIPanelTab : UIButton {
	bool tabValue;
	public UIPanelManager panelManager;
	public UIPanelBase panel;

	public bool Value {
		get { return tabValue; }
		set {
			if (tabValue == value) return;
			tabValue = value;
			ValueChanged();
		}
	}

	protected override void OnInput(POINTER_INFO ptr) {
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		if (panelManager != null && panel != null) panelManager.BringIn(panel);
		Value = true;
	}
}

public class UIScrollKnob : AutoSpriteControlBase { }

public class UISlider : AutoSpriteControlBase {
	float sliderValue;
	UIScrollKnob knob;
	public float width = 100;

	public float Value { get { return sliderValue; } set { sliderValue = Mathf.Clamp(value, 0f, 1f); } }
	public Color Color { get { return color; } }

	public UIScrollKnob GetKnob() {
		if (knob == null) {
			GameObject go = new GameObject("knob");
			go.transform.parent = transform;
			knob = go.AddComponent<UIScrollKnob>();
		}
		return knob;
	}

	/// <summary>Host call: drag the knob to value (0 to 1), then let go.</summary>
	public bool Drag(float value) {
		if (!TakesInput()) return false;
		Value = value;
		Deliver(POINTER_INFO.INPUT_EVENT.DRAG, Vector3.zero);
		return Deliver(POINTER_INFO.INPUT_EVENT.RELEASE, Vector3.zero);
	}
}

public class UITextField : AutoSpriteControlBase {
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);
	ValidationDelegate validator;
	public string Text { get; set; } = "";

	public void SetValidationDelegate(ValidationDelegate del) { validator = del; }

	/// <summary>Host call: type text, one character at a time, each through the validation delegate.</summary>
	public bool Type(string typed) {
		if (!TakesInput()) return false;
		foreach (char c in typed) {
			string next = Text + c;
			int insertionPoint = next.Length;
			Text = validator != null ? validator(this, next, ref insertionPoint) : next;
		}
		return true;
	}
}

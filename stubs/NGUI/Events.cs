// Small working replacement for NGUI's event classes that the game calls (no registry serves NGUI):
// buttons, toggles and listeners react to the OnClick and OnPress messages of a tap.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		Add(list, callback);
	}

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.callback();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public State state;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void SetState(State state, bool immediate)
	{
		this.state = state;
	}

	void OnClick()
	{
		if (enabled)
			EventDelegate.Execute(onClick);
	}

	public override string ToString() { return enabled ? "button" : "button (disabled)"; }
}

/// <summary>
/// A tap flips it; a toggle of a group is turned on only, and turns the others of its group off.
/// </summary>
public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> all = new List<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool state;

	public UIToggle()
	{
		all.RemoveAll(t => t == null);
		all.Add(this);
	}

	public bool value
	{
		get { return state; }
		set {
			if (state == value)
				return;
			state = value;
			if (value && group != 0)
				foreach (UIToggle t in all.ToArray())
					if (t != this && t != null && t.group == group)
						t.value = false;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick()
	{
		if (group == 0 || !value)
			value = !value;
	}

	public override string ToString() { return value ? "[x]" : "[ ]"; }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wires the buttons of every screen: AddEvent puts a PressEvent on the target and registers the
/// handler, and Update polls every PressEvent once per frame, since PressEvent never polls itself.
/// </summary>
public class EventManager : MonoBehaviour
{
	private static EventManager instance;
	public static EventManager Instance { get { return instance; } }

	public enum InputType
	{
		ON_PRESS,
		ON_RELEASE,
		ON_RELEASE_OUTSIDE
	}

	private List<PressEvent> ml_pressEvent = new List<PressEvent>();

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		ml_pressEvent.Clear();
		instance = null;
	}

	/// <summary>
	/// One PressEvent per target, with one handler per input type: a second call for the same
	/// target and type replaces the handler, while the other types keep theirs. With an argument
	/// the handler is reached by SendMessage, without one by Invoke.
	/// </summary>
	public void AddEvent(GameObject target, InputType type, MonoBehaviour receiver, string method, object arg, Camera cam)
	{
		PressEvent pressEvent = target.GetComponent<PressEvent>();
		if (pressEvent == null)
		{
			pressEvent = target.AddComponent<PressEvent>();
		}
		if (!ml_pressEvent.Contains(pressEvent))
		{
			ml_pressEvent.Add(pressEvent);
		}

		pressEvent.Target = target;
		pressEvent.OCamera = cam;

		switch (type)
		{
			case InputType.ON_PRESS:
				pressEvent.OnPress_RegisterInfo(receiver, method, arg);
				break;
			case InputType.ON_RELEASE:
				pressEvent.OnRelease_RegisterInfo(receiver, method, arg);
				break;
			case InputType.ON_RELEASE_OUTSIDE:
				pressEvent.OnReleaseOutside_RegisterInfo(receiver, method, arg);
				break;
		}
	}

	/// <summary>
	/// Buttons go with their scene or popup, so destroyed PressEvents are dropped here. A handler
	/// may add events while the list is walked; those are polled from the next frame.
	/// </summary>
	void Update()
	{
		for (int i = ml_pressEvent.Count - 1; i >= 0; i--)
		{
			if (ml_pressEvent[i] == null)
			{
				ml_pressEvent.RemoveAt(i);
			}
		}

		int count = ml_pressEvent.Count;
		for (int i = 0; i < count; i++)
		{
			if (ml_pressEvent[i] != null)
			{
				ml_pressEvent[i].CheckInput();
			}
		}
	}
}

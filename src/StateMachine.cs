using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A state callback, given to StateMachine.AddCallback as a method group or new Callback(X).
/// </summary>
public delegate void Callback();

/// <summary>
/// Runs an Animation as a set of named states, one clip each. Its owner adds it at run time, calls
/// Init, registers the states and their callbacks, then moves between them with SetState.
/// </summary>
public class StateMachine : MonoBehaviour
{
	public enum AnimationMode
	{
		Play,
		Crossfade
	}

	/// <summary>
	/// Callback kinds for AddCallback: the load callback runs once each time the state is entered,
	/// the update callback runs every frame while the state is the current one.
	/// </summary>
	public const int callback_state_load = 0;
	public const int callback_update = 1;

	/// <summary>
	/// Logs every state change when set.
	/// </summary>
	public bool showDebug = false;

	private Animation anim;
	private string currentState;
	private Dictionary<string, Callback>[] callbacks = { new Dictionary<string, Callback>(), new Dictionary<string, Callback>() };

	/// <summary>
	/// Every owner passes true except ZombieArmNoRig; nothing in the owners depends on the flag,
	/// so it changes nothing here.
	/// </summary>
	public void Init(Animation _anim, bool _flag)
	{
		anim = _anim;
	}

	void Update()
	{
		// The callback may change the state; the new state's update runs from the next frame.
		Run(callback_update);
	}

	/// <summary>
	/// A state is the clip of that name; its wrap mode is set here.
	/// </summary>
	public void AddState(string name, WrapMode wrapMode)
	{
		anim[name].wrapMode = wrapMode;
	}

	/// <summary>
	/// One callback per kind and state; a second one of the same kind replaces the first.
	/// </summary>
	public void AddCallback(string state, int kind, Callback callback)
	{
		callbacks[kind][state] = callback;
	}

	/// <summary>
	/// Asking again for the current state while its clip still plays changes nothing, so owners may
	/// ask every frame. A state whose Once clip has ended is entered again.
	/// </summary>
	public void SetState(string name, AnimationMode mode)
	{
		if (name == currentState && IsPlaying())
			return;

		if (showDebug)
			Debug.Log(gameObject.name + " state " + currentState + " -> " + name);

		currentState = name;
		if (mode == AnimationMode.Crossfade)
			anim.CrossFade(name);
		else
			anim.Play(name);

		Run(callback_state_load);
	}

	/// <summary>
	/// False once the current state's clip has stopped, which a Once clip does at its end.
	/// </summary>
	public bool IsPlaying()
	{
		return currentState != null && anim.IsPlaying(currentState);
	}

	public string GetCurrentState()
	{
		return currentState;
	}

	/// <summary>
	/// The current state's AnimationState, null before the first SetState.
	/// </summary>
	public AnimationState animationState
	{
		get { return currentState == null ? null : anim[currentState]; }
	}

	/// <summary>
	/// Mixes two clips: weight 0 is all of from, 1 all of to.
	/// </summary>
	public void BlendAnimation(string from, string to, float weight)
	{
		anim.Blend(from, 1f - weight);
		anim.Blend(to, weight);
	}

	/// <summary>
	/// Puts the states on one layer and keeps their normalized times together, so they can be
	/// blended.
	/// </summary>
	public void SyncLayer(string[] states, int layer)
	{
		foreach (string state in states)
		{
			anim[state].layer = layer;
		}
		anim.SyncLayer(layer);
	}

	private void Run(int kind)
	{
		Callback callback;
		if (currentState != null && callbacks[kind].TryGetValue(currentState, out callback))
			callback();
	}
}

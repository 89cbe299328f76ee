/*
 * Drives an arm animation through a StateMachine added at Start: it plays In once, SetOut plays
 * Out, and Out's update callback switches to the looping Wave once Out stops playing.
 */
using UnityEngine;

public class ZombieArmNoRig : MonoBehaviour
{
	public const string STATE_WAVE 	= "Wave";
	public const string STATE_OUT 	= "Out";
	public const string STATE_IN 	= "In";

	StateMachine SM;

	void Start () {
		//Animation Setup
		SM = gameObject.AddComponent<StateMachine>();
		SM.Init (animation, false);
		SM.showDebug=false;

		//Animation State setup
		SM.AddState(STATE_WAVE, WrapMode.Loop);
		SM.AddState(STATE_OUT, WrapMode.Once);
		SM.AddState(STATE_IN, WrapMode.Once);
		SM.AddCallback(STATE_OUT, StateMachine.callback_update, Out_Update);

		SM.SetState(STATE_IN, StateMachine.AnimationMode.Play);
	}
	
	void OnDestroy()
	{
		SM = null;	
	}

	/// <summary>
	/// Needs Start to have run, since SM is created there.
	/// </summary>
	public void SetOut()
	{
		SM.SetState(STATE_OUT, StateMachine.AnimationMode.Play);
	}

	public void Out_Update()
	{
		if( !SM.IsPlaying() )
		{
			SM.SetState( STATE_WAVE, StateMachine.AnimationMode.Play);
		}
	}

}

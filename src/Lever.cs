/*
 * Toggles a two-position lever. The transition animation is chosen by which zombie character is
 * selected, and that character is made to push or pull the lever. Activate and Desactivate both
 * flip positionStart and start a transition. The shared update callback returns to the looping
 * idle for the new position once the clip stops. Awake must register every state before SetIdle
 * plays the starting idle.
 */
using UnityEngine;

public class Lever : MonoBehaviour
{
	private const string STATE_FULL_BACK_2_FRONT = "FullBack2Front";
	private const string STATE_FULL_FRONT_2_BACK = "FullFront2Back";
	
	private const string STATE_IDLE_FRONT = "IdleBack";
	private const string STATE_IDLE_BACK = "IdleFront";
	
	private const string STATE_TORSO_BACK_2_FRONT = "TorsolBack2Front";
	private const string STATE_TORSO_FRONT_2_BACK = "TorsolFront2Back";
	
	public enum POSITION
	{
		BACK,
		FRONT
	};
	
	public POSITION positionStart;
	
	private StateMachine SM;
	
	/// <summary>
	/// Frames since this lever began updating. Push and pull calls are skipped until this exceeds
	/// 5.
	/// </summary>
	private int timer;
	
	
	// Use this for initialization
	private void Awake()
	{		
        SM = gameObject.AddComponent<StateMachine>();
        SM.Init(animation, true);
        SM.showDebug = false;
		
        SM.AddState(STATE_FULL_BACK_2_FRONT, WrapMode.Once);
        SM.AddState(STATE_FULL_FRONT_2_BACK, WrapMode.Once);
		
        SM.AddState(STATE_TORSO_BACK_2_FRONT, WrapMode.Once);
        SM.AddState(STATE_TORSO_FRONT_2_BACK, WrapMode.Once);
		
        SM.AddState(STATE_IDLE_FRONT, WrapMode.Loop);
        SM.AddState(STATE_IDLE_BACK, WrapMode.Loop);
        
        // All four transition states share one callback, which only checks whether the clip has
        // finished.
        SM.AddCallback(STATE_FULL_BACK_2_FRONT, StateMachine.callback_update, State_Front_Back);
        SM.AddCallback(STATE_FULL_FRONT_2_BACK, StateMachine.callback_update, State_Front_Back);
		
        SM.AddCallback(STATE_TORSO_BACK_2_FRONT, StateMachine.callback_update, State_Front_Back);
        SM.AddCallback(STATE_TORSO_FRONT_2_BACK, StateMachine.callback_update, State_Front_Back);
		
		SetIdle();
	}
	
	// Update is called once per frame
	private void Update()
	{
		timer++;
	}
	
	private void OnDestroy()
	{
		SM = null;
	}
	
	public void Activate()
	{
		// positionStart is flipped before the animation starts, so SetIdle later picks the idle
		// for the new position.
		if (positionStart == POSITION.BACK)
		{
			positionStart = POSITION.FRONT;
			SetBack2Front();
		}
		else if (positionStart == POSITION.FRONT)
		{
			positionStart = POSITION.BACK;
			SetFront2Back();
		}
	}
	
	public void Desactivate()
	{
		Activate();
	}
	
	private void State_Front_Back(){
		
        if (!SM.IsPlaying()){
			SetIdle();
		}
	}
	
	private void SetIdle()
	{
		if (positionStart == POSITION.BACK)
		{
			SM.SetState(STATE_IDLE_BACK, StateMachine.AnimationMode.Play);
		}
		else if (positionStart == POSITION.FRONT)
		{
			SM.SetState(STATE_IDLE_FRONT, StateMachine.AnimationMode.Play);
		}
	}
	
	private void SetBack2Front()
	{
		// The full zombie is checked first, and the torso only when the full one is not selected.
		// With neither selected nothing plays, though positionStart has already flipped.
		if (CharacterSwitcher.Instance.ZombieFull_scriptRef.bIsSelected)
		{
			SM.SetState(STATE_FULL_FRONT_2_BACK, StateMachine.AnimationMode.Play);
			// This if governs the whole if/else-if below: the facing test and the call both need
			// timer above 5. LEFT pushes and RIGHT pulls with strength 2.0, and any other facing
			// makes no call.
			if (timer > 5)
			if (CharacterSwitcher.Instance.ZombieFull_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieFull_scriptRef.LEFT)
			{
				CharacterSwitcher.Instance.ZombieFull_scriptRef.PushLever(gameObject, 2.0f);	
			}
			else if (CharacterSwitcher.Instance.ZombieFull_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieFull_scriptRef.RIGHT)
			{
				CharacterSwitcher.Instance.ZombieFull_scriptRef.PullLever(gameObject, 2.0f);	
			}
		}
		else if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.bIsSelected)
		{
			SM.SetState(STATE_TORSO_FRONT_2_BACK, StateMachine.AnimationMode.Play);
			if (timer > 5)
			if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieTorso_scriptRef.LEFT)
			{
				CharacterSwitcher.Instance.ZombieTorso_scriptRef.PushLever(gameObject, 2.0f);	
			}
			else if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieTorso_scriptRef.RIGHT)
			{
				CharacterSwitcher.Instance.ZombieTorso_scriptRef.PullLever(gameObject, 2.0f);	
			}
		}
	}
	
	private void SetFront2Back()
	{
		if (CharacterSwitcher.Instance.ZombieFull_scriptRef.bIsSelected)
		{
			SM.SetState(STATE_FULL_BACK_2_FRONT, StateMachine.AnimationMode.Play);
			// Mirrors SetBack2Front with strength -2.0 and push and pull swapped: LEFT pulls and
			// RIGHT pushes.
			if (timer > 5)
			if (CharacterSwitcher.Instance.ZombieFull_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieFull_scriptRef.LEFT)
			{
				CharacterSwitcher.Instance.ZombieFull_scriptRef.PullLever(gameObject, -2.0f);
			}
			else if (CharacterSwitcher.Instance.ZombieFull_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieFull_scriptRef.RIGHT)
			{
				CharacterSwitcher.Instance.ZombieFull_scriptRef.PushLever(gameObject, -2.0f);
			}
		}
		else if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.bIsSelected)
		{
			SM.SetState(STATE_TORSO_BACK_2_FRONT, StateMachine.AnimationMode.Play);
			if (timer > 5)
			if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieTorso_scriptRef.LEFT)
			{
				CharacterSwitcher.Instance.ZombieTorso_scriptRef.PullLever(gameObject, -2.0f);
			}
			else if (CharacterSwitcher.Instance.ZombieTorso_scriptRef.sSideFace == CharacterSwitcher.Instance.ZombieTorso_scriptRef.RIGHT)
			{
				CharacterSwitcher.Instance.ZombieTorso_scriptRef.PushLever(gameObject, -2.0f);
			}
		}
	}
}

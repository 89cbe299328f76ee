/*
 * Opens a door once enough activations are counted and closes it when the count drops below the
 * threshold. Start adds a StateMachine driving the child DoorDouble's animation, so Activate and
 * Desactivate need Start to have run first. The Open and Closing clips play once, and their update
 * callbacks switch to the matching idle loop when the clip ends. Colliders are re-enabled as soon
 * as closing starts but disabled only after the opening clip finishes.
 */
using UnityEngine;

public class DoorDouble : MonoBehaviour
{
	public int qteToActivate = 1;
	
	private const string	STATE_IDLE_CLOSE="Idle_Close";
	private const string	STATE_IDLE_OPEN="Idle_Open";
	private const string	STATE_OPEN="Open";
	private const string	STATE_CLOSING="Closing";

	private int qteActivate;
	private bool isOpen;
	
	private StateMachine SM;
	
	public void Start()
	{
		SM=gameObject.AddComponent<StateMachine>();
		SM.Init(transform.Find("DoorDouble").animation,true);
		SM.showDebug=false;
		
		SM.AddState(STATE_IDLE_CLOSE,WrapMode.Loop);
		SM.AddState(STATE_IDLE_OPEN,WrapMode.Loop);
		SM.AddState(STATE_OPEN,WrapMode.Once);
		SM.AddState(STATE_CLOSING,WrapMode.Once);
		
		SM.AddCallback(STATE_OPEN,StateMachine.callback_update,State_Open);
		SM.AddCallback(STATE_CLOSING,StateMachine.callback_update,State_Close);
		
		SM.SetState(STATE_IDLE_CLOSE,StateMachine.AnimationMode.Crossfade);
	}
	
	private void OnDestroy() {
		qteActivate = 0;
		isOpen = false;
		SM = null;
	}
	
	public void Activate(){
		qteActivate++;
		
		// The count is capped at qteToActivate, so with a threshold of 2, two Activate calls open
		// the door and a single Desactivate closes it again.
		if(qteActivate >= qteToActivate){
			qteActivate = qteToActivate;
			if(!isOpen){
				isOpen = true;
				OpenDoor();
			}
		}
	}
	
	public void Desactivate(){
		qteActivate--;
		
		// Floored at 0 so extra Desactivate calls do not pile up below zero.
		if(qteActivate <= 0){
			qteActivate = 0;
		}
		
		if(qteActivate < qteToActivate){
			if(isOpen){
				isOpen = false;
				CloseDoor();
			}
		}
	}

	public void AddCollider () {
		Collider[] l_Colliders = GetComponentsInChildren<Collider>();
		
		for (int i = 0; i < l_Colliders.Length; i++)
		{
			l_Colliders[i].enabled = true;
		}
	}

	public void RemoveCollider () {
		Collider[] l_Colliders = GetComponentsInChildren<Collider>();
		
		for (int i = 0; i < l_Colliders.Length; i++)
		{
			l_Colliders[i].enabled = false;
		}
	}
	
	public void OpenDoor(){
		SM.SetState(STATE_OPEN,StateMachine.AnimationMode.Crossfade);
	}
	
	public void CloseDoor(){
		SM.SetState(STATE_CLOSING,StateMachine.AnimationMode.Crossfade);
		AddCollider();
	}
	
	public void State_Close()
	{
		if(!SM.IsPlaying())
		{
			SM.SetState(STATE_IDLE_CLOSE,StateMachine.AnimationMode.Crossfade);
		}
	}
	
	public void State_Open()
	{
		if(!SM.IsPlaying())
		{
			RemoveCollider();
			SM.SetState(STATE_IDLE_OPEN,StateMachine.AnimationMode.Crossfade);
		}
	}
}

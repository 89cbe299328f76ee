/*
 * Opens a door when the summed counts passed to ActivateDoor reach qteToActivate and closes it
 * when the sum falls below, through a StateMachine that Start adds for the child DoorSingle's
 * animation. The sum is not clamped, and colliders are never changed.
 */
using UnityEngine;

public class DoorSingle : MonoBehaviour
{
	public int qteToActivate = 1;
		
	private int qteActivate;
	private bool isOpen;

	private const string	STATE_IDLE_CLOSE="Idle_Close";
	private const string	STATE_IDLE_OPEN="Idle_Open";
	private const string	STATE_OPEN="Open";
	private const string	STATE_CLOSE="Closing";
	
	private StateMachine SM;
	
	public void Start()
	{

		SM=gameObject.AddComponent<StateMachine>();
		SM.Init(transform.Find("DoorSingle").animation,true);
		SM.showDebug=false;
		
		SM.AddState(STATE_IDLE_CLOSE,WrapMode.Loop);
		SM.AddState(STATE_IDLE_OPEN,WrapMode.Loop);
		SM.AddState(STATE_OPEN,WrapMode.Once);
		SM.AddState(STATE_CLOSE,WrapMode.Once);
		
		SM.AddCallback(STATE_OPEN,StateMachine.callback_update,State_Open);
		SM.AddCallback(STATE_CLOSE,StateMachine.callback_update,State_Close);
		
		SM.SetState(STATE_IDLE_CLOSE,StateMachine.AnimationMode.Crossfade);
	}
	
	private void OnDestroy() {
		qteToActivate = 0;
		qteActivate = 0;
		isOpen = false;
		SM = null;
	}
	
	public void ActivateDoor(string qte)
	{
		// The text must parse as an integer or int.Parse throws; negative values lower the sum.
		// With a threshold of 2, "1" then "1" opens the door and "-1" closes it.
		qteActivate += int.Parse(qte);
		
		if (qteActivate >= qteToActivate)
		{
			if(!isOpen)
			{
				isOpen = true;
				Activate();
			}
			
		}else if(qteActivate < qteToActivate)
		{
			if(isOpen)
			{
				isOpen = false;
				Desactivate();
			}
		}
	}
	public void Activate(){
		Debug.Log("ACTIVATE MOI L'SAC");
		SM.SetState(STATE_OPEN,StateMachine.AnimationMode.Crossfade);
	}
	
	public void Desactivate(){
		Debug.Log("DESACTIVATE MOI L'SAC");
		SM.SetState(STATE_CLOSE,StateMachine.AnimationMode.Crossfade);
	}
	
	public void State_Open()
	{
		// Once the Open clip ends, the update callback moves to the looping idle state.
		if(!SM.IsPlaying())
		{
			SM.SetState(STATE_IDLE_OPEN,StateMachine.AnimationMode.Crossfade);
		}
	}
	
	public void State_Close()
	{
		if(!SM.IsPlaying())
		{
			SM.SetState(STATE_IDLE_CLOSE,StateMachine.AnimationMode.Crossfade);
		}
	}
}

using UnityEngine;

// Behavior of button
public class Button : MonoBehaviour
{
	/// <summary>
	/// These names must match the clips on animContainer's animation.
	/// </summary>
	private const string STATE_IDLE = "Idle";
	private const string STATE_PRESSED = "Pressed";
	private const string STATE_UNPRESSED = "UnPressed";
	
	private StateMachine SM;
	
	public GameObject animContainer;

	// Initialize the button
	void Start()
	{
		SM = gameObject.AddComponent<StateMachine>();
		SM.Init(animContainer.animation, true);
		SM.showDebug = false;
		
		SM.AddState(STATE_IDLE, WrapMode.Once);
		SM.AddState(STATE_PRESSED, WrapMode.Once);
		SM.AddState(STATE_UNPRESSED, WrapMode.Once);
		
		SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
	}
	
	// Destroy linked resources from static class
	void OnDestroy()
	{
		animContainer=null;
	}

	// Activate the button
	public void Activate()
	{
		SM.SetState(STATE_PRESSED, StateMachine.AnimationMode.Play);
	}
	
	// Desactivate the button
	public void Desactivate()
	{
		SM.SetState(STATE_UNPRESSED, StateMachine.AnimationMode.Play);
	}
}

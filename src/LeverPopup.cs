/*
 * Turns presses on mRef into switch activations. Awake registers press, release and
 * release-outside handlers with EventManager by method name. A press marks the character switcher
 * as busy. A release activates refSwitch if the game is neither paused nor over and the tutorial
 * allows it.
 */
using UnityEngine;

public class LeverPopup : MonoBehaviour
{
	private bool bMouseIsDown;
	private Rect spriteRect;
	private Camera mainCamera;
	public bool bHeadLinker;
	private bool bDetectMouseUp;
	
	public Switch refSwitch;
	public Transform mRef;
	
	// Use this for initialization
	private void Awake()
	{
		bDetectMouseUp = false;
		
		bMouseIsDown = false;
		
		mainCamera = Camera.main;
		
		// Handlers are found by these strings, so renaming the methods breaks them. mRef must be
		// assigned before Awake.
		EventManager.Instance.AddEvent(mRef.gameObject, EventManager.InputType.ON_PRESS, this, "OnMouseDown", null, mainCamera);
		EventManager.Instance.AddEvent(mRef.gameObject, EventManager.InputType.ON_RELEASE, this, "OnMouseUp", null, mainCamera);
		EventManager.Instance.AddEvent(mRef.gameObject, EventManager.InputType.ON_RELEASE_OUTSIDE, this, "OnMouseOut", null, mainCamera);
	}
	
	private void OnDestroy()
	{
		mRef = null;
		refSwitch = null;
	}
	
	public void linkSwitch(Switch oSwitch)
	{
		refSwitch = oSwitch;
	}
	
	private void Update()
	{
		if (bMouseIsDown)
		{
			if (bDetectMouseUp == true)
			{
				OnMouseOut();
			}
		}
	}
	
	private void OnMouseDown()
	{
		if (!LevelEngine.Instance.IsPause && !LevelEngine.Instance.IsLevelOver)
		{
			CharacterSwitcher.Instance.isBubbleClick = true;
			CharacterSwitcher.Instance.setLinkMouseDown(true);
			bMouseIsDown = true;
		}
	}
	
	private void OnMouseUp()
	{
		CharacterSwitcher.Instance.isBubbleClick = false;
		CharacterSwitcher.Instance.setLinkMouseDown(false);
		bMouseIsDown = false;
		bDetectMouseUp = false;
		
		// Flags clear even while paused. refSwitch must be set through the inspector or linkSwitch
		// before a release reaches it.
		if (!LevelEngine.Instance.IsPause && !LevelEngine.Instance.IsLevelOver)
		{
			if(DynamicTutorialManager.Instance.canActivateSwitch())
			{
				DynamicTutorialManager.Instance.receiveMessage(7);
				refSwitch.Activate();
			}
		}
	}
	
	private void OnMouseOut()
	{
		CharacterSwitcher.Instance.isBubbleClick = false;
		CharacterSwitcher.Instance.setLinkMouseDown(false);
		
		bMouseIsDown = false;
		bDetectMouseUp = false;
	}
}

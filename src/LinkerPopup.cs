/*
 * Turns press and release input on mRef into a link choice on CharacterSwitcher. Awake caches the
 * main camera, and Start then registers the three handlers with EventManager. A press counts only
 * while the level is neither paused nor over, and it is refused when the tutorial blocks
 * separating the legs, separating the head or reconnecting. A release after an accepted press
 * clears the flags, calls the setter for linkType and hides all linkers. A release outside only
 * clears the flags.
 */
using UnityEngine;

public class LinkerPopup : MonoBehaviour
{
	public enum LinkType
	{
		Torso,
		Full,
		Head,
		Legs,
		Reconnect}
	;

	private bool bMouseIsDown;
	private Rect spriteRect;
	private Camera mainCamera;

	public LinkerPopup.LinkType linkType;
	public Transform mRef;
	
	void Awake ()
	{
		bMouseIsDown = false;
		mainCamera = Camera.main;
     
	}

	void Start ()
	{
		// The handlers are bound by their name as a string, so renaming OnMousDown, OnMouseUp or
		// OnMouseOut breaks the binding without a compile error.
		EventManager.Instance.AddEvent (mRef.gameObject, EventManager.InputType.ON_PRESS, this, "OnMousDown", null, mainCamera);
		EventManager.Instance.AddEvent (mRef.gameObject, EventManager.InputType.ON_RELEASE, this, "OnMouseUp", null, mainCamera);
		EventManager.Instance.AddEvent (mRef.gameObject, EventManager.InputType.ON_RELEASE_OUTSIDE, this, "OnMouseOut", null, mainCamera);
	}
	
	void OnMousDown(){
		if(!LevelEngine.Instance.IsPause && !LevelEngine.Instance.IsLevelOver){
			CharacterSwitcher.Instance.isBubbleClick = true;
			CharacterSwitcher.Instance.setLinkMouseDown(true);
			bMouseIsDown = true;
			if(!DynamicTutorialManager.Instance.canSeparateLegs() && linkType == LinkType.Legs){
				bMouseIsDown = false;
			}else
			if(!DynamicTutorialManager.Instance.canReconnect() && linkType == LinkType.Reconnect){
				bMouseIsDown = false;
			}else
			if(!DynamicTutorialManager.Instance.canSeparateHead() && linkType == LinkType.Head){
				bMouseIsDown = false;
			}
		}
	}
	
	void OnMouseUp(){
		if(bMouseIsDown){
			CharacterSwitcher.Instance.isBubbleClick = false;
			CharacterSwitcher.Instance.setLinkMouseDown(false);
			bMouseIsDown = false;
			// Full has no case, so a Full popup only clears the flags and hides the linkers.
			switch(linkType){
				case LinkType.Head:
					CharacterSwitcher.Instance.setLinkerHead();
				break;
				case LinkType.Legs:
					CharacterSwitcher.Instance.setLinkerLegs();
				break;
                case LinkType.Reconnect:
                    CharacterSwitcher.Instance.setLinkReconnect();
                break;
				case LinkType.Torso:
					CharacterSwitcher.Instance.setLinkerTorso();
				break;
			}
			
			CharacterSwitcher.Instance.HideAllLinker();
		}
	}
	
	void OnMouseOut(){
		CharacterSwitcher.Instance.isBubbleClick = false;
		CharacterSwitcher.Instance.setLinkMouseDown(false);
		bMouseIsDown = false;
	}
}

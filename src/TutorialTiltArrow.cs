/*
 * Shows a tutorial arrow at the screen centre that fades in and then swings by tweening its z
 * rotation between -20 and 20. ShowArrow places and scales it through the HUD camera and starts a
 * fade whose oncomplete callback, FadeTo, marks it visible and calls RotateDown. RotateDown and
 * RotateUp then name each other as callbacks, so the swing loops. HideArrow fades alpha to 0, and
 * its callback FadeOut parks the arrow off screen and destroys the object when no tutorial is
 * active.
 */
using UnityEngine;
using System.Collections;

public class TutorialTiltArrow : MonoBehaviour {
	
	private const int mZ_AXIS_ARROW = 6;
	
	private Transform mRefTransform;
	private Camera mRefHudCamera;
	
	private Vector3 oWorldDestination;
	private Vector3 oWorldTarget;
	
	private bool bIsVisible;
	
	private System.Collections.Hashtable itweenEffect = new System.Collections.Hashtable();
	private bool mRotateRight;
	private bool mStayAlpha;

    private void Awake() 
    {
		
		bIsVisible = false;
		
		mRefTransform = transform;
		// Forces an almost instant fade to alpha 0, whose FadeOut callback parks the arrow off
		// screen, so it starts hidden.
		HideArrow(true);
		
	}
	
	private void Start()
	{
		mRefHudCamera = HudManager.Instance.hudCamera;
	}
	
	private void Update () 
    {
		if (!DynamicTutorialManager.Instance.tutorialActive())
		{
			// Outside a tutorial, the arrow stays at its last destination only while the active
			// part is the head and not the torso. Otherwise it is parked 2000 units to the left.
			if (CharacterSwitcher.Instance.getActivePart() != CharacterSwitcher.Instance.getActiveHead() || (CharacterSwitcher.Instance.getActivePart() == CharacterSwitcher.Instance.getActiveTorso()))
			{
				mRefTransform.position = Vector3.left*2000;
			} else
			{
				mRefTransform.position = oWorldDestination;
			}
		}
    }
	
	public void ShowArrow(bool lRotateRight, bool lStayAlpha)
	{
		//show arrow
		
		mRotateRight = lRotateRight;
		mStayAlpha = lStayAlpha;

		oWorldTarget = new Vector3(Screen.width/2, Screen.height/2, 0);
		oWorldDestination = mRefHudCamera.ScreenToWorldPoint(oWorldTarget);
		
		oWorldDestination.z = mZ_AXIS_ARROW;
		mRefTransform.position = oWorldDestination;
        // Scale is relative to a 480-pixel-wide screen: at 960 pixels it becomes 2, and at 240
        // pixels it becomes 0.5.
        float lScale = Screen.width / 480.0f;
        mRefTransform.localScale = new Vector3(lScale, lScale, 1.0f);
		
		// A repeat call while visible only moves and rescales the arrow; no new fade starts.
		if (!bIsVisible)
		{
			itweenEffect.Clear();
			iTween.Stop(gameObject);
			
			if (mStayAlpha)
			{
				itweenEffect.Add("alpha", 0.5f);
			}else
			{
				itweenEffect.Add("alpha", 1);
			}
			itweenEffect.Add("time", 1);
			itweenEffect.Add("oncomplete", "FadeTo");
			
			iTween.FadeTo(gameObject, itweenEffect);
			
		}
		
	}
	
	public void HideArrow(bool bForceHide)
	{
		//hide arrow		
		
		if (bIsVisible || bForceHide)
		{
			itweenEffect.Clear();
			iTween.Stop(gameObject);
		
			itweenEffect.Add("alpha", 0f);
			
			if (bForceHide) {
				itweenEffect.Add("time", 0.01f);
			} else {
				itweenEffect.Add("time", 1);
			}
			itweenEffect.Add("oncomplete", "FadeOut");
			
			iTween.FadeTo(gameObject, itweenEffect);
		} else
			
		{
			FadeOut();
		}
	}       
	
	private void FadeOut()
	{
		   
        bIsVisible = false;
		
        oWorldDestination = Vector3.left * 2000;
		mRefTransform.position = oWorldDestination;
		if (!DynamicTutorialManager.Instance.tutorialActive())
		{ Destroy (this.gameObject);
		}
	}
	
	private void FadeTo()
	{
		 bIsVisible = true;
		 RotateDown();
	}
	
	private void RotateUp()
	{
		itweenEffect.Clear();
		iTween.Stop(gameObject);
		// With mRotateRight set, no tween starts here, so the swing ends after a single
		// RotateDown.
		if (!mRotateRight)
		{	
		itweenEffect.Add("z",20);
		itweenEffect.Add("time",2);
		itweenEffect.Add("oncomplete", "RotateDown");
		itweenEffect.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.RotateTo(gameObject, itweenEffect);
		}
	
	}
	private void RotateDown()
	{
		itweenEffect.Clear();
		iTween.Stop(gameObject);
		itweenEffect.Add("z",-20);
		itweenEffect.Add("time",2);
		itweenEffect.Add("oncomplete", "RotateUp");
		itweenEffect.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.RotateTo(gameObject, itweenEffect);	
		
	}
	
	private void OnDestroy()
	{
	}
	
}

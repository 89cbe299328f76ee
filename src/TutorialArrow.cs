/*
 * Animates the tutorial pointer on the HUD. ShowArrow turns percent-of-screen coordinates, or a
 * scene object picked by code, into HUD-camera positions, then fades the sprite in if hidden and
 * tweens it from origin to destination with iTween. iTween calls FadeTo, MoveToPosition and
 * FadeOut by name when each tween completes. MoveToPosition reports message 1 to the manager, and
 * hiding fades out, parks the object off-screen and destroys it once no tutorial is running.
 */
using UnityEngine;
using System.Collections;

public class TutorialArrow : MonoBehaviour {
	private const int mZ_AXIS_ARROW = -5;
	
	private float mStartX;
	private float mStartY;
	private float mFinalX;
	private float mFinalY;
	private float mTimeLapse;
	private bool mIsActive;
	private DynamicTutorialManager mCallBack;
	private Hashtable itweenEffect = new Hashtable();
	
	public PackedSprite oPackedSprite;
	private Transform mRefTransform;
	private Camera mRefHudCamera;
	
	private bool bIsVisible;
	
	private Vector3		oWorldOrigin;
	private Vector3		oWorldDestination;
	private GameObject  oWorldTarget;
	
	private Vector3		oCameraOrigin;
	private Vector3		oCameraDestination;	
	
	private bool		mHideOnMouseDown;	


	/// <summary>
	/// The forced hide at creation leaves the arrow transparent and off-screen, so the first
	/// ShowArrow takes the fade-in path.
	/// </summary>
	void Awake () {
		mRefTransform = transform;
		bIsVisible = false;
		HideArrow(true);
	}
	
	void Start () {
		mRefHudCamera = HudManager.Instance.hudCamera;
	}	

	/// <summary>
	/// For moves longer than 5000 the sprite disappears on the frame the left button is pressed and
	/// reappears on release.
	/// </summary>
	void Update () {
		if(mHideOnMouseDown){
			if(Input.GetMouseButtonDown(0)){
				oPackedSprite.renderer.enabled = false;
			}else if(Input.GetMouseButtonUp(0)){
				oPackedSprite.renderer.enabled = true;
			}
		}
	}
	
	void OnDestroy () {
		mCallBack = null;
		mRefHudCamera = null;
		oWorldTarget = null;
	}
	
	public void ShowArrow(float lStartX, float lStartY, float lFinalX, float lFinalY, float lTimeLapse, bool lIsActive, DynamicTutorialManager lCallBack) {
		
		mStartX = lStartX;
		mStartY = lStartY;
		mFinalX = lFinalX;
		mFinalY = lFinalY;
		mTimeLapse = lTimeLapse;	
		mIsActive = lIsActive;
		mCallBack = lCallBack;
		
		
		// Percentages run from the top-left: x 50, y 25 on an 800x600 screen gives screen point
		// (400, 450). If either start value is 0, the arrow starts from where it already is.
		if(mStartX != 0 && mStartY != 0.0f){
			oWorldOrigin = new Vector3(mStartX * Screen.width / 100.0f, (100.0f - mStartY) * Screen.height / 100.0f, 0);
			oCameraOrigin = mRefHudCamera.ScreenToWorldPoint(oWorldOrigin);
		}else{
			oCameraOrigin = mRefTransform.position;
		}

		// A final Y of 0 switches to object mode, where final X 1 to 6 names a target; any other
		// code keeps whatever target was chosen last.
		if(mFinalY != 0){
			oWorldDestination = new Vector3(mFinalX * Screen.width / 100.0f, (100.0f - mFinalY) * Screen.height / 100.0f, 0);
			oCameraDestination = mRefHudCamera.ScreenToWorldPoint(oWorldDestination);
		}else{
			switch(mFinalX.ToString()){
				case "1" : //pivot pivot
					oWorldTarget = CharacterSwitcher.Instance.getActivePart();
					break;
				case "2" : //linkPivotRight
					oWorldTarget = CharacterSwitcher.Instance.oLinker_Ref_2.gameObject;
					break;
				case "3" : //basePivot
					oWorldTarget = CharacterSwitcher.Instance.getActiveTorso();
					break;
				case "4" : //linkPivotLeft
					oWorldTarget = CharacterSwitcher.Instance.oLinker_Ref_3.gameObject;
					break;
				case "5" : //SwitchPivot
					oWorldTarget = CharacterSwitcher.Instance.oLeverUse;
					break;
				case "6" : //linkPivotCenter
					oWorldTarget = CharacterSwitcher.Instance.oLinker_Ref_1.gameObject;
					break;
			}
			// The target is projected through the main camera and back through the HUD camera, so
			// the arrow lines up with it on screen.
			oWorldDestination = Camera.main.WorldToScreenPoint(oWorldTarget.transform.position);
			oCameraDestination = mRefHudCamera.ScreenToWorldPoint(oWorldDestination);			
		}
		
		oCameraOrigin.z = mZ_AXIS_ARROW;
		oCameraDestination.z = mZ_AXIS_ARROW;
		
		mRefTransform.position = oCameraOrigin;
		
		// A hidden arrow fades in over 1 second and FadeTo then starts the move; a visible arrow
		// moves straight away.
		if(!bIsVisible){
			itweenEffect.Clear();
			iTween.Stop(this.gameObject);	
			itweenEffect.Add("alpha",1f);
			itweenEffect.Add("time",1);
			itweenEffect.Add("oncomplete","FadeTo");	
			iTween.FadeTo(this.gameObject, itweenEffect);
		}else{
			oPackedSprite.renderer.enabled = true;
			if (mIsActive) {
				oPackedSprite.PlayAnim("Down");
			} else {
				oPackedSprite.PlayAnim("Idle");
			}
			itweenEffect.Clear();
			iTween.Stop(this.gameObject);
			itweenEffect.Add("position", oCameraDestination);
			itweenEffect.Add("time", lTimeLapse);	
			mHideOnMouseDown = false;
			oPackedSprite.enabled = true;
			if(mTimeLapse > 5000){
				mHideOnMouseDown = true;			
			}
			itweenEffect.Add("easetype",iTween.EaseType.easeInOutSine);	
			itweenEffect.Add("oncomplete","MoveToPosition");	
			iTween.MoveTo(this.gameObject, itweenEffect);
		}
	}
	
	/// <summary>
	/// A forced hide fades in 0.01 seconds instead of 1; an arrow that is already hidden skips the
	/// tween and goes straight to FadeOut.
	/// </summary>
	public void HideArrow (bool bForceHide) {
		if(bIsVisible || bForceHide){
			mHideOnMouseDown = false;	
			oPackedSprite.PlayAnim("Idle");
			itweenEffect.Clear();
			iTween.Stop(this.gameObject);
			itweenEffect.Add("alpha",0f);
			if(bForceHide){
				itweenEffect.Add("time",0.01f);
			}else{
				itweenEffect.Add("time",1);
			}
			itweenEffect.Add("oncomplete","FadeOut");	
			iTween.FadeTo(this.gameObject, itweenEffect);
		}else{
			FadeOut();
		}		
	}



	private void FadeOut(){
		bIsVisible = false;
		oWorldDestination = Vector3.left * 2000f;
		mRefTransform.position = oWorldDestination;
		if (!DynamicTutorialManager.Instance.tutorialActive())
			DestroyObject (gameObject);
	}	


	private void FadeTo(){
		oPackedSprite.renderer.enabled = true;
		bIsVisible = true;
		if (mIsActive) {
			oPackedSprite.PlayAnim("Down");
		} else {
			oPackedSprite.PlayAnim("Idle");
		}
		itweenEffect.Clear();
		iTween.Stop(this.gameObject);
		itweenEffect.Add("position", oCameraDestination);
		itweenEffect.Add("time", mTimeLapse);	
		mHideOnMouseDown = false;
		oPackedSprite.enabled = true;
		if(mTimeLapse > 5000){
			mHideOnMouseDown = true;			
		}
		itweenEffect.Add("easetype",iTween.EaseType.easeInOutSine);	
		itweenEffect.Add("oncomplete","MoveToPosition");	
		iTween.MoveTo(this.gameObject, itweenEffect);
	}


	/// <summary>
	/// Sends 1, the same id the message's confirm button sends, so a WAIT_CALL for 1 resumes on
	/// either.
	/// </summary>
	private void MoveToPosition(){ 
		itweenEffect.Clear();
	    mCallBack.receiveMessage(1);
	}	


	
}

/*
 * Shows a tutorial text popup that grows in and shrinks out over 12 frames each, driven by a state
 * string that Update steps through In, Idle and Out. ShowMessage sets the text from a Language key
 * built from mTutoNum and the popup id. If a popup is already up, it starts Out and queues the new
 * one for when Out finishes. The confirm button reports message 1 to the manager, but only while
 * Idle.
 */
using UnityEngine;

public class TutorialMessage : MonoBehaviour {
	
	private const string mSTATE_IDLE	   = "Idle";
    private const string mSTATE_IN         = "In";
	private const string mSTATE_OUT		   = "Out";	
	public SpriteText oDescription;
	public SpriteText oTitle;
	public GameObject oConfirm;	
	
	private Transform mRefTransform;
	private DynamicTutorialManager mCallBack;
	
	private float mScreenX;
	private float mScreenY;
	private float mOldScreenX;
	private float mOldScreenY;
	private string mText;
	private bool mHaveConfirm;
	private Camera mRefHudCamera;
	private Vector3 mScreenPos;
	private Vector3 mPopupPos;
	private bool mPopupShow;	
	private bool mMessageWaiting;
	/// <summary>
	/// Frames per grow or shrink; nIncrementPerElapse spreads the target scale over them, giving
	/// 1/12 per frame at full size and 0.5/12 on small screens.
	/// </summary>
	private float nTimeElapseTODO = 12;
	
	
	private bool bHalfSize;

	private string mSTATE;
	private int nTimeElapse;
	private float nIncrementPerElapse;
	
	
	void Awake () {
		mPopupShow = false;
		mMessageWaiting = false;
		
		mRefTransform = transform;
		bHalfSize = false;
		// Screens narrower than 640 pixels get a half-size popup, and every later scale target
		// uses 0.5 instead of 1.
		if(Screen.width < 640){
			bHalfSize = true;
			mRefTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
		}
		if(bHalfSize){
			nIncrementPerElapse = .5f / nTimeElapseTODO;
		}else{
			nIncrementPerElapse = 1f / nTimeElapseTODO;	
		}
	}
	
	
	void Start () {
		oTitle.Text  = Language.Get("TUTO_TITLE");
		
		mRefHudCamera = HudManager.Instance.hudCamera;
		EventManager.Instance.AddEvent(oConfirm, EventManager.InputType.ON_RELEASE, this, "confirmMessage", null, mRefHudCamera);
	}
	
	void OnDestroy () {
		mCallBack = null;
		mRefHudCamera = null;
	}		
	
	public void ShowMessage (float oStartX, float oStartY, int nTutorialID, bool lHaveConfirm, DynamicTutorialManager lCallBack) {
		mCallBack = lCallBack;
		mScreenX = oStartX;
		mScreenY = oStartY;
		// For mTutoNum "01" and id 3 the key is TUTO_01_POPUP_3.
		mText = Language.Get("TUTO_" + DynamicTutorialManager.Instance.mTutoNum +"_POPUP_" + nTutorialID.ToString());

		mHaveConfirm = lHaveConfirm;
		
		if(!mPopupShow){
			createPopup(true);			
		}else{
			HideMessage();
			mMessageWaiting = true;
		}		
	}		
	
	/// <summary>
	/// Starts a shrink only when one is not already running, so repeated calls do not restart it;
	/// the scale is reset to full first so the shrink starts from full size.
	/// </summary>
	public void HideMessage () {

		if(mSTATE != mSTATE_OUT){
		nTimeElapse = 0;			
			mSTATE = mSTATE_OUT;
			if(bHalfSize){
				mRefTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
			}else{
				mRefTransform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}	
	
	private void createPopup (bool setArriveState){
		if(mHaveConfirm){
			if(oConfirm){
				oConfirm.active = true;
			}
		}else{
			if(oConfirm){
				oConfirm.active = false;
			}			
		}
		if(oDescription){
			oDescription.Text = mText;
		}
		
		// Same percent convention as the arrow: x from the left, y from the top.
		mScreenPos = new Vector3(0.0f,0.0f,0.0f);
	    mScreenPos.x = Screen.width  * mScreenX / 100.0f;
	    mScreenPos.y = (100.0f - mScreenY) * Screen.height / 100.0f ;

		mOldScreenX = mScreenX;
		mOldScreenY = mScreenY;
		mPopupPos  = mRefHudCamera.ScreenToWorldPoint(mScreenPos);
		mPopupPos.z = 0.0f;
		mRefTransform.position = mPopupPos;
		mPopupShow = true;
		if(setArriveState){
			nTimeElapse = 0;
			mSTATE = mSTATE_IN;
			mRefTransform.localScale = new Vector3(0f, 0f, 1f);
		}else{
		nTimeElapse = 0;
			mSTATE = mSTATE_IDLE;
			if(bHalfSize){
				mRefTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
			}else{
				mRefTransform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}	
	
	/// <summary>
	/// Ignored while growing or shrinking, so a press during an animation cannot advance the
	/// tutorial.
	/// </summary>
	private void confirmMessage () {
		if(mSTATE == mSTATE_IDLE){
        	mCallBack.receiveMessage(1);
		}
	}		
	
	#region TIME_CODE
	
    void Update() {
        switch ( mSTATE )
        {			
            case mSTATE_IN:
                // Post-increment: frame 1 compares 0 and shows scale 1/12, frame 12 compares 11
                // and shows 12/12, and frame 13 fails the test and switches to Idle.
                if ( nTimeElapse++ < nTimeElapseTODO )
                {
                    mRefTransform.localScale = new Vector3(nIncrementPerElapse * nTimeElapse, nIncrementPerElapse * nTimeElapse, 1f);
                }
                else
                { 
				if(bHalfSize){
					 mRefTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
				}else{
					 mRefTransform.localScale = new Vector3(1f, 1f, 1f);
				}
	                   mSTATE = mSTATE_IDLE;
                }
                break;
			case mSTATE_OUT:
                if ( nTimeElapse++ < nTimeElapseTODO )
                {
				if(bHalfSize){
					mRefTransform.localScale = new Vector3(0.5f - (nIncrementPerElapse * nTimeElapse), 0.5f - (nIncrementPerElapse * nTimeElapse), 1f);
				}else{
					mRefTransform.localScale = new Vector3(1f - (nIncrementPerElapse * nTimeElapse), 1f - (nIncrementPerElapse * nTimeElapse), 1f);
				}
				}
                else
                {	
				if(bHalfSize){
					 mRefTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
				}else{
					 mRefTransform.localScale = new Vector3(1f, 1f, 1f);
				}
					// At the end of Out the popup parks off-screen, a queued message then starts
					// growing in, and if no tutorial is running the object destroys itself.
					mRefTransform.position = Vector3.left * 2000f;
					mPopupShow = false;					
					if(mMessageWaiting){
						mMessageWaiting = false;
						createPopup(true);	
					}
					if (!DynamicTutorialManager.Instance.tutorialActive())
						DestroyObject (gameObject);
                }
                break;				

        }
	}	
	
	#endregion	
	
	
	
}

/*
 * Runs a scripted tutorial as a list of Instruction steps. ShowTutorial loads the list from a
 * TutorialSequencer, locks every permission, spawns the message, arrow and (for tutorial "05")
 * tilt widgets, then calls PlaySequence. PlaySequence runs steps back to back until it reaches a
 * timed wait or a wait for a message id. Update counts down a timed wait and receiveMessage
 * matches a message id, and either one resumes the list. Other game code polls the can* methods,
 * which restrict input only while a tutorial is active, and sequenceDone ends the run and hands
 * control back to the HUD.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicTutorialManager : MonoBehaviour {
  /// <summary>
  /// Opcodes for Instruction.nType, dispatched by PlaySequence and decoded by Instruction.setParam;
  /// WAIT_TIME and WAIT_CALL are the only ones that suspend the list.
  /// </summary>
  public const int nACTION_WAIT_TIME = 1;
  public const int nACTION_WAIT_CALL = 2;
  public const int nACTION_SHOW_TEXT = 3;
  public const int nACTION_SHOW_ARROW = 4;
  public const int nACTION_SHOW_TILTSCREEN = 5;
  public const int nACTION_HIDE_TEXT = 6;
  public const int nACTION_HIDE_ARROW = 7;
  public const int nACTION_HIDE_TILTSCREEN = 8;
  public const int nACTION_SET_PERMISSION = 9;
  public const int nACTION_MOVE = 10;
  public const int nACTION_SET_IDLE = 11;
  public const int nACTION_COMPLETE = 12;
  public const int nACTION_SELECT = 13; 	
  /// <summary>
  /// Message ids sent by the zombie and the exit, as TutorialSequencer waits for them: 4 (Move)
  /// the first walk, 8 (Brain) any part at the exit, 10 (Move) the full zombie finishing there.
  /// </summary>
  public enum EventsClickLinker { move = 4 }
  public enum EntityType { EXIT = 8, NULL = 10 }
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance returns the most recently awakened
	/// manager until it is destroyed.
	/// </summary>
	private static DynamicTutorialManager instance;
	private bool mTutorialActive;

	private List<Instruction> oSequence;
	private TutorialSequencer oTutoSequence;
	/// <summary>
	/// Index of the next step to run; each handled step except COMPLETE increments it before the
	/// following step runs.
	/// </summary>
	private int nSequenceAt;
	/// <summary>
	/// Checked only by Update; while true, a pending timed wait does not count down.
	/// </summary>
	private bool paused;
	/// <summary>
	/// Tutorial number used by TutorialMessage to build its text keys and by createTools to decide
	/// whether the tilt widget is created.
	/// </summary>
	public string mTutoNum = "01";
	
	private GameObject mTutoMessage;
	private TutorialMessage oTutoMessage;
	private GameObject mTutoArrow;
	private TutorialArrow oTutoArrow;
	
	private GameObject mTutoTilt;
	private TutorialTiltArrow oTutoTilt;
	
	private GameObject mSkipbtn;
	
	/// <summary>
	/// Frame target of a timed wait; 0 means no timed wait is pending.
	/// </summary>
	private int nWaitTime_ToDo;
	private int nWaitTime;
	/// <summary>
	/// Message id a WAIT_CALL step is waiting for; 0 means none.
	/// </summary>
	private int nMessageWaiting;
	
	//Permissions
	public bool bCanSkip = false;
	private bool bCanMove;
	private bool bCanMoveAutoPilot;
	private bool bCanJumpAutoPilot;
	private bool bCanJump;
	private bool bCanActivateSwitch;
	private bool bCanSelectFull;
	private bool bCanSelectHead;
	private bool bCanSelectLegs;
	private bool bCanSelectTorso;
	private bool bCanSeparateHead;
	private bool bCanSeparateLegs;
	private bool bCanSeparateTorso;
	private bool bCanReconnect;
	private bool bCanReconnectPopup;
	private bool bCanRemoveLinker;
	
	//fake gravity
	private Vector3 oBrainGravityDir = - Vector3.up;
	
	
	public static DynamicTutorialManager Instance {
        get {
            return instance;
        }
	}
	
	void Awake () {
		instance = this;
		bCanSkip = false;
		oTutoSequence = new TutorialSequencer();
		mTutorialActive = false;
		paused = false;	
	}

	/// <summary>
	/// Counts frames, not seconds: the counter rises by 3 each frame, and the list resumes once the
	/// counter exceeds the target. With nTimeToWait 30 the counter reads 30 after 10 frames, which
	/// is not greater, so PlaySequence runs on the 11th frame.
	/// </summary>
	void Update () {
		if(mTutorialActive && !paused){
			if(nWaitTime_ToDo != 0){
				nWaitTime++;
				nWaitTime++;
				nWaitTime++;
				if(nWaitTime > nWaitTime_ToDo){
					nWaitTime_ToDo = 0;
					nWaitTime = 0;
					PlaySequence();
				}
			}
		}
	}

	/// <summary>
	/// Resumes the list only while a tutorial runs and the id equals the one stored by a WAIT_CALL
	/// step. Any other id, or a message that arrives when nothing is awaited, is dropped rather
	/// than queued. The arrow and message widgets both send 1.
	/// </summary>
	public void receiveMessage(int nNewMessage){
		if( mTutorialActive && nMessageWaiting != 0){
			if(nMessageWaiting == nNewMessage){
			    nMessageWaiting = 0;
		       	PlaySequence();
			}
		}
	}


	/// <summary>
	/// Clears any leftover wait state so that a timed wait or message id from a previous run cannot
	/// fire into the new list. An empty list leaves the tutorial inactive and only restores the HUD
	/// button.
	/// </summary>
	public void ShowTutorial (HudManager.HELP_TYPE nTutoType) {
		
		oSequence = oTutoSequence.SetSequence(nTutoType);
		nMessageWaiting = 0;
		nWaitTime = 0;
		nWaitTime_ToDo = 0;
		
		if(oSequence.Count > 0){
			nSequenceAt = 0;
			mTutorialActive = true;
			LockPermission();
			createTools();
			PlaySequence();
			if(bCanSkip){
				AddSkip();
			}
		}else{
			mTutorialActive = false;
			HudManager.Instance.ShowButton();	
		}
	}	
	
	/// <summary>
	/// Maps codes 1 to 14 onto single flags; code 11 also sets the reconnect popup flag, and any
	/// other code is ignored. bCanRemoveLinker has no code, so only LockPermission and
	/// DelockPermission change it.
	/// </summary>
	private void SetPermission(int nPermission, bool bPermission){
		switch(nPermission){
			case 1 : //bCanMove
				bCanMove = bPermission;
				break;
			case 2 : //bCanJump
				bCanJump = bPermission;
				break;
			case 3 : //bCanActivateSwitch
				bCanActivateSwitch = bPermission;
				break;
			case 4 : //bCanSelectFull
				bCanSelectFull = bPermission;
				break;
			case 5 : //bCanSelectHead
				bCanSelectHead = bPermission;
				break;
			case 6 : //bCanSelectLegs
				bCanSelectLegs = bPermission;
				break;
			case 7 : //bCanSelectTorso
				bCanSelectTorso = bPermission;
				break;
			case 8 : //bCanSeparateHead
				bCanSeparateHead = bPermission;
				break;
			case 9 : //bCanSeparateLegs
				bCanSeparateLegs = bPermission;
				break;
			case 10 : //bCanSeparateTorso
				bCanSeparateTorso = bPermission;
				break;
			case 11 : //bCanReconnect
				bCanReconnect = bPermission;
				bCanReconnectPopup = bPermission;
				break;
			case 12 : //bCanMoveAutoPilot
				bCanMoveAutoPilot = bPermission;
				break;
			case 13 : //bCanJumpAutoPilot
				bCanJumpAutoPilot = bPermission;
				break;
			case 14 : //bCanReconnectPopup
				bCanReconnectPopup = bPermission;
				break;				
		}
	}	
	
	/// <summary>
	/// Grants every manual action but leaves both autopilot flags off.
	/// </summary>
	private void DelockPermission(){
		bCanMove = true;
		bCanMoveAutoPilot = false;
		bCanJump = true;
		bCanActivateSwitch = true;
		bCanSelectFull = true;
		bCanSelectHead = true;
		bCanSelectLegs = true;
		bCanSelectTorso = true;
		bCanSeparateHead = true;
		bCanSeparateLegs = true;
		bCanSeparateTorso = true;
		bCanReconnect = true;
		bCanJumpAutoPilot = false;
		bCanRemoveLinker = true;
		bCanReconnectPopup = true;
	}	

	/// <summary>
	/// Runs at the start and end of each run, so a new tutorial never inherits grants from the
	/// previous one.
	/// </summary>
	private void LockPermission(){
		bCanMove = false;
		bCanMoveAutoPilot = false;
		bCanJump = false;
		bCanActivateSwitch = false;
		bCanSelectFull = false;
		bCanSelectHead = false;
		bCanSelectLegs = false;
		bCanSelectTorso = false;
		bCanSeparateHead = false;
		bCanSeparateLegs = false;
		bCanSeparateTorso = false;
		bCanReconnect = false;
		bCanJumpAutoPilot = false;
		bCanRemoveLinker = false;
		bCanReconnectPopup = false;
	}	

	/// <summary>
	/// Runs steps recursively until one suspends the list. WAIT_TIME and WAIT_CALL advance the
	/// index and return, leaving Update or receiveMessage to call back in, and COMPLETE ends the
	/// run. Past the end of the list it does nothing and the tutorial stays active. A step whose
	/// nType matches no case neither advances the index nor sets a wait, so nothing resumes the
	/// list after it.
	/// </summary>
	private void PlaySequence () {
		if(nSequenceAt < oSequence.Count){
			Instruction oNow = oSequence[nSequenceAt];
			switch(oNow.nType){
				// The index already points past this step, so the resuming call continues with the
				// next one.
				case nACTION_WAIT_TIME :
					nWaitTime_ToDo = oNow.nTimeToWait;
					nWaitTime = 0;
					nSequenceAt ++;
					break;	
				case nACTION_WAIT_CALL :
					nMessageWaiting = oNow.nMessage;
					nSequenceAt ++;
					break;					
				case nACTION_SHOW_TEXT :
					showMessage(oNow.nPos_X, oNow.nPos_Y, oNow.nID, oNow.bNextEnable);
					nSequenceAt ++;				
					PlaySequence();
					break;
				case nACTION_SHOW_ARROW :
					showArrow(oNow.nStartX, oNow.nStartY, oNow.nFinalX, oNow.nFinalY, oNow.nTimeCount, oNow.bIsActive);
					nSequenceAt ++;	
					PlaySequence();
					break;
				case nACTION_SHOW_TILTSCREEN :
					showTiltArrow(oNow.mRotateRight, oNow.mStayAlpha);
					nSequenceAt ++;	
					PlaySequence();
					break;
				case nACTION_HIDE_TEXT :
					hideMessage();
					nSequenceAt ++;
					PlaySequence();	
					break;
				case nACTION_HIDE_ARROW :
					hideArrow();
					nSequenceAt ++;
					PlaySequence();	
					break;	
				case nACTION_HIDE_TILTSCREEN :
					hideTiltArrow();
					nSequenceAt ++;
					PlaySequence();	
					break;						
				// Grants add up: cases 1 to 7 each switch one capability on (1 is code 9, leg
				// separation; 3 is code 11, reconnect plus its popup), 0 revokes all and 8 grants
				// all.
				case nACTION_SET_PERMISSION :
					switch(oNow.mPermissionType){
						case 0://Lock All
							LockPermission();
							break;	
						case 1:
							SetPermission(9, true);
							break;	
						case 2:
							SetPermission(7, true);
							break;	
						case 3:
							SetPermission(11, true);
							break;
						case 4:
							SetPermission(2, true);
							break;
						case 5:
							SetPermission(3, true);
							break;
						case 6:
							SetPermission(8, true);
							break;
						case 7:
							SetPermission(14, true);
							break;
						case 8:
							DelockPermission();
							break;						
					}
					nSequenceAt ++;
					PlaySequence();	
					break;	
				case nACTION_SET_IDLE :
					CharacterSwitcher.Instance.getActiveZombie().SetIdle();
					nSequenceAt ++;
					PlaySequence();	
					break;									
				// mMoveType pairs manual movement (code 1) with autopilot movement (code 12). Case
				// 4 also enables autopilot jumping and triggers a jump, and case 5 turns autopilot
				// jumping off again.
				case nACTION_MOVE :
					switch(oNow.mMoveType){
						case 0 ://MoveOff
							SetPermission(1, false);
							SetPermission(12, false);
							break;
						case 1 ://MoveOn
							SetPermission(1, true);
							SetPermission(12, false);
							break;
						case 2 ://MoveOn - Complete
							SetPermission(1, true);
							SetPermission(12, true);
							break;
						case 3 ://MoveOff - Complete
							SetPermission(1, false);
							SetPermission(12, true);
							break;	
						case 4 ://MoveOff - Complete - Jump
							SetPermission(1, false);
							SetPermission(12, true);
							SetPermission(13, true);
							CharacterSwitcher.Instance.tutorialJump();
							break;	
						case 5 ://MoveOff - Complete OFF
							SetPermission(1, false);
							SetPermission(12, true);
							SetPermission(13, false);
							break;
					}
					nSequenceAt ++;
					PlaySequence();	
					break;
				// Does not advance the index; sequenceDone marks the tutorial inactive, so nothing
				// resumes the list.
				case nACTION_COMPLETE :
					sequenceDone();
					break;	
				// Raises the select flag only around the CharacterSwitcher call, so a
				// canSelectTorso or canSelectHead query made during that call returns true;
				// afterwards the flag is false whatever it was before.
				case nACTION_SELECT :
					switch(oNow.mCharsType){
						case 1 :
							bCanSelectTorso = true;
							CharacterSwitcher.Instance.SelectTorso();
							bCanSelectTorso = false;
							break;
						case 2 :
							bCanSelectHead = true;
							CharacterSwitcher.Instance.SelectHead();
							bCanSelectHead = false;
							break;											
					}
					nSequenceAt ++;
					PlaySequence();	
					break;	
			}
		}
	}
	

	/// <summary>
	/// Spawned 2000 units to the left like the other widgets; doSkip is bound to its release event
	/// through the HUD camera.
	/// </summary>
	private void AddSkip(){
		mSkipbtn = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/btnSkip" ), Vector3.left * 2000f, Quaternion.identity); 
		EventManager.Instance.AddEvent(mSkipbtn, EventManager.InputType.ON_RELEASE, this, "doSkip", null, HudManager.Instance.HudCamera);	
	}	
	
	/// <summary>
	/// Ends the run at once from any step, then hides the tilt widget, which destroyTools does not
	/// touch.
	/// </summary>
	public void doSkip () {
		sequenceDone();	
		if(oTutoTilt){
			oTutoTilt.HideArrow(false);
		}		
		oTutoTilt = null;
		PlayBtnSnd();	
	}	
	
	private void PlayBtnSnd () {
		if(AudioManager.Instance)
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);		
	}	

	
	public void endLevel () {
		if(oTutoTilt){
			oTutoTilt.HideArrow(false);
		}		
		oTutoTilt = null;	
	}	
	
	/// <summary>
	/// Clears mTutorialActive before destroyTools, so the message and arrow, which destroy
	/// themselves after their fade-out only when no tutorial is active, remove themselves. The
	/// flags are ignored by the can* checks while inactive, but locking also makes oTargetReference
	/// fall back to the pointer position.
	/// </summary>
	private void sequenceDone () {
		mTutorialActive = false;
		CharacterSwitcher.Instance.revertLinkerBtn();
		destroyTools();
		LockPermission();
		HudManager.Instance.ShowButton();
	}	
	
	void OnDestroy () {
		destroyTools();
		instance = null;
		oSequence = null;
		oTutoSequence = null;
	}
	
	#region TUTOTOOLS	
	
	
	private void showMessage (float oStartX, float oStartY, int nTutorialID, bool nHaveConfirm) {
		oTutoMessage.ShowMessage(oStartX, oStartY, nTutorialID, nHaveConfirm, this);
	}
	

	
	private void showTiltArrow (bool lRotateRight, bool lStayAlpha) {
		oTutoTilt.ShowArrow(lRotateRight, lStayAlpha);
	}

	public void hideTiltArrow () {
		oTutoTilt.HideArrow(false);
	}
	
	private void hideMessage () {
		oTutoMessage.HideMessage();
	}
	
	private void showArrow (float oStartX, float oStartY, float oEndX, float oEndY, float nTimeLapse, bool nIsActive) {
		oTutoArrow.ShowArrow(oStartX, oStartY, oEndX, oEndY, nTimeLapse, nIsActive, this);
	}
	
	private void hideArrow () {
		oTutoArrow.HideArrow(false);
	}	
	
	/// <summary>
	/// Widgets are created for each run and parked off-screen; oTutoTilt is assigned only when
	/// mTutoNum is "05".
	/// </summary>
	private void createTools () {
		if(mTutoNum == "05"){
			mTutoTilt = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/Tuto_Tilt" ), Vector3.left * 2000f, Quaternion.identity); 
			oTutoTilt = mTutoTilt.GetComponent<TutorialTiltArrow>();
		}		
		mTutoMessage = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/Tuto_Message" ), Vector3.left * 2000f, Quaternion.identity); 
		mTutoArrow = (GameObject) GameObject.Instantiate( Resources.Load( "Prefabs/Tuto_Arrow" ), Vector3.left * 2000f, Quaternion.identity);
		oTutoMessage = mTutoMessage.GetComponent<TutorialMessage>();
		oTutoArrow = mTutoArrow.GetComponent<TutorialArrow>();
	}	
	
	/// <summary>
	/// Destroys the skip button directly but only hides the message and arrow, whose fade-out
	/// completion destroys them once mTutorialActive is false. The references are dropped here, so
	/// the next ShowTutorial creates fresh widgets.
	/// </summary>
	private void destroyTools () {
		if(mSkipbtn)
			Destroy(mSkipbtn);
		if(oTutoMessage)
			oTutoMessage.HideMessage();
		if(oTutoArrow)
			oTutoArrow.HideArrow(false);
		oTutoMessage = null;
		oTutoArrow = null;
		mSkipbtn = null;			
	}	
	
	#endregion
	
	#region PERMISSIONS
	
	public bool tutorialActive () {
		return mTutorialActive;
	}	
	
	/// <summary>
	/// Every manual check follows this rule: allowed when its flag is set or when no tutorial is
	/// running.
	/// </summary>
	public bool canMove () {
		if(bCanMove || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}

	public bool canJump () {
		if(bCanJump || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	public bool canActivateSwitch () {
		if(bCanActivateSwitch || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	public bool canSelectFull () {
		if(bCanSelectFull || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}

	public bool canSelectHead () {
		if(bCanSelectHead || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canSelectLegs () {
		if(bCanSelectLegs || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canSelectTorso () {
		if(bCanSelectTorso || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canSeparateHead () {
		if(bCanSeparateHead || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canSeparateLegs () {
		if(bCanSeparateLegs || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canSeparateTorso () {
		if(bCanSeparateTorso || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	

	public bool canReconnect () {
		if(bCanReconnect || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	public bool canReconnectPopup () {
		if(bCanReconnectPopup || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	public bool canRemoveLinker () {
		if(bCanRemoveLinker || !mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	/// <summary>
	/// The autopilot checks invert that rule: they need both the flag and a running tutorial, so
	/// autopilot is off outside tutorials.
	/// </summary>
	public bool canJumpAutoPilot () {
		if(bCanJumpAutoPilot && mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}
	
	public bool canAutoPilot () {
		if(bCanMoveAutoPilot && mTutorialActive){
			return true;	
		}else{
			return false;	
		}
	}	
	
	/// <summary>
	/// Checks only the autopilot flag, not whether a tutorial runs; when set, it returns the
	/// arrow's screen position through the HUD camera in place of the pointer position.
	/// </summary>
	public Vector3 oTargetReference () {
		if(bCanMoveAutoPilot){
			return HudManager.Instance.HudCamera.WorldToScreenPoint(oTutoArrow.transform.position);
		}else{
			return Input.mousePosition;
		}
	}	
	
	public Vector3 fakeBrainGravity () {
		return oBrainGravityDir;	
	}	
	
	#endregion
	
}

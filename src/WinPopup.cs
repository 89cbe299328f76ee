/*
 * Runs the end-of-level results screen as a state machine driven from Update on unscaled real
 * time. ShowScore must be called first: it stores the scores, awards section rewards and starts a
 * 3-second wait. Next comes an optional reward popup. After that the collectable, time, fashion
 * and total counters count up one after another, with WAIT_TIMER pauses between them, and then the
 * buttons appear. Once ClosePopup has run, a background tap calls SkipSection, which jumps
 * straight to the final values. The mb_isWarning flag lets only one confirm or warning popup open
 * at a time.
 */
using UnityEngine;

public class WinPopup : MonoBehaviour 
{
	private static WinPopup instance;
	public GameObject btnLevelSelector;
	public GameObject btnNext;
	public GameObject btnFacebook;
	public GameObject btnLeaderboard;
	public GameObject btnMainMenu;
	public GameObject btnBG;
	public Transform sectionBrain01;
	public Transform sectionBrain02;
	
	public SpriteText mScorePts;
	public SpriteText mCollectablePts;
	public SpriteText mTotalScorePts;
	public SpriteText mFashionPts;
	
	public SpriteText mScorePtsLabels;
	public SpriteText mCollectablePtsLabels;
	public SpriteText mTotalScorePtsLabels;
	public SpriteText mFashionPtsLabels;
	public SpriteText mLevelLabels;
	
	public ParticleEmitter FXCollectableActive;
	public ParticleEmitter FXCollectableEnd;
	
	public ParticleEmitter FXFashionActive;
	public ParticleEmitter FXFashionEnd;
	
	public ParticleEmitter FXScoreActive;
	public ParticleEmitter FXScoreEnd;
	
	public ParticleEmitter FXTotalScoreActive;
	public ParticleEmitter FXTotalScoreEnd;
	
	/// <summary>
	/// Until ShowScore runs, both state fields hold the enum default WAIT_TIMER. In that state
	/// Update only runs waitForTime and never leaves it.
	/// </summary>
	private mStateList mState;
	private mStateList mNextState;
	
	private int mTotalScore;
	private int mFashionScore;
	private int mTimeScore;
	private int mCollectableScore;
	/// <summary>
	/// The mCalc fields hold the values shown while counting. Each is clamped to its target once a
	/// step reaches or passes it.
	/// </summary>
	private int mCalcTotalScore;
	private int mCalcTimeScore;
	private int mCalcCollectableScore;
	private int mCalcFashionScore;
	/// <summary>
	/// Points added per counter step. A larger total takes more steps; a total of 2400 at 240 per
	/// step needs 10 steps, one per frame.
	/// </summary>
	private int mPointsPerSpin = 240;
	/// <summary>
	/// Step sizes for the other counters. A collectable score of 2500 goes 1000, 2000, then clamps
	/// at 2500 on the third step. A fashion score of 40 goes 15, 30, then clamps at 40.
	/// </summary>
	private int mPointsPerSpinCOll = 1000;
	private int mPointsPerFashionCOll = 15;
	private int mPointsPerSpinTime = 120;
	/// <summary>
	/// mDeltaTime comes from realtimeSinceStartup, so waits and counting keep going even if the
	/// game's time scale is zero at level end.
	/// </summary>
	private float mTimeAtLastFrame;
	private float mTimeAtCurrentFrame;
	private float mDeltaTime;
	private float mAccumTime;
	private float mTimeToLast;
	/// <summary>
	/// mSelectionDone blocks a second level load and any later post. mFacebookDone allows only one
	/// post. isSkipped lets the final stinger play only once.
	/// </summary>
	private bool mSelectionDone;
	private bool mFacebookDone;
	private bool isCompleted;
	private bool isFullyCompleted;
	private bool isSkipped;
	private bool mb_isWarning; // Check if a warning message is active or not
	
	/// <summary>
	/// Finds the buttons by child name, which replaces any references set in the inspector. It then
	/// hides every label, counter and button so the spin states can reveal them one by one.
	/// </summary>
	private void Awake()
	{
		instance = this;
	
		this.btnLevelSelector = this.transform.Find("btnLevelSelector").gameObject;
		this.btnNext = this.transform.Find("btnNext").gameObject;	
		this.btnFacebook = this.transform.Find("btnFacebook").gameObject;	
		this.btnLeaderboard = this.transform.Find("btnLeaderboard").gameObject;
		this.btnMainMenu = this.transform.Find("btnMainMenu").gameObject;	
		this.btnLeaderboard.GetComponent<PackedSprite>().PlayAnim("openfeint");
			
		Debug.Log("Scenes.currentWorld.ToString() + (Scenes.CurrentLevel -1).ToString() : "+ Scenes.currentWorld.ToString()+ (Scenes.CurrentLevel -1).ToString());

		this.mFashionPtsLabels.gameObject.active = false;
		this.mScorePtsLabels.gameObject.active = false;
		this.mCollectablePtsLabels.gameObject.active = false;
		this.mTotalScorePtsLabels.gameObject.active = false;	
		
		this.mFashionPts.gameObject.active = false;
		this.mScorePts.gameObject.active = false;
		this.mCollectablePts.gameObject.active = false;
		this.mTotalScorePts.gameObject.active = false;		
		
		this.mLevelLabels.gameObject.active = false;
		
		this.btnMainMenu.active = false;
		this.btnLevelSelector.active = false;
		this.btnNext.active = false;
		this.btnFacebook.active = false;
		this.btnLeaderboard.active = false;
		
		this.mSelectionDone = false;
	}
	
	/// <summary>
	/// Marks the level as ended on LevelEngine as soon as the popup exists.
	/// </summary>
	private void Start()
	{
		LevelEngine.Instance.IsLevelEnded = true ;
	}
	
	private void OnDestroy()
	{
		instance = null;
		btnLevelSelector = null;
		btnNext = null;
		btnFacebook = null;
		btnLeaderboard = null;
		btnMainMenu = null;
		btnBG = null;
		
		sectionBrain01 = null;
		sectionBrain02 = null;
		
		mScorePts = null;
		mCollectablePts = null;
		mTotalScorePts = null;
		mFashionPts = null;
		
		mScorePtsLabels = null;
		mCollectablePtsLabels = null;
		mTotalScorePtsLabels = null;
		mFashionPtsLabels = null;
		mLevelLabels = null;
		
		FXCollectableActive = null;
		FXCollectableEnd = null;
		
		FXFashionActive = null;
		FXFashionEnd = null;
		
		FXScoreActive = null;
		FXScoreEnd = null;
		
		FXTotalScoreActive = null;
		FXTotalScoreEnd = null;
	}
	
	public void ShowScore (int totalScore, int CollectablePick, int CurLevel, int FashionScore)
	{			
		this.mTotalScore = totalScore;
		// For example, 3 pickups worth 500 each give a collectable score of 1500. The time score
		// is read from LevelEngine, not passed in.
		this.mCollectableScore = CollectablePick * ScoreManager.Instance.getCollectableScore();
		this.mTimeScore = LevelEngine.Instance.mTimeScore;
		this.mFashionScore = FashionScore;
		
		mTimeToLast = 3.0f;
		
		this.mState = mStateList.WAIT_TIMER;
		this.mNextState = mStateList.SHOW_POPUP_BRAIN;
		// This resets the frame clock so the first delta after ShowScore doesn't include time
		// spent before the popup opened.
		this.mTimeAtLastFrame = Time.realtimeSinceStartup;
		
		mCalcTimeScore = 0;
		mCalcTotalScore = 0;
		mCalcCollectableScore = 0;
		mCalcFashionScore = 0;		
		
		#region BrainManger
        // The section flag is set together with the 10 BrainMoney, so each reward is paid at most
        // once per section even when levels are replayed. isCompleted and isFullyCompleted record
        // only what was earned on this call.
        if(ProgressionManager.Instance.CheckSectionCompleted(Scenes.mi_currentWorld,Scenes.mi_currentSection)
            && !ProgressionManager.Instance.GetSection(Scenes.mi_currentWorld,Scenes.mi_currentSection).SectionCompleted)
        {
            ProgressionManager.Instance.GetSection(Scenes.mi_currentWorld,Scenes.mi_currentSection).SectionCompleted = true;
            ProgressionManager.Instance.MoneyDataInfo.BrainMoney += 10;
            this.isCompleted = true;
        }
        // Full completion is checked against the current level index minus one and pays a second,
        // separate 10.
        if(ProgressionManager.Instance.CheckSectionFullCompleted(Scenes.mi_currentWorld, Scenes.mi_currentSection, Scenes.GetCurrentLevel(Scenes.currentWorld, Scenes.currentLevel)-1)
            && !ProgressionManager.Instance.GetSection(Scenes.mi_currentWorld,Scenes.mi_currentSection).SectionFullCompleted)
        {
            ProgressionManager.Instance.GetSection(Scenes.mi_currentWorld,Scenes.mi_currentSection).SectionFullCompleted = true;
            ProgressionManager.Instance.MoneyDataInfo.BrainMoney += 10;
            this.isFullyCompleted = true;
        }
        #endregion
		
		// The perfect flag raised by Collectables on the last pickup is stored on the current
		// level here.
		if (HudManager.Instance.popupPerfect.IsPerfect)
			ProgressionManager.Instance.GetLevel(Scenes.CurrentLevel).mb_perfect = true;
		
	}
	
	/// <summary>
	/// The wait ends on the first frame where accumulated time passes mTimeToLast. The accumulator
	/// resets so the next wait starts from zero.
	/// </summary>
	private void waitForTime()
	{
		this.mAccumTime += this.mDeltaTime;
		if (this.mAccumTime > this.mTimeToLast)
		{
			this.mAccumTime = 0;
			this.mState = this.mNextState;
		}
	}
	
	/// <summary>
	/// Shows a popup only when this ShowScore call earned a reward. It passes 2 when both rewards
	/// were earned and 1 for either one alone. It then parks in WAIT_POPUP_CLOSE until something
	/// calls the public ClosePopup.
	/// </summary>
	private void ShowBrainPopup()
	{		
		if (isCompleted&&isFullyCompleted)
		{
			this.mState = mStateList.WAIT_POPUP_CLOSE;
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
			HudManager.Instance.ShowPopupBrain(Language.Get("ENDPOPUP_BRAIN03"), 2);
		}
		else if (isCompleted&&!isFullyCompleted)
		{
			this.mState = mStateList.WAIT_POPUP_CLOSE;
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
			HudManager.Instance.ShowPopupBrain(Language.Get("ENDPOPUP_BRAIN01"), 1);
		}
		else if (!isCompleted&&isFullyCompleted)
		{
			this.mState = mStateList.WAIT_POPUP_CLOSE;
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
			HudManager.Instance.ShowPopupBrain(Language.Get("ENDPOPUP_BRAIN02"), 1);
		}
		else
		{
			// If no reward was earned, the popup is skipped and counting starts right away.
			ClosePopup();
		}
	}
	
	/// <summary>
	/// Starts counting after a one-second wait. It also registers the background tap, by method
	/// name, that lets SkipSection cut the count short, so skipping is not possible before this
	/// runs.
	/// </summary>
	public void ClosePopup()
	{
		EventManager.Instance.AddEvent(this.btnBG, EventManager.InputType.ON_RELEASE, this, "SkipSection", null, HudManager.Instance.hudCamera);
			
		// The active-label check keeps the level label from being set up again if ClosePopup runs
		// more than once.
		if (!this.mCollectablePtsLabels.gameObject.active)
		{			
			this.mCollectablePts.gameObject.active = true;				
			this.mCollectablePtsLabels.gameObject.active = true;
			
			this.mLevelLabels.gameObject.active = true;

			// For example, level 3 shows the city name followed by " 03".
			this.mLevelLabels.Text = Scenes.GetCity() + " 0" + Scenes.mi_currentLevel.ToString() ;

		}
		
		mTimeToLast = 1.0f;		
		this.mNextState = mStateList.SPIN_COLLECTABLE;
		this.mState = mStateList.WAIT_TIMER;	
	}
	
	/// <summary>
	/// Steps the state machine once per frame. The delta is measured before the switch so
	/// waitForTime sees this frame's real time.
	/// </summary>
	private void Update()
	{
		this.mTimeAtCurrentFrame = Time.realtimeSinceStartup;
		this.mDeltaTime = this.mTimeAtCurrentFrame - this.mTimeAtLastFrame;
		this.mTimeAtLastFrame = this.mTimeAtCurrentFrame; 	
	
		switch (this.mState)
		{	
			case mStateList.WAIT_TIMER:
				this.waitForTime();
				break;
				
			case mStateList.SHOW_POPUP_BRAIN:
				ShowBrainPopup();
				break;				
			
			// Nothing happens here. Only an outside call to ClosePopup moves on from this state.
			case mStateList.WAIT_POPUP_CLOSE:	
				break;	
				
			case mStateList.SPIN_TIME:			
				SpinTimeUpdate();
				break;				
			
			case mStateList.SPIN_COLLECTABLE:			
				SpinCollectableUpdate();
				break;	
				
			case mStateList.SPIN_FASHION:			
				SpinFashionUpdate();
				break;	
								
			case mStateList.SPIN_TOTAL:			
				SpinTotalUpdate();				
				break;
		}
	}
	
	/// <summary>
	/// Jumps to the end of the count. It stops every emitter, shows each counter with its final
	/// value and shows the buttons.
	/// </summary>
	private void SkipSection()
	{
		// SpinTotalUpdate sets CONCLUDE itself, so a tap after counting has ended does nothing and
		// ShowBtn does not register its handlers twice.
		if(mState != mStateList.CONCLUDE)
		{
			PlaySoundFinal();
			
			mState = mStateList.CONCLUDE;
			
			if (FXCollectableActive)
				FXCollectableActive.emit = false;
			if (FXCollectableEnd)
				FXCollectableEnd.emit = false;
			if (FXFashionActive)
				FXFashionActive.emit = false;
			if (FXFashionEnd)
				FXFashionEnd.emit = false;
			if (FXScoreActive)
				FXScoreActive.emit = false;
			if (FXScoreEnd)
				FXScoreEnd.emit = false;
			if (FXTotalScoreActive)
				FXTotalScoreActive.emit = false;
			if (FXTotalScoreEnd)
				FXTotalScoreEnd.emit = false;
				
		
			this.mScorePtsLabels.gameObject.active = true;
			this.mCollectablePtsLabels.gameObject.active = true;
			this.mTotalScorePtsLabels.gameObject.active = true;
			
			this.mScorePts.gameObject.active = true;
			this.mCollectablePts.gameObject.active = true;
			this.mTotalScorePts.gameObject.active = true;
			
			this.mFashionPts.gameObject.active = true;
			this.mFashionPtsLabels.gameObject.active = true;
			mFashionPts.Text = "+" + this.mFashionScore.ToString()+"%" ;
			
			this.mScorePts.Text = this.mTimeScore.ToString();
			this.mCollectablePts.Text = this.mCollectableScore.ToString();
			this.mTotalScorePts.Text = this.mTotalScore.ToString();
		
			ShowBtn();
		}
	}
	
	/// <summary>
	/// Adds 15 points per step, with a 0.5-second wait between steps, and then moves to the total.
	/// A fashion score of 0 is reached on the first step, so that counter shows 0 and moves on.
	/// </summary>
	private void SpinFashionUpdate()
	{
		if (!this.mFashionPts.gameObject.active)
		{
			this.mFashionPts.gameObject.active = true;
			this.mFashionPtsLabels.gameObject.active = true;
			
			if (FXFashionActive)
				FXFashionActive.emit = true;
		}
	
		mCalcFashionScore  += mPointsPerFashionCOll;
	
		if (mCalcFashionScore >= mFashionScore)
		{
			mCalcFashionScore = mFashionScore;
			mTimeToLast = 0.5f;
			
			if (FXFashionActive)
				FXFashionActive.emit = false;
			if (FXFashionEnd)
				FXFashionEnd.emit = true;
			mNextState = mStateList.SPIN_TOTAL;
			mState = mStateList.WAIT_TIMER;			
		}
		else
		{
			mTimeToLast = 0.5f;
			mNextState = mStateList.SPIN_FASHION;	
			mState = mStateList.WAIT_TIMER;
		}

		mFashionPts.Text = "+" + mCalcFashionScore.ToString()+"%";
		
		PlayScoreSnd();
	}
	
	/// <summary>
	/// Unlike the other spins, nothing changes the state until the target is reached. The time
	/// counter therefore adds 120 every frame, so a time score of 600 takes five frames.
	/// </summary>
	private void SpinTimeUpdate()
	{
		if (!this.mScorePts.gameObject.active)
		{
			this.mScorePts.gameObject.active = true;
			this.mScorePtsLabels.gameObject.active = true;
			
			if (FXScoreActive)
				FXScoreActive.emit = true;
		}
	
		mCalcTimeScore  += mPointsPerSpinTime;
	
		if (mCalcTimeScore >= this.mTimeScore)
		{
			if (FXScoreActive)
				FXScoreActive.emit = false;
			if (FXScoreEnd)
				FXScoreEnd.emit = true;
			
			mCalcTimeScore = mTimeScore;
			mTimeToLast = 0.5f;			
			mNextState = mStateList.SPIN_FASHION;
			mState = mStateList.WAIT_TIMER;						
		}

		this.mScorePts.Text = this.mCalcTimeScore.ToString();

		PlayScoreSnd();
	}
		
	/// <summary>
	/// Adds 1000 per step with one-second waits. After the final step it waits 0.5 seconds and then
	/// goes to the time counter.
	/// </summary>
	private void SpinCollectableUpdate()
	{
		if (!this.mCollectablePtsLabels.gameObject.active)
		{
			if (FXCollectableActive)
				FXCollectableActive.emit = true;

			this.mCollectablePts.gameObject.active = true;				
			this.mCollectablePtsLabels.gameObject.active = true;
		}
	
		this.mCalcCollectableScore  += this.mPointsPerSpinCOll;
	
		if (this.mCalcCollectableScore >= this.mCollectableScore)
		{
			this.mCalcCollectableScore = this.mCollectableScore;
			mTimeToLast = 0.5f;
			
			if (FXCollectableActive)
				FXCollectableActive.emit = false;
			if (FXCollectableEnd)
				FXCollectableEnd.emit = true;
			
			this.mNextState = mStateList.SPIN_TIME;
			this.mState = mStateList.WAIT_TIMER;				
		}
		else
		{
			mTimeToLast = 1.0f;
			mNextState = mStateList.SPIN_COLLECTABLE;	
			mState = mStateList.WAIT_TIMER;
		}

		this.mCollectablePts.Text = this.mCalcCollectableScore.ToString();
		
		PlayScoreSnd();
	}
	
	/// <summary>
	/// Adds mPointsPerSpin every frame. Reaching the total plays the final stinger, ends the state
	/// machine in CONCLUDE and shows the buttons.
	/// </summary>
	private void SpinTotalUpdate()
	{		
		if (!this.mTotalScorePts.gameObject.active )
		{
			this.mTotalScorePts.gameObject.active = true; 
			this.mTotalScorePtsLabels.gameObject.active = true;
			
			if (FXTotalScoreActive)
				FXTotalScoreActive.emit = true;
		}
			
		this.mCalcTotalScore  += mPointsPerSpin;	
			
		if (mCalcTotalScore >= mTotalScore)
		{
			if (FXTotalScoreActive)
				FXTotalScoreActive.emit = false;
			if (FXTotalScoreEnd)
				FXTotalScoreEnd.emit = true;
			
			PlaySoundFinal();
				
			mCalcTotalScore = mTotalScore;			
			mState = mStateList.CONCLUDE;	
			ShowBtn();
		}

		this.mTotalScorePts.Text = this.mCalcTotalScore.ToString();
		
		PlayScoreSnd();
	}
	
	/// <summary>
	/// Runs either from SpinTotalUpdate or from SkipSection, and the CONCLUDE check limits it to
	/// one of the two. It wires each button to its handler by method name and submits the total
	/// score through ProgressionManager.
	/// </summary>
	private void ShowBtn()
	{
		this.btnLevelSelector.active = true;
		this.btnNext.active = true;
		this.btnFacebook.active = true;
		this.btnLeaderboard.active = true;
		this.btnMainMenu.active = true;

		EventManager.Instance.AddEvent(this.btnLeaderboard, EventManager.InputType.ON_RELEASE, this, "GoLeaderboard", null, HudManager.Instance.hudCamera);
		EventManager.Instance.AddEvent(this.btnLevelSelector, EventManager.InputType.ON_RELEASE, this, "AskGoToLevelSelector", null, HudManager.Instance.hudCamera);
		EventManager.Instance.AddEvent(this.btnNext, EventManager.InputType.ON_RELEASE, this, "GoNextlevel", null, HudManager.Instance.hudCamera);
		EventManager.Instance.AddEvent(this.btnFacebook, EventManager.InputType.ON_RELEASE, this, "Facebook", null, HudManager.Instance.hudCamera);
		EventManager.Instance.AddEvent(this.btnMainMenu, EventManager.InputType.ON_RELEASE, this, "AskGoToMainMenu", null, HudManager.Instance.hudCamera);
		
		this.btnLeaderboard.GetComponent<PackedSprite>().PlayAnim("openfeint");
		this.btnLeaderboard.GetComponent<PackedSprite>().PlayAnim("openfeint");
		
		ProgressionManager.Instance.SaveScoreGameCenter(Scenes.mi_currentSection, Scenes.mi_currentWorld, mTotalScore);
	}
	
	/// <summary>
	/// Only one post is allowed, and none after a level load has started. A successful post also
	/// hides its button.
	/// </summary>
	private void Facebook()
	{
		if (!mb_isWarning)
		{
			if(InAppPurchaseManager.Instance.GotInternet)
			{
				if (!mSelectionDone && !mFacebookDone )
				{
					mFacebookDone = true;
					
					FacebookManager lScript = this.GetComponent<FacebookManager>();
					lScript.PostScoreUpMessage(mTotalScore); 
					btnFacebook.active = false;
				}
			}
			else
			{
				// Without a connection, this raises the shared warning flag and shows the
				// no-internet popup with its No button hidden. Every handler guarded by
				// mb_isWarning then stays blocked until Unconfirm runs.
				mb_isWarning = true;
				
				if (AudioManager.Instance)
				{
					AudioManager.Instance.PlaySFX(
                        AudioManager.SoundID.SFX_ZOMB_DISMEMBER, 
                        Vector3.zero, 
                        AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
				}			

				HudManager.Instance.DeactiveMenu();
				HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.NOINTERNET);
				HudManager.Instance.popupBrain.HideBrains();    
				HudManager.Instance.popupBrain.HideNo();
				HudManager.Instance.popupBrain.definition.Text = Language.Get("NO_CONNECTION");                
			}
		}
	}	
	
	private void GoLeaderboard()
	{
		if (!mb_isWarning)
		{
			if(InAppPurchaseManager.Instance.GotInternet)
			{
				OpenFeintController.ViewLeaderboard();
			}
			else
			{
				mb_isWarning = true;
				
				if (AudioManager.Instance)
				{
					AudioManager.Instance.PlaySFX(
                        AudioManager.SoundID.SFX_ZOMB_DISMEMBER, 
                        Vector3.zero, 
                        AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
				}			

				HudManager.Instance.DeactiveMenu();
				HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.NOINTERNET);
				HudManager.Instance.popupBrain.HideNo();
				HudManager.Instance.popupBrain.HideBrains();    
				HudManager.Instance.popupBrain.definition.Text = Language.Get("NO_CONNECTION");
			}
		}
	}
	
	private void PlaySnd()
	{
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(
                AudioManager.SoundID.SFX_ZOMB_DISMEMBER, 
                Vector3.zero, 
                AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}			
	}
	
	/// <summary>
	/// Opens a confirmation popup instead of leaving directly. The warning flag blocks other
	/// buttons until Unconfirm clears it.
	/// </summary>
	public void AskGoToLevelSelector()
	{
		if (!mb_isWarning)
		{
			mb_isWarning = true;
			
			if (AudioManager.Instance)
			{
				AudioManager.Instance.PlaySFX(
                    AudioManager.SoundID.SFX_ZOMB_DISMEMBER, 
                    Vector3.zero, 
                    AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}			            
            
			HudManager.Instance.DeactiveMenu();
			HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.GOTOLEVELSELECTOR);
			HudManager.Instance.popupBrain.HideBrains();  
			HudManager.Instance.popupBrain.definition.Text = Language.Get("QUITPOPUP_CONFIRM");
		}
	}
		
	public void AskGoToMainMenu()
	{
		if (!mb_isWarning)
		{
			mb_isWarning = true;

			if (AudioManager.Instance)
			{
				AudioManager.Instance.PlaySFX(
                    AudioManager.SoundID.SFX_ZOMB_DISMEMBER, 
                    Vector3.zero, 
                    AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}			
			
			HudManager.Instance.DeactiveMenu();
			HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.GOTOMAINMENU);
			HudManager.Instance.popupBrain.HideBrains();    
			HudManager.Instance.popupBrain.definition.Text = Language.Get("QUITPOPUP_CONFIRM_2");
		}
	}
		
	/// <summary>
	/// Clears the flag set by the warning and confirm popups so the buttons respond again.
	/// </summary>
	public void Unconfirm()
	{
		this.mb_isWarning = false;
	}	
	
	/// <summary>
	/// The warning flag is raised and never cleared here, so after the next level starts loading no
	/// other button responds.
	/// </summary>
	public void GoNextlevel()
	{
		if (!mb_isWarning)
		{
			mb_isWarning = true;
			
			if (!mSelectionDone)
			{
				PlaySnd();
				mSelectionDone = true;
				LevelEngine.Instance.LoadNextLevel();
			}
		}
	}
	
	void PlayScoreSnd()
	{
		if (AudioManager.Instance)
		{
            AudioManager.Instance.PlayOnceSFX(
                AudioManager.SoundID.SFX_UI_SCORE, 
                AudioManager.SoundCategories.SFX_UI, 
                false, 
                0f);
		}
	}
	
	/// <summary>
	/// Both SkipSection and SpinTotalUpdate call this, and isSkipped makes sure the collect-all
	/// stinger plays only once between them.
	/// </summary>
	void PlaySoundFinal ()
	{
		if(!isSkipped)
		{
			isSkipped = true;
			if(AudioManager.Instance != null)
			{
                AudioManager.Instance.PlayStingerAudio(
                    AudioManager.SoundID.STNG_COLLECTALL);
			}
		}
	}
	
	/// <summary>
	/// This is set in Awake and cleared in OnDestroy, so it is null before the popup wakes and
	/// after it is destroyed.
	/// </summary>
	public static WinPopup Instance
	{
		get
		{
			return instance;
		}
	}	
	
	/// <summary>
	/// The order of declaration is not the order of play. Counting runs SPIN_COLLECTABLE, then
	/// SPIN_TIME, then SPIN_FASHION, then SPIN_TOTAL, with a WAIT_TIMER pause between them.
	/// </summary>
	private enum mStateList
	{
		WAIT_TIMER,
		SHOW_POPUP_BRAIN,
		WAIT_POPUP_CLOSE,
		SPIN_TIME,
		SPIN_COLLECTABLE,
		SPIN_FASHION,
		SPIN_TOTAL,
		CONCLUDE
	}
}

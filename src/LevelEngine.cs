/*
 * Drives one level as the scene's singleton: it tracks elapsed time, collectables, kills and
 * horizontal bounds, and chooses the next scene. Update starts the clock once any tutorial is over
 * and raises the time popups. EndLevel records the result once. On success it scores the run,
 * fires achievements and shows the win popup. On failure, LateUpdate waits about 100 frames and
 * then reloads the same level. LoadNextLevel advances the scene counters and routes either to a
 * level scene, named by world plus a two-digit level, or to the UI screen.
 */
using UnityEngine;

public class LevelEngine : MonoBehaviour
{
    private static LevelEngine instance;
	
	/// <summary>
	/// This is the number of frames LateUpdate waits after a failed EndLevel before reloading.
	/// </summary>
	private int nEndTimerToDo = 100;
	
	private bool levelStarted;
    private bool levelEnded;
    private bool isPause;
	private bool isGameFinish;
	
	private bool isDone;
	private int nEndTimerDone;
	private bool bEndSuccess;

    private bool bStopMechanic;
	private bool bLevelOver;
	
	private GameObject winScreen;

	private Transform playerRef;
	public Transform cameraMain;
	
	private float mStartTime;
	private int mCollectablePick;
	private bool mCollectablePick_1;
	private bool mCollectablePick_2;
	private bool mCollectablePick_3;
	
	private int mGOTOnextLevelIn;
	
	private int mKillDogCounter;
	private int mKillBirdCounter;
	
	private float mRightBound = 0f;
	private float mLeftBound = 0f;	

	public float mPinataScore;
	public int mTimeScore;
	
	
	
	private bool mCheckFashion = false;
	private int mTimeToCheckFashion = 15;
	private int mTimeFashionDone = 0;
	
	/// <summary>
	/// This holds the seconds the active zombie has stayed idle. A value of -1 suspends the count.
	/// </summary>
	private float mf_currentTime;
	private bool mb_timeScoreShow;
	
	private bool bStartTime;

    public static LevelEngine Instance
    {
        get
        {
            return LevelEngine.instance;
        }

    }

    // Awake() - Intialization before scene loads
    void Awake()
    {
        instance = this;
		
		TapjoyManagerStart.Instance.HideBanner();
		
		if(ApplicationManager.Instance==null)
		{
			Instantiate(Resources.Load("Prefabs/_ApplicationManager"), Vector3.zero, Quaternion.identity);
		}
    }

    void Start ()
	{
		StartLevel();
		AudioManager.Instance.StopAllLoopSFX();
		mKillDogCounter = 0;
		mKillBirdCounter = 0;
		mPinataScore = 0;
		mTimeScore = 0;
			
		
		// GameObject.Find returns null when the object is missing; that bound then stays at 0.
		GameObject right = GameObject.Find("Right_side");
		GameObject left = GameObject.Find("Left_side");
		
		// The left bound comes from the Right_side object's x plus 0.8, and the right bound from
		// Left_side's x minus 0.8. StayInBound clamps against them under those names.
		if(right!=null)
		mLeftBound = right.transform.position.x + 0.8f;
		
		if(left!=null)
		mRightBound = left.transform.position.x - 0.8f;
		
	}
	
	// Destroy linked resources from static class
	public void OnDestroy()
	{
        AudioManager.Instance.StopAllLoopSFX();
		instance = null;
		cameraMain = null;
		playerRef = null;
		
		winScreen = null;
	}
	
	void Update()
	{
		// When the level begins inside a tutorial, StartLevel leaves mStartTime at 0. The clock
		// then starts here, on the first frame the tutorial is inactive.
		if(!DynamicTutorialManager.Instance.tutorialActive()&&!bStartTime)
		{
			bStartTime = true;
			mStartTime = Time.time;
		}
		
		if(!mCheckFashion)
		{
			// The counter is post-incremented, so the check first passes when it was 16. The
			// fashion check therefore runs once, on the 17th Update.
			if(mTimeFashionDone++ > mTimeToCheckFashion)
			{
				AccessoryManager.Instance.CheckFullCustom();
				mCheckFashion = true;
			}
		}
		
		if (!bEndSuccess)
		{
			if(!mb_timeScoreShow&&mStartTime!=0)
			{
				// Both times are truncated to whole seconds before subtracting: a start of 2.4 and
				// a current time of 12.9 give 12 - 2 = 10 s. With a base of 1000 and 10 points per
				// second, the score reaches 0 at 100 s. The popup then shows only once, because
				// mb_timeScoreShow stays set.
				int timeScore = ScoreManager.Instance.BaseScoreTime - ( (int)Time.time - (int)mStartTime ) * ScoreManager.Instance.PointPerSeconds;
				
				if(timeScore<=0)
				{
					HudManager.Instance.ShowPopupTime();
					mb_timeScoreShow = true;
					
					ResetTimer();
				}
			}
			
			if(!DynamicTutorialManager.Instance.tutorialActive())
			{
				// Only the Idle and Idle2 states advance the timer, and any other state resets it.
				// The popup therefore needs 60 unbroken idle seconds, and then repeats every 60 s
				// while idling continues.
				if(CharacterSwitcher.Instance.getActiveZombie().GetStateMachine.GetCurrentState () == "Idle" ||
				CharacterSwitcher.Instance.getActiveZombie().GetStateMachine.GetCurrentState () == "Idle2")
				{
					if(mf_currentTime != -1f && !ProgressionManager.Instance.WantPopupTime)
					{
						mf_currentTime = mf_currentTime + Time.deltaTime;
						if(mf_currentTime >= 60f)
						{
							HudManager.Instance.ShowPopupTime();
							mf_currentTime = 0;
						}
					}
				}
				else
				{
					ResetTimer();
				}
			}
		
		}
	}
	
	private void ResetTimer()
	{
		mf_currentTime = 0;
	}
	
	// Update is called every frame, if the MonoBehaviour is enabled
	void LateUpdate ()
	{
		if (isDone)
		{
			if (!bEndSuccess)
			{
				// EndLevel resets nEndTimerDone to 0, and it is post-incremented here, so the
				// reload starts on the 102nd LateUpdate after a failure.
				if (nEndTimerDone++ > nEndTimerToDo)
				{
					if (!levelEnded)
					{
						isDone = false;
						levelEnded = true;
						
						// LoadNextLevel sets isGameFinish at the end of a section, which
						// suppresses this reload.
						if(!isGameFinish)
						{
							// Levels below 10 get a leading zero: a world W at level 7 loads W07,
							// and at level 12 loads W12.
							if(Scenes.currentLevel < 10)
							{
								ResourceManager.Instance.Reloadlevel = true;
								ApplicationManager.Instance.LoadScene(Scenes.currentWorld + "0" + Scenes.currentLevel, 0.5f);
							}
							else
							{
								ResourceManager.Instance.Reloadlevel = true;
								ApplicationManager.Instance.LoadScene(Scenes.currentWorld + Scenes.currentLevel, 0.5f);
							
							}
						}
					}
				}
			}
		}
		
		// EndLevel sets this to 120 for level 0, which has no win popup. The level then moves on
		// to LoadNextLevel after 120 frames.
		if(mGOTOnextLevelIn>0)
		{
			mGOTOnextLevelIn--;
			
			if(mGOTOnextLevelIn == 0)
			{
				LoadNextLevel();
			}
		}
	}


	/* GETTERS/SETTERS ***************************************************************/

	public Transform PlayableCharacter { get { return playerRef; } set { playerRef = value; } }

	public bool IsLevelStarted { get { return levelStarted; } set { levelStarted = value; } }

	public bool IsLevelDone { get { return isDone; } }
	
	public bool IsLevelOver { get { return bLevelOver; }  set{ bLevelOver = value; } }

    public bool StopMechanic { get { return bStopMechanic; } }
	
	public bool IsLevelEnded { get { return levelEnded; } set { levelEnded = value; } }

	/// <summary>
	/// A timeScale of 0 freezes Time.time, motion driven by deltaTime, and physics, but Update and
	/// LateUpdate keep running.
	/// </summary>
	public bool IsPause { get { return isPause; } set
		{ 
			isPause = value; 
			if(isPause)
				Time.timeScale = 0.0f;
			else
			{
				Time.timeScale = 1.0f;
				Debug.Log("UNPAUSE");
			}
		}
	}
	
	
	void StartLevel()
	{
		mCollectablePick = 0;
		mCollectablePick_1 = false;
		mCollectablePick_2 = false;
		mCollectablePick_3 = false;
		
		bLevelOver = false;
		
		Time.timeScale = 1;
		
		if(!DynamicTutorialManager.Instance.tutorialActive())
		{
		bStartTime = true;
		mStartTime = Time.time;
		}
		else
		{
		mStartTime = 0;
		bStartTime = false;
		}
	}
	
	public void addEndLevelZoom()
	{
		ResourceManager.Instance.AddEndLevelZoom();
	}
	
	public void StayInBound(Transform lObj)
	{
		if(lObj.position.x < mLeftBound)
		{
			lObj.position = new Vector3(mLeftBound,lObj.position.y,lObj.position.z);
		}
		else if(lObj.position.x > mRightBound)
		{
			lObj.position = new Vector3(mRightBound,lObj.position.y,lObj.position.z);
		}
	}
	
	public void EndLevel(bool result)
	{
		// This is set on every call. The isDone guard below lets only the first call record the
		// result and the score.
		bLevelOver = true;
		CharacterSwitcher.Instance.HideAllLinker();
		
		if (!isDone)
		{
			isDone = true;
			nEndTimerDone = 0;
			bEndSuccess = result;

            DynamicTutorialManager.Instance.endLevel();
			
			if (bEndSuccess)
			{
				bStopMechanic = true;
				
				int gainedScore = 0;
				// This is the zero-based index of the level, passed to the win popup.
				int levelID = Scenes.CurrentLevel - 1;
				
				float fiTotalTime = (Time.time - mStartTime);
				
				float multiplicatorBonusTime = 1f;
				
				int scoreTpBonus = 0;
				int numberOfFashion = AccessoryManager.Instance.GetFashionCount();
				
				bool bAutoCollect = true;
				
				HudManager.Instance.HidePopupTime();
				
				
				if(mCollectablePick_1)
				{
					ProgressionManager.Instance.SetCollectable(1);
				}
				if(mCollectablePick_2)
				{
					ProgressionManager.Instance.SetCollectable(2);
				}
				if(mCollectablePick_3)
				{
					ProgressionManager.Instance.SetCollectable(3);
				}
				
				// A pinata run grants all three collectables and sends mPinataScore to SetScore in
				// place of the time, with auto-collect turned off.
				if(mPinataScore!=0 && Scenes.CurrentLevel>0) //SET SCORE to pinata SCORE
				{
					mCollectablePick = 3;
					
					ProgressionManager.Instance.SetCollectable(1);
					ProgressionManager.Instance.SetCollectable(2);
					ProgressionManager.Instance.SetCollectable(3);
					
					fiTotalTime = mPinataScore;
					
					bAutoCollect = false;
				}
				
				
				// Each fashion item adds 10 to the bonus and 0.1 to the time multiplier, so 3
				// items give 30 and 1.3.
				if(numberOfFashion > 0)
				{
					scoreTpBonus = numberOfFashion * 10;
					multiplicatorBonusTime = 1 + (0.1f * numberOfFashion);
				}
				
				if(Scenes.CurrentLevel>0)
				{
					// The time is truncated to whole seconds here. For level 0, gainedScore stays
					// 0.
					gainedScore = ScoreManager.Instance.SetScore(Scenes.CurrentLevel-1,(int)fiTotalTime,mCollectablePick,bAutoCollect,multiplicatorBonusTime);
				}
				
				ProgressionManager.Instance.CompleteLevel();
				
				HudManager.Instance.HideButton();

                if (Scenes.CurrentLevel > 0)
                {
                    winScreen = Instantiate(Resources.Load("Prefabs/WinPopup"),
                                            Vector3.zero,
                                            Quaternion.identity) as GameObject;

                    WinPopup p = winScreen.GetComponent<WinPopup>();
                    
                    
                    p.ShowScore( gainedScore , mCollectablePick, levelID, scoreTpBonus);

                }
                else
                {
					mGOTOnextLevelIn = 120;
                }
				
				CheckAchievement();
				
				
				HudManager.Instance.HideSkipLevel();
				
				if(ScoreManager.Instance!=null)
				OpenFeintController.ReportScore( ScoreManager.Instance.CheckTotalScore() , "OPENFEINT_LEADERBOARD_ID");

            }
        }
    }

	public void CheckAchievement()
	{
		bool bComplete_playa = false;
		bool bComplete_desert = false;
		bool bComplete_bayou = false;
		
		// Each world's sections are checked as 1 to 3, 1 to 4 and 1 to 3. Full completion needs
		// all three worlds.
		if(ProgressionManager.Instance.CheckSectionCompleted(1, 1)&&ProgressionManager.Instance.CheckSectionCompleted(1, 2)&&ProgressionManager.Instance.CheckSectionCompleted(1, 3))
		{
			bComplete_playa = true;
		}
		
		if(ProgressionManager.Instance.CheckSectionCompleted(2, 1)&&ProgressionManager.Instance.CheckSectionCompleted(2, 2)&&ProgressionManager.Instance.CheckSectionCompleted(2, 3)&&ProgressionManager.Instance.CheckSectionCompleted(2, 4))
		{
			bComplete_desert = true;
		}
		
		if(ProgressionManager.Instance.CheckSectionCompleted(3, 1)&&ProgressionManager.Instance.CheckSectionCompleted(3, 2)&&ProgressionManager.Instance.CheckSectionCompleted(3, 3))
		{
			bComplete_bayou = true;
		}
		
		int totalScore = ScoreManager.Instance.CheckTotalScore();
		
		if(totalScore >= AchievementManager.Instance.mScoreAchievement)
		{
			AchievementManager.Instance.ValidateEvent(Achievement.Type.SPEEDRUN_COMPLETION);
		}
		
		if(bComplete_playa)
		{
			AchievementManager.Instance.ValidateEvent(Achievement.Type.BEACH_COMPLETION);
		}
		
		if(bComplete_desert)
		{
			AchievementManager.Instance.ValidateEvent(Achievement.Type.DESERT_COMPLETION);
		}
		
		if( bComplete_bayou )
		{
			AchievementManager.Instance.ValidateEvent(Achievement.Type.BAYOU_COMPLETION);
		}
		
		if(bComplete_playa&&bComplete_desert&&bComplete_bayou)
		{
			AchievementManager.Instance.ValidateEvent(Achievement.Type.FULL_COMPLETION);
		}
		
		// Bird raises the bird counter when it dies on a trap. Each counter is reported only when
		// it is non-zero.
		if(mKillBirdCounter > 0)
		{
			AchievementManager.Instance.ValidateOpponent(Achievement.Type.BIRD_KILLER, mKillBirdCounter);
		}
		
		if(mKillDogCounter > 0)
		{
			AchievementManager.Instance.ValidateOpponent(Achievement.Type.DOG_KILLER, mKillDogCounter);
		}
		
	}
	
	public void LoadNextLevel()
	{
		bool bIsVisited = false;
		
		// The profile counter always advances, but the Scenes counters advance only when the
		// current level is not 0.
		ProfileManager.Instance.currentLevel++;

		if(Scenes.currentLevel != 0)
		{
		Scenes.currentLevel++;
		Scenes.mi_currentLevel++;
		}

		Debug.Log("LoadNextLevel : " + ProgressionManager.Instance.GetLevelSection(Scenes.GetCurrentLevel(Scenes.GetCurrentWorldName(),Scenes.currentLevel)) + " et " + Scenes.mi_currentSection + " et " + Scenes.GetCurrentWorldName() + " et " + Scenes.currentLevel);
		// If the section of the new level differs from the current section, the previous section
		// is finished. A section value below 100 sends the player to the level selector, and any
		// other value to the credits. The counters return to 1, and isGameFinish blocks the
		// failure reload.
		if(ProgressionManager.Instance.GetLevelSection(Scenes.GetCurrentLevel(Scenes.GetCurrentWorldName(),Scenes.currentLevel)) != Scenes.mi_currentSection)
		{
				// Dernier niveau !
			if(ProgressionManager.Instance.GetLevelSection(Scenes.GetCurrentLevel(Scenes.GetCurrentWorldName(),Scenes.currentLevel)) < 100)
			{
				ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelector;
			}
			else
			{
				bIsVisited = true;
				ProgressionManager.Instance.CreditsComingFromGame = true;
			}
				
			Scenes.currentLevel = 1;
			Scenes.mi_currentLevel = 1;
			isGameFinish = true;
		}
		
		Debug.Log(Scenes.currentLevel);
			
		// At level 1, the first visit without the intro flag goes to the main menu. Later visits
		// go to the credits or to the level selector, both through the UIScreen scene.
		if(Scenes.currentLevel==1)
		{
			if(!ProgressionManager.Instance.IsIntroPlayed)
			{
				ProgressionManager.Instance.IsIntroPlayed = true;
				
				ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.MainMenu;
			
				ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.5f);
			}
			else
			{
				//Port - Load Credits
				if(bIsVisited)
				{
					ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.Credits;
				}
				else
				{
					ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelector;
				}
				ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.5f);				
			}
		}
		else if (Scenes.currentLevel < 10)
		{
				Debug.Log("Load Scenes.currentWorld ");
				ApplicationManager.Instance.LoadScene(Scenes.currentWorld + "0" + Scenes.currentLevel, 0.5f);
		}
		else
		{
				Debug.Log("Load Scenes.currentWorld ");
				ApplicationManager.Instance.LoadScene(Scenes.currentWorld + Scenes.currentLevel, 0.5f);
		
		}
		
	}
	
	/// <summary>
	/// Ids 1 to 3 set their flag, but every call increments the count, so picking id 2 twice
	/// returns 1 and then 2. EndLevel uses the flags and the count separately.
	/// </summary>
	public int PickCollectable(int collectableID)
	{
		switch (collectableID) {
		case 1:
			mCollectablePick_1 = true;
			break;
		case 2:
			mCollectablePick_2 = true;
			break;
		case 3:
			mCollectablePick_3 = true;
			break;					
		}
		return ++mCollectablePick;
	}
	
	
	public void KillDog()
	{
		mKillDogCounter++; 
	}
	
	public void KillBird()
	{
		mKillBirdCounter++;
	}
}

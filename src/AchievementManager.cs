/*
 * Owns the runtime list of achievements and routes game events to them. Init rebuilds the list
 * from scratch with eight event entries and two opponent entries, so Load, Reset and Delete each
 * call it before touching per-achievement saved data, while Save does not and relies on one of
 * those having run first. Each Validate method walks the whole list, tests entries whose type
 * matches, and hands each success to Notify, which queues it in AchievementsPopup and reports it
 * online. The report callback marks matching entries reported and then sends any other unlocked
 * entries not yet reported.
 */
using UnityEngine;
using System.Collections;

public class AchievementManager : MonoBehaviour {
	/// <summary>
	/// Holds AbstractAchievement subclasses; it is created empty in Awake and filled only by Init,
	/// so a Validate call before Load, Reset or Delete finds nothing to test.
	/// </summary>
	public ArrayList achievementList;
	public int mScoreAchievement = 750000;
	/// <summary>
	/// Scratch result of the latest Validate call, reset for each entry in every loop; it carries
	/// no state between calls.
	/// </summary>
	private bool unlocked;	
	/// <summary>
	/// Set in Awake, so Instance stays null until a manager has woken and then points at the last
	/// one to wake.
	/// </summary>
	private static AchievementManager instance;
	
	public static AchievementManager Instance {
		get {return instance;}
	}

	#region Awake & Init
	private void Awake() {
		instance = this;
		achievementList = new ArrayList();
	}
	/// <summary>
	/// Clears first so repeated calls, such as a Load after a Delete, don't duplicate entries.
	/// Every entry gets reward 50 and hidden false; event entries use a threshold of 1, so the
	/// single Validate(1) from ValidateEvent unlocks them, and opponent entries need 10 hits.
	/// </summary>
	private void Init() {
		achievementList.Clear();
		
		EventAchievement level_complete_beach = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		level_complete_beach.Init(Achievement.BEACH_COMPLETION, Language.Get("ACHIEVEMENTS_COMPLETION_BEACH_TITLE"),
									Language.Get("ACHIEVEMENTS_COMPLETION_BEACH_DESC"), 50, false, Achievement.mID_TOASTED);
		level_complete_beach.Specify(1,Achievement.Type.BEACH_COMPLETION);
		achievementList.Add(level_complete_beach);
		
		EventAchievement level_complete_desert = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		level_complete_desert.Init(Achievement.DESERT_COMPLETION, Language.Get("ACHIEVEMENTS_COMPLETION_DESERT_TITLE"),
									Language.Get("ACHIEVEMENTS_COMPLETION_DESERT_DESC"), 50, false, Achievement.mID_WILD_WILD_WEST);
		level_complete_desert.Specify(1,Achievement.Type.DESERT_COMPLETION);
		achievementList.Add(level_complete_desert);
		
		EventAchievement level_complete_bayou = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		level_complete_bayou.Init(Achievement.BAYOU_COMPLETION, Language.Get("ACHIEVEMENTS_COMPLETION_BAYOU_TITLE"),
									Language.Get("ACHIEVEMENTS_COMPLETION_BAYOU_DESC"), 50, false, Achievement.mID_SWAMP_WALKER);
		level_complete_bayou.Specify(1,Achievement.Type.BAYOU_COMPLETION);
		achievementList.Add(level_complete_bayou);
		
		// Specify passes the entry's own Type, replacing the BIRD_KILLER set by
		// OpponentAchievement.Init, so ValidateOpponent can target crows and dogs separately.
		OpponentAchievement bird_killer_achievement = ScriptableObject.CreateInstance(typeof(OpponentAchievement)) as OpponentAchievement;
		bird_killer_achievement.Init(Achievement.CROW_KILLER, Language.Get("ACHIEVEMENTS_CROWKILLER_TITLE"),
									Language.Get("ACHIEVEMENTS_CROWKILLER_DESC"), 50, false, Achievement.mID_CROW_SUSHI);
		bird_killer_achievement.Specify(10, Achievement.Type.BIRD_KILLER);
		achievementList.Add(bird_killer_achievement);
		
		OpponentAchievement DogKillerAchievement = ScriptableObject.CreateInstance(typeof(OpponentAchievement)) as OpponentAchievement;
		DogKillerAchievement.Init(Achievement.DOG_KILLER, Language.Get("ACHIEVEMENTS_DOGKILLER_TITLE"),
								 Language.Get("ACHIEVEMENTS_DOGKILLER_DESC"), 50, false, Achievement.mID_DOGGY_BAG);
		DogKillerAchievement.Specify(10, Achievement.Type.DOG_KILLER);
		achievementList.Add(DogKillerAchievement);
		
		EventAchievement completionAchievement = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		completionAchievement.Init(Achievement.FULL_COMPLETION, Language.Get("ACHIEVEMENTS_COMPLETION_FULL_TITLE"), 
									Language.Get("ACHIEVEMENTS_COMPLETION_FULL_DESC"), 50, false, Achievement.mID_FINAL_DESTINATION);
		completionAchievement.Specify(1,Achievement.Type.FULL_COMPLETION);
		achievementList.Add(completionAchievement);
		
		EventAchievement speedrun_achievement = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		speedrun_achievement.Init(Achievement.FAST_ZOMBIE, Language.Get("ACHIEVEMENTS_FASTZOMBIE_TITLE"), 
									Language.Get("ACHIEVEMENTS_FASTZOMBIE_DESC"), 50, false, Achievement.mID_RUN_ZOMBIE_RUN);
		speedrun_achievement.Specify(1,Achievement.Type.SPEEDRUN_COMPLETION);
		achievementList.Add(speedrun_achievement);
		
		EventAchievement fb_achievement = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		fb_achievement.Init(Achievement.FACEBOOK, Language.Get("ACHIEVEMENTS_FACEBOOK_TITLE"), Language.Get("ACHIEVEMENTS_FACEBOOK_DESC"), 50, false, Achievement.mID_EXPOSURE);
		fb_achievement.Specify(1,Achievement.Type.FACEBOOK_POST);
		achievementList.Add(fb_achievement);
		
		EventAchievement pinata_achievement = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		pinata_achievement.Init(Achievement.FULL_PINATA, Language.Get("ACHIEVEMENTS_FULLPINATA_TITLE"), Language.Get("ACHIEVEMENTS_FULLPINATA_DESC"), 50, false, Achievement.mID_LUCKY_ZOMBIE);
		pinata_achievement.Specify(1,Achievement.Type.PINATA_LUCK);
		achievementList.Add(pinata_achievement);
		
		EventAchievement mode_fashion_achievement = ScriptableObject.CreateInstance(typeof(EventAchievement)) as EventAchievement;
		mode_fashion_achievement.Init(Achievement.FASHION_ZOMBIE, Language.Get("ACHIEVEMENTS_FASHIONZOMBIE_TITLE"), 
										 Language.Get("ACHIEVEMENTS_FASHIONZOMBIE_DESC"), 50, false, Achievement.mID_FASHION_VICTIM);
		mode_fashion_achievement.Specify(1,Achievement.Type.FASHION_MODE);
		achievementList.Add(mode_fashion_achievement);
	}
	#endregion
	
	/// <summary>
	/// Sends each unlocked, not yet reported entry to the service unless the service already lists
	/// it as unlocked; either way the entry is marked reported, so the next pass skips it.
	/// </summary>
	public void ReportOfflineAchievement() {
		Debug.Log("ReportOfflineAchievement()");
		foreach (AbstractAchievement achievement in achievementList) {
			if (achievement.unlocked && !achievement.reported) {
				if (!OpenFeintController.IsAchievementUnlock(achievement.mOF_ID)) {
					OpenFeintController.ReportAchievement(achievement.mOF_ID);
					achievement.reported = true;
				} else {
					achievement.reported = true;	
				}
			}
		}
	}
	
	/// <summary>
	/// Treats displayed as a one-shot flag: the validators set it on first unlock, and this returns
	/// true once and clears it, so a second call for the same entry returns false.
	/// </summary>
	public bool IsNewlyAcquired(AbstractAchievement achievement) {
		if (achievement.unlocked && achievement.displayed) {
			achievement.displayed = false;
			return true;
		}
		return false;
	}

	public void RestartAtStart() {
		foreach (AbstractAchievement ach in achievementList) {
			ach.RestartProgress();
		}
	}
	
	/// <summary>
	/// Validate returns true each time the threshold is met, not only on first unlock, so Notify
	/// runs again on every later qualifying call; the same holds for the other Validate methods
	/// below.
	/// </summary>
	public void ValidateCollectable(int quantity) {
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(Achievement.Type.COLLECTABLE)) {
				unlocked = (achievement as CollectableAchievement).Validate(quantity);
				if (unlocked) {
					Notify(achievement);
				}
			}
		}
	}
	
	/// <summary>
	/// Succeeds only for an entry whose map equals iCurrentMap and whose recorded time is within
	/// its limit.
	/// </summary>
	public void ValidateTimer(int iCurrentMap) {
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(Achievement.Type.LEVEL_TIMER)) {
				unlocked = (achievement as LevelTimerAchievement).Validate(iCurrentMap);
				if (unlocked) {
					Notify(achievement);
				}
			}
		}
	}
	
	public void ValidateLevelCompletion(int iCurrentMap) {
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(Achievement.Type.LEVEL_COMPLETION)) {
				unlocked = (achievement as LevelCompletionAchievement).Validate(iCurrentMap);
				if (unlocked) {
					Notify(achievement);
				}
			}
		}
	}
	
	/// <summary>
	/// Hits are added before checking, so the call that reaches the limit unlocks.
	/// </summary>
	public void ValidateOpponent(Achievement.Type _type ,int mNum) {
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(_type)) {
				(achievement as OpponentAchievement).Modify( mNum );
				unlocked = (achievement as OpponentAchievement).Validate();
				if (unlocked) 
				    {
					Notify(achievement);
					}
			}
		}
	}
	
	/// <summary>
	/// Always passes 1, so any matching EventAchievement with a threshold of 1 unlocks on the first
	/// call for its Type; every event entry built in Init uses 1.
	/// </summary>
	public void ValidateEvent(Achievement.Type _type){
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(_type)) {
				unlocked = (achievement as EventAchievement).Validate(1);
				if (unlocked) {
					Notify(achievement);
				}
			}
		}
	}
	
	public void ValidateScore(int score) {
		foreach (AbstractAchievement achievement in achievementList) {
			unlocked = false;
			if (achievement.IsAvailable(Achievement.Type.SCORE)) {
				unlocked = (achievement as ScoreAchievement).Validate(score);
				if (unlocked) {
					Notify(achievement);
				}
			}
		}
	}
	
	/// <summary>
	/// Requires AchievementsPopup.Instance to be set, which the popup's Start does; the popup only
	/// queues the entry, and display happens later in its Update.
	/// </summary>
	public void Notify(AbstractAchievement achievement) {
		Debug.Log("ACHEIVEMENT RECEIVE : " + achievement);
		AchievementsPopup.Instance.NewAchievementReach(achievement);
		
		reportAchievement(achievement);
	}

    /// <summary>
    /// Sends at once without setting reported; that flag is set only by ReportOfflineAchievement or
    /// by the success callback.
    /// </summary>
    public void reportAchievement(AbstractAchievement achievement)
    {
        OpenFeintController.ReportAchievement(achievement.mOF_ID);
    }
	
	#region CallBackDetail
	/// <summary>
	/// Maps a service key from Achievement's mGCID constants to a Type name, then marks every list
	/// entry whose id equals that name as reported. If any matched, it runs
	/// ReportOfflineAchievement to push other unlocked entries.
	/// </summary>
	public void OnEventReportCompletedSuccess(string AchievementID)
	{
		string mIDName = string.Empty;
		switch(AchievementID)
		{
			case Achievement.mGCID_LUCKY_ZOMBIE:
				mIDName = Achievement.Type.PINATA_LUCK.ToString();
			break;
			case Achievement.mGCID_EXPOSURE:
				mIDName = Achievement.Type.FACEBOOK_POST.ToString();
			break;
			case Achievement.mGCID_FASHION_VICTIM:
				mIDName = Achievement.Type.FASHION_MODE.ToString();   
			break;
			case Achievement.mGCID_FINAL_DESTINATION:
				mIDName = Achievement.Type.FULL_COMPLETION.ToString();
			break;
			case Achievement.mGCID_RUN_ZOMBIE_RUN:
				mIDName = Achievement.Type.SPEEDRUN_COMPLETION.ToString();
			break;
			case Achievement.mGCID_TOASTED:
				mIDName = Achievement.Type.BEACH_COMPLETION.ToString();
			break;
			case Achievement.mGCID_SWAMP_WALKER:
				mIDName = Achievement.Type.BAYOU_COMPLETION.ToString();
			break;
			case Achievement.mGCID_WILD_WILD_WEST:
				mIDName = Achievement.Type.DESERT_COMPLETION.ToString();
			break;
			case Achievement.mGCID_CROW_SUSHI:
				mIDName = Achievement.Type.BIRD_KILLER.ToString();
			break;
			case Achievement.mGCID_DOGGY_BAG:
				mIDName = Achievement.Type.DOG_KILLER.ToString();
			break;
		}
		
		// Becomes true once any entry matched, and only then is the offline pass run.
		bool mOfline = false;
		foreach (AbstractAchievement achievement in achievementList) {
			if(achievement.id == mIDName)
			{
				Debug.Log ("**** GameCenter ACHIEVEMENT EVENT CALLBACK: Successfully get : " + mIDName );
				achievement.reported = true;
				mOfline = true;
			}
		}
		
		if(mOfline)
		{
			ReportOfflineAchievement();
		}
	}
	/// <summary>
	/// Only logs the error; no entry state changes, so the entry is retried by a later
	/// ReportOfflineAchievement.
	/// </summary>
	private void reportAchievementFailed(string error){
		Debug.Log("**** GameCenter ACHIEVEMENT EVENT CALLBACK: Failed... " + error);
	}
	#endregion

	/// <summary>
	/// Rebuilds the list, then clears each entry's stored state under baseProfileKey; with
	/// autoFlush the changes go through PreviewLabs.PlayerPrefs.Flush at once.
	/// </summary>
	public void Reset(string baseProfileKey,bool autoFlush) {
		Init();
		foreach (AbstractAchievement ach in achievementList) {
			ach.Reset(baseProfileKey);
		}
		if (autoFlush) {
			Flush();
		}
	}

	/// <summary>
	/// Saves whatever the list holds without calling Init, so a prior Load, Reset or Delete must
	/// have filled it.
	/// </summary>
	public void Save(string baseProfileKey,bool autoFlush) {
		foreach (AbstractAchievement ach in achievementList) {
			ach.Save(baseProfileKey);
		}
		if (autoFlush) {
			Flush();
		}
	}
	
	/// <summary>
	/// Because Init runs first, loading replaces all in-memory progress with the stored values
	/// instead of merging with them.
	/// </summary>
	public void Load(string baseProfileKey) {
		Init();
		foreach (AbstractAchievement ach in achievementList) {
			ach.Load(baseProfileKey);
		}
	}
	
	/// <summary>
	/// Init first: ProfileManager calls this before any Load, while the list is still empty.
	/// </summary>
	public void Delete(string baseProfileKey, bool autoFlush) {
		Init();
		foreach (AbstractAchievement ach in achievementList) {
			ach.Delete(baseProfileKey);
		}
		if (autoFlush) {
			Flush();
		}
	}
	
	private void Flush(){
		PreviewLabs.PlayerPrefs.Flush();
	}
}

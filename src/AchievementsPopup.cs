/*
 * Shows achievement popups one at a time. NewAchievementReach only queues an entry. When no popup
 * is showing, Update takes the head of the queue, fills the title and description, and slides the
 * panel down by mSizeDown with iTween. A real-time timer in Update calls HideAchievement after 5
 * seconds and Hide 0.6 seconds later, which clears isShowing so the next queued entry can play.
 * Update also holds back the first popup for a few frames after the level starts, and on its first
 * frame it sizes the background once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementsPopup: MonoBehaviour
{
	private static AchievementsPopup instance;
	private float timer;
    public GameObject AchievementToSize;
	/// <summary>
	/// Starts true so nothing plays until the start delay in Update has finished.
	/// </summary>
	private bool isShowing = true;
	/// <summary>
	/// Counted in frames, not seconds: Update adds 1 per frame while the level runs and no tutorial
	/// is shown.
	/// </summary>
	private float timeToStart = 5;
	private bool isInit;
	
	private Hashtable iTweenEffect = new Hashtable();
	
	private Vector3 positionToGo;
	private Vector3 positionFrom;
	private SpriteText txtTitle;
	private SpriteText txtDefinition;
	
	private List<AbstractAchievement> AchievementListToPlay = new List<AbstractAchievement>();
	
	public static AchievementsPopup Instance
	{
		get{
			return instance;
		}
		set{
			instance = value;
		}
	}
	
	#region ScallingInvoker
	/// <summary>
	/// mSizeDown is the slide distance; the other fields drive a timer measured with
	/// Time.realtimeSinceStartup, so it keeps running at time scale zero, like the ignoretimescale
	/// tweens.
	/// </summary>
	float mSizeDown = 0;
	bool bInvoke = false;
	string mInvokeFunc;
	float mTimeInvoke = 0;
	float mTimeAtLastFrame;
	float mTimeAtCurrentFrame;
	float mDeltaTime;
	float mAccumTime;
	#endregion
	
	#region Destructeur
	/// <summary>
	/// Clears the static Instance so later callers of Instance get null instead of a destroyed
	/// popup.
	/// </summary>
	void OnDestroy(){
		AchievementListToPlay.Clear();
		
		AchievementListToPlay = null;
		txtTitle = null;
		txtDefinition = null;
		
		iTweenEffect.Clear();
		iTweenEffect = null;
		Instance = null;
	}
	#endregion
#region Base function

	// Use this for initialization
	public void Start()
	{
		if(SystemInfo.deviceModel.ToLower() == "iphone" || SystemInfo.deviceModel.ToLower() == "ipod touch" || SystemInfo.deviceModel.ToLower() == "ipod"){
			positionToGo.x = -0.07589815f;
			positionFrom.x = -0.07589815f;
		}
		
		positionFrom = transform.localPosition;
		positionToGo = transform.localPosition;
		
		timer = 0;
		isShowing = true;
		
		positionToGo.z = transform.localPosition.z;
		positionFrom.z = transform.localPosition.z;
		instance = this;
		txtTitle = transform.Find("Title").GetComponent<SpriteText>();
		txtDefinition = transform.Find("Description").GetComponent<SpriteText>();
	}
	
	// Update is called once per frame
	public void Update()
	{
		// A timer of -1 marks the delay as done. With timeToStart 5, frames one to four keep
		// isShowing true, and the fifth sets it false and sets timer to -1, so this block never
		// runs again.
		if(timer != -1 && LevelEngine.Instance.IsLevelStarted && !TutorialManager.Instance.getTutoShow()){
			timer += 1;
			if(timer >= timeToStart){
				isShowing = false;
				timer = -1;
			}
			else{
				isShowing = true;
			}
		}
	
		// Runs once: scales AchievementToSize so its rendered bounds match this PackedSprite's
		// width and height, then offsets it by about half its size. mSizeDown becomes 80% of the
		// sprite height, so a sprite 200 high slides 160 units.
		if(!isInit){
			isInit = true;
			Debug.Log("transform : " + gameObject.GetComponent<PackedSprite>().width);
			Debug.Log("transform2 : " + AchievementToSize.renderer.bounds.size.x);
			
			Vector3 newScale = new Vector3();
			newScale.x = gameObject.GetComponent<PackedSprite>().width / AchievementToSize.renderer.bounds.size.x;
			newScale.y = gameObject.GetComponent<PackedSprite>().height / AchievementToSize.renderer.bounds.size.y;
			newScale.z = 1f;
			AchievementToSize.transform.localScale = newScale;
			
			
			Vector3 position = new Vector3();
			position.x += AchievementToSize.renderer.bounds.size.x / 2.1f;
			position.y -= AchievementToSize.renderer.bounds.size.y / 2f - 5f;
			AchievementToSize.transform.localPosition = position;
			
			mSizeDown = gameObject.GetComponent<PackedSprite>().height * 0.8f;
		}
		// Only one popup plays at a time, and the head is removed as soon as it starts.
		if(AchievementListToPlay.Count > 0 && !isShowing)
		{
			isShowing = true;
			ShowAchievement(AchievementListToPlay[0]);
			AchievementListToPlay.Remove(AchievementListToPlay[0]);
		}
		
		// The delta is taken every frame, not only while bInvoke is set, so mTimeAtLastFrame stays
		// current between waits.
		mTimeAtCurrentFrame = Time.realtimeSinceStartup;
		mDeltaTime = mTimeAtCurrentFrame - mTimeAtLastFrame;
		mTimeAtLastFrame = mTimeAtCurrentFrame;
		
		if(bInvoke){
			
			mAccumTime += mDeltaTime;
			
			if(mAccumTime > mTimeInvoke){
				bInvoke = false;
				mAccumTime = 0;
				// Runs the pending step by its stored name; any other name does nothing.
				switch(mInvokeFunc){
				case "HideAchievement" :
					HideAchievement();
					break;
				case "Hide" :
					Hide();
					break;
				}
			}
		}
	}
#endregion

	public void NewAchievementReach(AbstractAchievement oAchievement)
	{
		AchievementListToPlay.Add(oAchievement);
	}
	
	public void ShowAchievement(AbstractAchievement oAchievement){
		txtTitle.Text = oAchievement.title;
		txtDefinition.Text = oAchievement.info;
		
		DisplayAchievement();
	}
	
	private void DisplayAchievement(){
		Debug.Log("DISPLAY ACHIEVEMENTS");
		
		mTimeAtLastFrame = Time.realtimeSinceStartup;
		mAccumTime = 0;
		
		positionFrom = transform.localPosition;
		positionToGo = transform.localPosition;
		// The target is the current position moved down by mSizeDown; positionFrom keeps the start
		// so HideAchievement can slide back to it.
		positionToGo.y = transform.localPosition.y - mSizeDown;
		
		Debug.Log("transform : " + gameObject.GetComponent<StyleSheet>().ObjectHeight);
		
		transform.localPosition = positionFrom;
		
		iTweenEffect.Clear();
		iTweenEffect.Add("position",positionToGo);
		iTweenEffect.Add("time", 0.5f);
		iTweenEffect.Add("islocal",true);
		iTweenEffect.Add("ignoretimescale",true);
		
		// Schedules HideAchievement 5 seconds of real time after the slide begins.
		bInvoke = true;
		mTimeInvoke = 5;
		mInvokeFunc = "HideAchievement";
		iTween.MoveTo(gameObject,iTweenEffect);
		
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
		}
	}
	
	public void HideAchievement(){
		Debug.Log("HIDE ACHIEVEMENTS");
		
		mTimeAtLastFrame = Time.realtimeSinceStartup;
		mAccumTime = 0;
		
		// Stops any slide still running and snaps to the shown position before sliding back to
		// positionFrom.
		iTween.Stop(gameObject);
		
		transform.localPosition = positionToGo;
		
		iTweenEffect.Clear();
		iTweenEffect.Add("position", positionFrom);
		iTweenEffect.Add("time", 0.5f);
		iTweenEffect.Add("islocal",true);
		iTweenEffect.Add("ignoretimescale",true);
		
		bInvoke = true;
		// 0.6 s is just longer than the 0.5 s return tween, so Hide runs after the tween ends.
		mTimeInvoke = 0.6f;
		mInvokeFunc = "Hide";
		iTween.MoveTo(gameObject,iTweenEffect);
		
		if(AudioManager.Instance){
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	private void Hide(){
		Debug.Log("ACHIEVEMENTS HIDE ");
		iTween.Stop(gameObject);
		// Clearing isShowing lets Update start the next queued popup.
		isShowing = false;
	}
}

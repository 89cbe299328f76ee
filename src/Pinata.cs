/*
 * Runs a slot-style score roll. While spinning, a new random score is shown every frame, and a
 * release on the object freezes it. After mFrameToDo frames, the mariachis play their end
 * animations and the pinata is swapped for its broken prefab. The last mariachi calls
 * AnimOutCallBack, which moves to CONTINUE, and after another wait the score goes to LevelEngine
 * and the level ends. Start marks the character switcher busy and dead so the player stays idle
 * during the roll.
 */
using UnityEngine;

public class Pinata : MonoBehaviour {
	
	private enum mStateList { SPIN, STOPPING, STOPPED, ANIM_OUT, CONTINUE };
	
	private Camera hudCamera;
	
	public int mMinScore;
	public int mMaxScore;
	public int mSpinSpeed;
	
	public SpriteText mScoreText;
    public QueuedAnim mMariachiA, mMariachiB, mMariachiC, mMariachiD;
	public QueuedAnim mPinata;
	public GameObject mPrefabPinataBreak;
	public GameObject mPrefabBG;
	
	private int mRandomNum;
	private mStateList mState;
	private int mFrameDone;
	/// <summary>
	/// With the post-increment compare, a wait state advances on its 51st Update, when mFrameDone
	/// was 50.
	/// </summary>
	private int mFrameToDo = 50;
	private bool mPinataClic;
	
	// Use this for initialization
	void Start () {
		hudCamera = HudManager.Instance.hudCamera;
		EventManager.Instance.AddEvent(gameObject, EventManager.InputType.ON_RELEASE, this, "StopPinata", null, hudCamera);
		mState = mStateList.SPIN;
		AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_MARIACHI_SLOT, AudioManager.SoundCategories.SFX_BG);
		mFrameDone = 0;
		mPinataClic = false;
		CharacterSwitcher.Instance.bBusy = true;
		CharacterSwitcher.Instance.bIsDead = true;
		CharacterSwitcher.Instance.SetIdle();
	}
	
	// Update is called once per frame
	void Update () {
		switch(mState)
		{
			case mStateList.SPIN:
				SpinUpdate();
				break;
			case mStateList.STOPPING:
				StoppingUpdate();
				break;
			case mStateList.STOPPED:
				StoppedUpdate();
				break;
			case mStateList.ANIM_OUT:
				AnimOutUpdate();
				break;
			case mStateList.CONTINUE:
				ContinueUpdate();
				break;
			default:
				break;
		}
	}
	
	void SpinUpdate()
	{
		// The integer Random.Range excludes the max, so min 10 and max 20 give 10 to 19.
		mRandomNum = Random.Range(mMinScore, mMaxScore);
		mScoreText.Text = mRandomNum.ToString();
	}
	
	void StoppingUpdate()
	{
	}
	
	void AnimOutUpdate()
	{
	}
	
	void ContinueUpdate()
	{
		// mFrameDone is not reset here, so EndLevel runs once while the counter keeps climbing.
		if (mFrameDone++ == mFrameToDo)
		{
            LevelEngine.Instance.mPinataScore = mRandomNum;
            LevelEngine.Instance.addEndLevelZoom();
			LevelEngine.Instance.EndLevel(true);
		}
	}
	
	void StoppedUpdate()
	{
		if (mFrameDone++ == mFrameToDo) {
			mFrameDone = 0;
			mScoreText.Text = " ";
			mPrefabBG.active = false;
			mState = mStateList.ANIM_OUT;
			mMariachiA.PlayEndAnim(null);
			mMariachiB.PlayEndAnim(null);
			mMariachiC.PlayEndAnim(null);
			// Only this mariachi gets the callback, so AnimOutCallBack is triggered once.
			mMariachiD.PlayEndAnim(this);
			mPinata.swapPinata(mPrefabPinataBreak);
		}
	}

	public void AnimOutCallBack()
	{
		mFrameDone = 0;
		mState = mStateList.CONTINUE;
	}
	
	void StopPinata()
	{
		// Later releases are ignored once the roll has been stopped.
		if (!mPinataClic)
		{
			mPinataClic = true;
			mFrameDone = 0;
			mState = mStateList.STOPPED;
			// With min 10 and max 100, rolls of 91 to 99 validate the achievement.
			if (mRandomNum > mMaxScore - mMinScore)
				AchievementManager.Instance.ValidateEvent(Achievement.Type.PINATA_LUCK);
			if(AudioManager.Instance)
			{
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_MARIACHI_SLOT, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_COLLECTABLE, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
			}
		}
	}
}

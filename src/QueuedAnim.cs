/*
 * Drives an Animation by hand on real time, so playback ignores Time.timeScale, setting
 * normalizedTime each frame from accumulated unscaled delta. It plays sAnimName1 once and then
 * loops sAnimName2. After PlayEndAnim, it plays sAnimName3 once, holds its last frame and notifies
 * the Pinata callback. swapPinata runs that end phase on a new prefab instance and hides this
 * object's skinned mesh.
 */
using UnityEngine;

public class QueuedAnim : MonoBehaviour {
	
	public string sAnimName1;
	public string sAnimName2;
	public string sAnimName3;
	
	private AnimationState mCurrState;
	private string sCurrentAnimName;
	private Animation mAnimation;
	
	private float mTimeAtLastFrame = 0.0f;
	private float mTimeAtCurrentFrame = 0.0f;
	private float mDeltaTime = 0.0f;
	private float mAccumTime = 0.0f;
	
	private bool mNoOut = false;
	private Pinata mCallback = null;
	private bool mHaveCallback = false;
	
	// Update is called once per frame
	void Update () {
		// realtimeSinceStartup keeps advancing when the time scale is 0.
		mTimeAtCurrentFrame = Time.realtimeSinceStartup;
		mDeltaTime = mTimeAtCurrentFrame - mTimeAtLastFrame;
		mTimeAtLastFrame = mTimeAtCurrentFrame;
		if (!mNoOut) {
			AnimationUpdate();
		}
		else
		{
			AnimationUpdateBackward();
		}
	}
		
	void AnimationUpdateBackward()
	{
		mAccumTime += mDeltaTime;
		if (mAccumTime >= mCurrState.length)
		{
			mAccumTime = mCurrState.length;
			if (!mHaveCallback)
			{
				mHaveCallback = true;
				mCallback.AnimOutCallBack();
			}
		}
		mCurrState.normalizedTime =  1.0f - (mAccumTime / mCurrState.length);
	}

	/// <summary>
	/// When the time passes the clip length, the first clip hands over to the second. Any clip but
	/// the third restarts at 0, and the third clamps at its end and calls back once. For a 2 s
	/// second clip, 2.03 s resets to 0.
	/// </summary>
	void AnimationUpdate()
	{
		mAccumTime += mDeltaTime;
		if (mAccumTime >= mCurrState.length)
		{
			if (sCurrentAnimName == sAnimName1)
			{
				sCurrentAnimName = sAnimName2;
				mAnimation.Play(sAnimName2);
				mCurrState = animation[sAnimName2];
			}
			if (sCurrentAnimName != sAnimName3)
			{
				mAccumTime = 0;
			}
			else
			{
				mAccumTime = mCurrState.length;
				if (!mHaveCallback && mCallback != null)
				{
					mHaveCallback = true;
					mCallback.AnimOutCallBack();			
				}
			}
		}
		mCurrState.normalizedTime = mAccumTime / mCurrState.length;
	}
	
	/// <summary>
	/// Seeding mTimeAtLastFrame keeps the first delta from being the whole time since startup.
	/// </summary>
	void Start()
	{
		mAnimation = animation;
		mTimeAtLastFrame = Time.realtimeSinceStartup;
		mAnimation[sAnimName1].normalizedTime = 0.0f;
		mCurrState = mAnimation[sAnimName1];
		sCurrentAnimName = sAnimName1;
		mAnimation[sAnimName2].normalizedTime = 0.0f;
	}

	/// <summary>
	/// A null argument keeps any callback set earlier, and the clock restarts so the end clip
	/// begins at frame 0.
	/// </summary>
	public void PlayEndAnim(Pinata oCallback)
	{
		if (oCallback != null)
		{
			mCallback = oCallback;
		}
		mTimeAtLastFrame = Time.realtimeSinceStartup;
		mAnimation[sAnimName3].normalizedTime = 0.0f;
		mCurrState = mAnimation[sAnimName3];
		sCurrentAnimName = sAnimName3;
		mAnimation.Play(sAnimName3);
		mAccumTime = 0;
	}
	
	/// <summary>
	/// Creates the new object at scale (60,60,1), turned to yaw 180, at x = 62 and under this
	/// object's parent. From then on mAnimation points at the new object, so this component
	/// animates it.
	/// </summary>
	public void swapPinata(GameObject oPinata)
	{
		GameObject oNew = Instantiate(oPinata) as GameObject;
		Vector3 v = Vector3.one * 60;
		v.z = 1;
		oNew.transform.localScale = v;
		Quaternion q = transform.localRotation;
		q = Quaternion.Euler(q.eulerAngles.x, 180.0f, q.eulerAngles.z);
		oNew.transform.localRotation = q;
		Vector3 p = transform.position;
		p.x = 62;
		// Set while the object is unparented, so p acts as a world position, and assigning the
		// parent next keeps it.
		oNew.transform.localPosition = p;
		oNew.transform.parent = transform.parent;
		SkinnedMeshRenderer skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		skinnedMeshRenderer.enabled = false;
		mAnimation = oNew.animation;
		mTimeAtLastFrame = Time.realtimeSinceStartup;
		mAnimation[sAnimName3].normalizedTime = 0.0f;
		mCurrState = mAnimation[sAnimName3];
		sCurrentAnimName = sAnimName3;
		mAnimation.Play(sAnimName3);
		mAccumTime = 0;
	}
}

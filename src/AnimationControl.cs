/*
 * At startup, finds the animation state whose name matches the stored label in the assigned
 * Animation component. It applies the stored speed, a fixed or random start time and optional
 * looping, then plays that state. The settings are read only in Awake, so changing them through
 * the properties later does not alter what is already playing.
 */
using UnityEngine;
using System;

public class AnimationControl : MonoBehaviour {

    public Animation mAnimationContainer;
		
    [SerializeField][HideInInspector]
    private AnimationState mState;

    [SerializeField][HideInInspector]
    private bool mLoop;

    [SerializeField][HideInInspector]
    private string mLabel = string.Empty;

	[SerializeField][HideInInspector]
	private bool mStartTimeRandom;

	[SerializeField][HideInInspector]
	private float mStartTime;

	[SerializeField][HideInInspector]
	private float mSpeed = 1.0f;

	[SerializeField][HideInInspector]
	private string[] mAllStates;

	[SerializeField][HideInInspector]
	private int mSelectedIndex;
	
	void Awake()
	{

		if(mAnimationContainer != null)
		{
			// This replaces any value held in mState. If no state has this label, nothing below
			// runs and no clip plays.
			mState = mAnimationContainer[mLabel];
			if(mState != null)
			{
				mState.speed = mSpeed;
				if(mStartTimeRandom)
				{
					// Float Range includes both ends, so for a 2-second clip playback starts
					// anywhere from 0 to 2 seconds.
					mState.time = UnityEngine.Random.Range(0f,mState.length);
				}
				else
				{
					mState.time = mStartTime;
				}
				// When looping is off, the state keeps whatever wrap mode it already had.
				if(mLoop)
				{
					mState.wrapMode = WrapMode.Loop;
				}
				mAnimationContainer.Play(mState.name);
			}
		}
	}

	// 'loop' property.
	public bool Loop
	{
		get
		{
			return mLoop;
		}
		set
		{
			if(mLoop != value)
			{
				mLoop = value;
			}
		}
	}

	// 'label' property.
	public string Label
	{
		get
		{
			return mLabel;
		}
		set
		{
			if(mLabel != value)
			{
				mLabel = value;
			}
		}
	}

	// 'startTime' property.
	public float StartTime
	{
		get
		{
			return mStartTime;
		}
		set
		{
			if(mStartTime != value)
			{
				mStartTime = value;
			}
		}
	}

	// 'startTimeRandom' property.
	public bool StartTimeRandom
	{
		get
		{
			return mStartTimeRandom;
		}
		set
		{
			if(mStartTimeRandom != value)
			{
				mStartTimeRandom = value;
			}
		}
	}

	// 'speed' property.
	public float Speed
	{
		get
		{
			return mSpeed;
		}
		set
		{
			if(mSpeed != value)
			{
				mSpeed = value;
			}
		}
	}

	// 'state' property.
	public AnimationState State
	{
		get
		{
			return mState;
		}
		set
		{
			// This only swaps the reference; it does not play or configure the new state.
			if(mState != value)
			{
				mState = value;
			}
		}
	}

	// 'allStates' property.
	public string[] AllStates
	{
		get
		{
			return mAllStates;
		}
		set
		{
			if(mAllStates != value)
			{
				mAllStates = value;
			}
		}
	}

	// 'selectedIndex' property.
	public int SelectedIndex
	{
		get
		{
			return mSelectedIndex;
		}
		set
		{
			if(mSelectedIndex != value)
			{
				mSelectedIndex = value;
			}
		}
	}

}

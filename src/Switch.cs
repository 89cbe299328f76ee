using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lever / Button.
/// Lever: Takes an action when the player presses 'skill'
/// Button: Takes an action when a box or other object presses it.
/// In addition, the Button can use a countdown \timeTrigger, pass the parameter for it.
/// </summary>
public class Switch : MonoBehaviour
{
	/// <summary>
	/// Button stays on while anything is in its list; Button_Time switches off timeTrigger seconds
	/// after the last press.
	/// </summary>
	public enum Type {
		Switch,			///< lever type: switch it on / off at will
		Button,			///< button type: adds an object to an internal list to keep track of the number of objects on it
		Button_Time,	///< button type that switches off again after \timeTrigger
	}
	
	private int i;

	public Type triggerType = Type.Switch;

	// for a part to select to be in range to activate us
	public float nDistanceToActivate = 1.5f;		///< how far is the threshold for the torso to use us
	private int nTimeOutPopup;
	private int nTimeOutPopupToDo = 45;
	
	private Transform refSwitchPopup;		///< popup help ref that points to the button / lever to hit or pull
	private GameObject refSwitchPopupHelp;	///< help button inside the popup
	
	/*----- Action -----*/
	public MonoBehaviour[] oToActivate;		///< each of these object are activated / deactivated with the Switch As String script. These are the objects that this switch opens / closes (rising platforms, plasma ray, etc).
	private bool isOn = false;

	public float timeTrigger;				///< set a timer for counting down a Button_Time trigger type.

	private float currentTime = -1;			///< elapsed time of a Button_Time countdown, -1 when not counting

	/*----- Protagonists -----*/
	private List<GameObject> oListOfTrigger = new List<GameObject>();

	private bool isRemove;

	private GameObject oActiveTorso;

	/*----- Model and Sound -----*/
	private bool bIsPress;

	public bool activateOnStart = false;	///< checked to set this Switch as ON

	private LeverPopup refLeverPopup;		///< backup ref for the popup
	
	//just a bool so the popup will work for only 1 lever
	private bool bPopupIsShown;				///< popup ref is shown // this is a Lever-only flag
	
	//ref
	private GameObject myRefGo;				///< this object
	private Transform mRefTr;				///< this transform

	private int nLastStay;					///< not used
	private int mInCollision;				///< the zombie is in our area - activate us

    public void Awake()
    {
		mInCollision = 0;
		myRefGo = gameObject;
		mRefTr = transform;
		
		refSwitchPopup = transform.Find("LeverActivationPopup");
		if(refSwitchPopup)
			refSwitchPopupHelp = refSwitchPopup.transform.Find("Bulle/btnHelp").gameObject;

		if(refSwitchPopup != null)
		{
			refLeverPopup = refSwitchPopup.GetComponent<LeverPopup>();
			refLeverPopup.linkSwitch( this );
			
			// bPopupIsShown is set to true so the hide call below sees a change and really
			// disables the popup.
			bPopupIsShown = true; //must be shown so it can be hidden by showPopup
			showPopup(false);
			
			nTimeOutPopup = nTimeOutPopupToDo;
		}
		
		// OffCall runs even when oToActivate is empty; each target's Desactivate is sent through
		// Invoke by name.
		if( !activateOnStart )
			OffCall();
		else
		{
			IsOn = true;
			OnCall();
		}
    }
	
	public void showPopup( bool bShow )
	{
		if(CharacterSwitcher.Instance != null)
		{
			if( bShow )
			{
                DynamicTutorialManager.Instance.receiveMessage(12);
			}
			
			// The popup is only toggled on a change of state, so the sound plays once each time it
			// appears.
			if(bPopupIsShown != bShow)
			{
				//for tutorial hand, get direction
				CharacterSwitcher.Instance.oLeverUse = refSwitchPopupHelp;
				
				bPopupIsShown = bShow;
				refSwitchPopup.gameObject.SetActiveRecursively(bShow);

				if(AudioManager.Instance&& bShow)
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
		}
		else
		{
			bPopupIsShown = false;
			refSwitchPopup.gameObject.SetActiveRecursively(false);
		}	
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		RemoveInactive();
		
		if(triggerType == Type.Switch)
			detectRangeArm();
		
		// currentTime is -1 while no countdown runs; any other value counts up until timeTrigger
		// is reached.
		if(currentTime != -1)
		{
			currentTime += Time.deltaTime;
			if(currentTime >= timeTrigger)
			{
				currentTime = -1;
				CheckOffCall(null);
			}
		}
		
		if(triggerType == Type.Button && IsOn)
		{
			CheckIfColliderExist(); //Remove the deleted object
	
			// mInCollision counts frames without an OnTriggerStay; once it reaches 10,
			// CheckIfColliderExist empties the list.
			if( Time.timeScale == 1 ) // OnTriggerStay is not reliable while timeScale is 0
				mInCollision++;

			// An empty list turns the button off, which covers objects that were destroyed without
			// an exit event.
			if(oListOfTrigger.Count == 0)
				CheckOffCall(null);
		}
	}

    public void OnDestroy()
    {
	    for (i = 0; i < oToActivate.Length; i++) 
		{
			oToActivate[i] = null;
	    }
	    oListOfTrigger.Clear(); 
	    oListOfTrigger = null;
		oActiveTorso = null;
		myRefGo = null;
		refSwitchPopup = null;
    }
	
	/// <summary>
	/// Called when [trigger enter].
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	public void OnTriggerEnter( Collider target )
	{
		mInCollision = 0;
		// Only objects whose pivot is less than 0.5 units below this trigger's pivot, or above it,
		// count as pressing it.
		float height = mRefTr.position.y - target.gameObject.transform.position.y;
		if(height < 0.5f)
		{
			CheckIfColliderExist();
			if(target.tag == Tag.TagName.Stomper.ToString() 
				|| target.tag == Tag.TagName.LargeBox.ToString() 
				|| target.tag == Tag.TagName.SmallBox.ToString() 
				|| target.tag == Tag.TagName.Player.ToString() && target.name != "CollisionSound")
			{
				//with negative velocity the Stomper can fall below ground level
				if(target.tag == Tag.TagName.Stomper.ToString())
				{
					target.gameObject.GetComponent<Stomper>().Grounded();
				}
				
				if(oListOfTrigger.IndexOf(target.gameObject) == -1)
					AddToList(target.gameObject);
				
				switch(triggerType)
				{
				case Type.Switch:
					break;
				case Type.Button:
					CheckOnCall(target);
					break;
				case Type.Button_Time:
					CheckOnCall(target);
					// The countdown restarts each time something presses the button.
					currentTime = 0;
					break;
				}
			}
		}	
	}

	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	public void OnTriggerStay(Collider target)
	{
		mInCollision = 0;
		// A lever changes state only inside OnTriggerStay after OnRelease, so the press needs the
		// player to be in the trigger.
		if(triggerType == Type.Switch && bIsPress)
		{
			bIsPress = false;
			if(!IsOn)
				CheckOnCall(target);
			else
				CheckOffCall(target);
		}
	}

	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	public void OnTriggerExit(Collider target)
	{
		CheckIfColliderExist();
		if(target.tag == Tag.TagName.Player.ToString())
		{
			// Only the selected part is taken off the list when a player leaves.
			if(target.GetComponent<ZombieCtrlBase>() && target.GetComponent<ZombieCtrlBase>().bIsSelected)
			{
				if(oListOfTrigger.IndexOf(target.gameObject) != -1)
					oListOfTrigger.Remove(target.gameObject);
				
				if(oListOfTrigger.Count == 0 && triggerType == Type.Button)
						CheckOffCall(target);
			}
		}
		else if(target.tag == Tag.TagName.LargeBox.ToString() || target.tag == Tag.TagName.SmallBox.ToString() || target.tag == Tag.TagName.Stomper.ToString())
		{
			oListOfTrigger.Remove(target.gameObject);
			if(oListOfTrigger.Count == 0 && triggerType == Type.Button)
					CheckOffCall(target);
		}
	}

	// btn	
	/// <summary>
	/// Checks the on call.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	void CheckOnCall(Collider target)
	{
		if(!IsOn)
		{
			IsOn = true;
			if(AudioManager.Instance)            
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_BUTTON, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
			OnCall();
		}
	}

	// switch	
	/// <summary>
	/// Activate this instance.
	/// </summary>
	public void Activate()
	{
		if(triggerType == Type.Switch)
		{
			if(IsOn)
			{
				IsOn = false;
				OffCall();
			}
			else
			{
				IsOn = true;
				OnCall();
			}
			
			if(AudioManager.Instance)
			  AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_LEVER, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
			
			showPopup(false);
			nTimeOutPopup = 0;			
		}

	}
	
	void detectRangeArm()
	{
		// The range check runs only once nTimeOutPopup passes 45 frames; pulling the lever resets
		// the wait to zero.
		if( nTimeOutPopup++ > nTimeOutPopupToDo && LevelEngine.Instance.IsLevelStarted)
		{
			oActiveTorso = CharacterSwitcher.Instance.getActiveTorso();
			
			// The popup only shows while the torso is the part under control.
			if( oActiveTorso == CharacterSwitcher.Instance.getActivePart() )
			{
				if(closeBy(myRefGo, oActiveTorso))
				{
					showPopup(true);
				}
				else
				{
					showPopup(false);
				}
			}
			else
			{
				showPopup(false);
			}
		}
	}
	bool closeBy(GameObject oPart1, GameObject oPart2)
	{
		bool result = true;
		if( Vector2.Distance(oPart1.transform.position,oPart2.transform.position) > nDistanceToActivate )
		{
			result = false;
		}
		return result;
	}

	// common
	/// <summary>
	/// Checks the off call.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	void CheckOffCall(Collider target)
	{
		if(IsOn)
		{
			IsOn = false;
			OffCall();
		}
	}
	
	/// <summary>
	/// Raises the call event.
	/// </summary>
	void OnCall()
	{
		for (i = 0; i < oToActivate.Length; i++) 
		{
			oToActivate[i].Invoke("Activate",0);
	    }
	}
	
	/// <summary>
	/// Raises the off call event.
	/// </summary>
	void OffCall()
	{
		for (i = 0; i < oToActivate.Length; i++) 
		{
			oToActivate[i].Invoke("Desactivate",0);
	    }
	}
	
	
	/// <summary>
	/// Checks if object exist anymore
	/// avoid infinite trigger
	/// </summary>
	void CheckIfColliderExist()
	{
		isRemove = false;
		for(i = 0 ; i < oListOfTrigger.Count ; i++)
		{
			// After one removal the loop breaks and the method calls itself again, since removing
			// shifts indexes.
			if(!oListOfTrigger[i].active || mInCollision >= 10)
			{
				isRemove = true;
				oListOfTrigger.Remove(oListOfTrigger[i]);
				break;
			}
		}
		
		if(isRemove)
			CheckIfColliderExist();
	}
	
	/// <summary>
	/// Removes the inactive elements
	/// </summary>
	void RemoveInactive()
	{
		// Removing inside this forward loop skips the element after each one removed; the next
		// frame picks it up.
		for(int i = 0 ; i < oListOfTrigger.Count; i++)
		{
			if( !oListOfTrigger[i].active)
			{
				oListOfTrigger.Remove(oListOfTrigger[i]);
			}
		}
	}
	
	void AddToList(GameObject GO)
	{
		if(oListOfTrigger.IndexOf(GO) == -1)
				oListOfTrigger.Add(GO);			
	}

	public bool IsOn
	{
		set
		{
			isOn = value;
		}
		
		get{return isOn;}
	}
	
	public void OnRelease()
	{
		bIsPress = true;
	}
}

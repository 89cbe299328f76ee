/*
 * Provides the shared behaviour for one controllable zombie body part (head, torso, legs or the
 * full body), which concrete subclasses build on through the virtual hooks. Awake caches the
 * part's components and creates an animation StateMachine whose states, callbacks and HUD link
 * type depend on CurrentActive, so a subclass has to set CurrentActive before the base Awake runs.
 * LateUpdate and FixedUpdate do nothing until the level has started, the game is not paused, the
 * character switcher is not busy and the part is not in an action. Within that gate the selected
 * part turns mouse input into bMouseDown, and detectWalk turns the screen distance to the target
 * into a speed, an animation blend and a physics impulse. Collision handlers and the trap paths
 * call KillPlayer, which sets isInAction to stop the per-frame updates, picks a death animation or
 * ragdoll for the given style and ends the level once.
 */
using UnityEngine;
public abstract class ZombieCtrlBase : MonoBehaviour 
{

    //Animation state Name constant
    protected const string STATE_IDLE			= "Idle";
    protected const string STATE_JOG			= "Jog";
    protected const string STATE_RUN			= "Run";
    protected const string STATE_IDLE_BG		= "Idle_BG";
    protected const string STATE_BEAR_TRAP		= "BearTrap";
    protected const string STATE_FALL			= "Fall";
    protected const string STATE_JUMP_2_IDLE	= "Jump2Idle";
    protected const string STATE_JUMP_2_JOG		= "Jump2Jog";
    protected const string STATE_JUMP_2_RUN		= "Jump2Run";
    protected const string STATE_JUMP_2_WALL	= "Jump2Wall";
    protected const string STATE_FALL_2_IDLE	= "Fall2Idle";
    protected const string STATE_FALL_2_JOG		= "Fall2Jog";
    protected const string STATE_FALL_2_RUN		= "Fall2Run";
    protected const string STATE_FALL_IN		= "Fall_IN";
    /// <summary>
    /// The dog and gator deaths both play the clip named by this constant.
    /// </summary>
    protected const string STATE_DOG_BITE		= "Gator";
    /// <summary>
    /// These two states are registered only in Awake, with load callbacks that reshape the part's
    /// physics.
    /// </summary>
    private const string STATE_STOMPER			= "Stomped";
    private const string STATE_SPIKED           = "Spiked";

    /// <summary>
    /// The strings are compared against CurrentActive to branch on the part type; they are static
    /// and not readonly, so assigning one changes it for every instance.
    /// </summary>
    public static string ACTIVE_LEG = "Leg";
    public static string ACTIVE_FULL = "Full";
    public static string ACTIVE_HEAD = "Head";
    public static string ACTIVE_TORSO = "Torse";

    // Zombie Attibutes
    public const string sFaceLeft = "Left";
    public const string sFaceRight = "Right";
    /// <summary>
    /// These return the same strings as sFaceLeft and sFaceRight, which doSetOrientation switches
    /// on.
    /// </summary>
    public string LEFT { get { return sFaceLeft; } }
    public string RIGHT { get { return sFaceRight; } }
    private GameObject oToAttach;
    /// <summary>
    /// Attach sets this and Detach clears it; while it is true, Falling always returns false.
    /// </summary>
    private bool isAttach;
    public GameObject mRefBlood;
    /// <summary>
    /// True means an idle voice line may be scheduled. CheckIdleVO clears it when it schedules one,
    /// and PlayIdleVO or leaving Idle sets it again.
    /// </summary>
    private bool bPlayIdleSnd;


    protected StateMachine SM;
    public GameObject animContainer;
    public string sSideFace;
    public GameObject mRefGO;
    public Transform mRefTr;
    public Rigidbody mRefRigidBody;
    /// <summary>
    /// LateUpdate clears this at the start of every call, so it stays true only if something sets
    /// it again after that point.
    /// </summary>
    public bool bConveyerPush = false;
    public bool bIsActive = false;
    public bool bIsDead = false;
    public bool bIsJumping = false;
    public bool bIsInAir = false;
    public bool bIsSelected = false;
    public bool bIsFalling = false;
    /// <summary>
    /// throwPart draws from this to choose a side when it is given no orientation.
    /// </summary>
    public System.Random nRandomValue; //This will contain the random value of our impuls launch
    /// <summary>
    /// After throwPart this holds -1 or 1, which becomes the x of the throw velocity.
    /// </summary>
    public float nRandomImpulseNum = 0f;
    public bool bMouseDown = false;
    public bool bIsGrounded = false;
    public bool bHaveRagdoll = false;
    public Vector3 oThrowImpulse;
    public Vector3 oWalkImpulse;
    public Camera mainCamera;
    /// <summary>
    /// This is a reused buffer for the step-up position that OnCollisionEnter computes.
    /// </summary>
    public Vector3 vModifyPos = new Vector3();
    private GameObject ragdollRef;
 
    /// <summary>
    /// Records that the autopilot forced bMouseDown on, so that CheckBtnDown clears it and sets
    /// idle exactly once when the autopilot stops.
    /// </summary>
    private bool bAutoPilotFeature = false;

    // Character Speed related values
    public float fWalkStart = 20f;
    public float fRunStart = 200f;
    public float fFastValue = 1.5f;
    /// <summary>
    /// Holds one of the ACTIVE_* strings; Awake, SelectPart, the movement code and KillPlayer all
    /// branch on it.
    /// </summary>
    protected string currentActive;

    /// <summary>
    /// Awake derives this from CurrentActive; it tells the HudManager which connection button
    /// belongs to this part.
    /// </summary>
    private HudManager.LinkType m_HUDVisibilityLinkType;
    private float fDistance = 0f;

    /// <summary>
    /// These are fixed look-at points on the x axis. doSetOrientation copies the part's y and z
    /// into them so LookAt turns the part only horizontally.
    /// </summary>
    private Vector3 vFACE_LEFT = new Vector3(-100f, 0f , 0f);
    private Vector3 vFACE_RIGHT = new Vector3(100f, 0f, 0f);
    private Vector3 vPixelPos = new Vector3();

    /// <summary>
    /// For the torso and legs, Awake syncs this layer so that BlendAnimation can mix Jog and Run.
    /// </summary>
    private string[] LAYER_JOG_RUN = new string[2] {STATE_JOG, STATE_RUN};

    /// <summary>
    /// This is the maximum height, in world units, that OnCollisionEnter lifts the part over an
    /// obstacle.
    /// </summary>
    public float fStepHeightAllowed = 0.5F;

    /// <summary>
    /// While this is true, LateUpdate and FixedUpdate skip all of their work. KillPlayer sets it,
    /// and deselecting a part other than the head clears it.
    /// </summary>
    public bool isInAction = false;
    /// <summary>
    /// This counter throttles OnCollisionStay. The post-increment test against 5 passes on the 7th
    /// call, then the counter restarts from 0. One counter is shared by every object the part is
    /// touching.
    /// </summary>
    int nLastCheckColl = 0;
    int nLastCheckCollTODO = 5;

    /// <summary>
    /// This counter throttles HUDVisibilityUpdate in the same way. The test against 10 passes on
    /// every 12th FixedUpdate.
    /// </summary>
    int mTimeBeforeCheckOutDone = 0;
    int mTimeBeforeCheckOut = 10;
    /// <summary>
    /// Resets the flags and caches the transform, Rigidbody and AccessoryLinker. It needs a
    /// Rigidbody and an animContainer that has an animation component. Each call adds a new
    /// StateMachine component.
    /// </summary>
    protected virtual void Awake ()
    {
		bPlayIdleSnd = true;
        // Ressetting all the values to avoid overwriting
		bIsActive		= false;	
		bHaveRagdoll	= false;
	    bIsSelected		= false;
		bIsDead			= false;
		bMouseDown		= false;
        bIsFalling      = false;
	    sSideFace		= sFaceRight;
		bIsJumping = false;
		bIsInAir = false;
		nRandomValue	= new System.Random();
		oThrowImpulse	= Vector3.zero;
		oWalkImpulse	= Vector3.zero;

		mRefGO = this.gameObject;
     	mRefTr = this.gameObject.transform;
	    mRefRigidBody	= mRefGO.GetComponent<Rigidbody>();
	    mRefAccessoryLinker = mRefGO.GetComponent<AccessoryLinker>();

		mainCamera     = Camera.main;

		// Interpolation smooths the rendered motion between physics steps, because the part is
		// moved by forces.
		mRefRigidBody.interpolation = RigidbodyInterpolation.Interpolate;
 
		SM = this.gameObject.AddComponent<StateMachine>();
		SM.Init(animContainer.animation, true);
		SM.showDebug = false;

		// Set the visibility link type on awake depends on what is the active dummy
		m_HUDVisibilityLinkType = HudManager.LinkType.Full;

		if(CurrentActive == ACTIVE_HEAD) {
			m_HUDVisibilityLinkType = HudManager.LinkType.Head;
		} else if(CurrentActive == ACTIVE_TORSO) {
			m_HUDVisibilityLinkType = HudManager.LinkType.Torso;
		} else if(CurrentActive == ACTIVE_LEG) {
			m_HUDVisibilityLinkType = HudManager.LinkType.Legs;
		} else if(CurrentActive == ACTIVE_FULL) {
			m_HUDVisibilityLinkType = HudManager.LinkType.Torso;
		}

        // The head gets no animation states here, which is why SetIdle, detectWalk and SelectPart
        // skip their state changes for ACTIVE_HEAD.
        if (CurrentActive == ACTIVE_FULL || CurrentActive == ACTIVE_LEG || CurrentActive == ACTIVE_TORSO)
        {
            SM.AddState(STATE_IDLE, WrapMode.Loop);
            SM.AddState(STATE_IDLE_BG, WrapMode.Loop);
            SM.AddState(STATE_JOG, WrapMode.Loop);
            SM.AddState(STATE_BEAR_TRAP, WrapMode.Once);
            SM.AddState(STATE_FALL, WrapMode.Loop);
            SM.AddState(STATE_DOG_BITE, WrapMode.Loop);
            SM.AddState(STATE_STOMPER, WrapMode.Once);
            SM.AddState(STATE_SPIKED, WrapMode.Once);
            // When loaded, Stomped squashes the collider and Spiked freezes the body. The bear
            // trap's update callback ends the level once its clip stops playing.
            SM.AddCallback(STATE_STOMPER, StateMachine.callback_state_load, State_KillBox);
            SM.AddCallback(STATE_SPIKED, StateMachine.callback_state_load, State_KillSpike);
            SM.AddCallback(STATE_BEAR_TRAP, StateMachine.callback_update, PlayerDeath);

            // Only the torso and legs get a Run state. A full body keeps playing Jog at run
            // distance, as detectWalk shows.
            if (CurrentActive != ACTIVE_FULL)
            {
                SM.AddState(STATE_RUN, WrapMode.Loop);
                SM.SyncLayer(LAYER_JOG_RUN, 0);
            }
        }
    }
	
	/// <summary>
	/// When the part is unselected and its screen x is within 25 pixels of either edge, this shows
	/// the part's HUD connection button. For example, on a 1024-pixel-wide screen, x = 1010 exceeds
	/// 999, so the button is enabled.
	/// </summary>
	public void HUDVisibilityUpdate()
	{
		if(mTimeBeforeCheckOutDone++ > mTimeBeforeCheckOut)
		{
			mTimeBeforeCheckOutDone = 0;

			// We are not selected...
			if(!bIsSelected) 
			{
				// Modify the interfaces positions to match a one single point
				Vector3 pixelPos = Camera.main.WorldToScreenPoint(mRefTr.position);
				
				if(pixelPos.x < 25f || pixelPos.x > Screen.width - 25)
				{
					HudManager.Instance.EnableBtnConnection(m_HUDVisibilityLinkType, true);
					// HudPartSndPlayed latches the sound so that it plays once per entry into the
					// edge zone and is re-armed when the part moves back inside.
					if (!HudPartSndPlayed && AudioManager.Instance)
					{
						HudPartSndPlayed = true;
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
					}
				}
				else 
				{
					HudManager.Instance.EnableBtnConnection(m_HUDVisibilityLinkType, false);
					if (HudPartSndPlayed)
					{
						HudPartSndPlayed = false;
					}
				}
			} 
			// We are selected...
			else 
			{
				HudManager.Instance.EnableBtnConnection(m_HUDVisibilityLinkType, false);
			
			}
		}
	}
    
    /// <summary>
    /// This is set when the HUD-in sound plays and cleared when the part leaves the edge zone.
    /// </summary>
    bool HudPartSndPlayed = false;
    /// <summary>
    /// ActiveUpdate runs for every part that passes the gate. Only the selected part reads the
    /// mouse, and a part that lost selection while bMouseDown was still true is ended through
    /// EndControl.
    /// </summary>
    void LateUpdate()
    {
		bConveyerPush = false;

	    if(LevelEngine.Instance.IsLevelStarted && !LevelEngine.Instance.IsPause && !CharacterSwitcher.Instance.bBusy && !isInAction)
	    {
			ActiveUpdate();

		    if(bIsSelected) 
		    {
			    CheckBtnDown();
		    }
		    else if(bMouseDown) EndControl();
	    }
    }

    /// <summary>
    /// Runs at the physics rate. The HUD check and the idle voice run for every part, but
    /// ControlUpdate runs only for the selected one.
    /// </summary>
    void FixedUpdate()
    {
        if (LevelEngine.Instance.IsLevelStarted && !LevelEngine.Instance.IsPause && !CharacterSwitcher.Instance.bBusy && !isInAction)
        {
			// Update HUD visibility
			HUDVisibilityUpdate();

			if(bIsSelected) {
				ControlUpdate();
			}

			CheckIdleVO();
		}

	}

   

 
    // When we collide with something we have to check what is is.
    public virtual void OnCollisionEnter(Collision collision) 
    {
        // Tags are compared with the enum names turned into strings, so they must match the Unity
        // tags exactly.
        if (collision.gameObject.tag == Tag.TagName.LargeBox.ToString())
        {
            // A normal y above 0.5 means the contact normal is within 60 degrees of straight up,
            // which the code treats as standing on the box.
            if (collision.contacts[0].normal.y > 0.5f)
            {
                // if on top of large box, make it fall
                if (collision.gameObject.GetComponent<LargeBox>() != null)
                {
                    collision.gameObject.GetComponent<LargeBox>().MakeItFall();
                }
            }
            else if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
            {
                KillPlayer("crushedbybox", collision.gameObject);
            }
        }
        else if (collision.gameObject.tag == Tag.TagName.SmallBox.ToString())
        {
            if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
            {
                KillPlayer("crushedbybox", collision.gameObject);
            }
        }
		else if (collision.gameObject.tag == Tag.TagName.TNTBarrel.ToString())
        {
            if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
            {
                KillPlayer("crushedbybox", collision.gameObject);
            }
        }
        else if (collision.gameObject.tag == Tag.TagName.ChainSaw.ToString())
        {
             // The chainsaw path passes no hit object, so setRagdoll receives null for this style.
             KillPlayer("Chainsaw", null);
        }
        else if (collision.gameObject.tag == Tag.TagName.Floor.ToString() || collision.gameObject.tag == Tag.TagName.Wall.ToString() || collision.gameObject.tag == Tag.TagName.SmallBox.ToString() || collision.gameObject.tag == Tag.TagName.Untagged.ToString())
        {
            // check if we stuck on a small detail, like a small step, we just move him up
			if(CurrentActive != ACTIVE_HEAD)
			{
				float stepmin                   = mRefGO.collider.bounds.min.y;
				float stepmax                   = collision.gameObject.collider.bounds.max.y;

				// For example, if the part's bottom is at 1.0 and the obstacle's top is at 1.3,
				// the result is 0.3, which lies in (0.05, 0.5], so the part rises by 0.3. A top at
				// 1.02 is ignored, and a top at 1.8 is left to act as a wall.
				float resultheight              = stepmax - stepmin;

				// if the collided object is not at the same layer
				if (resultheight > 0.05f && resultheight <= fStepHeightAllowed)
				{
						// ok he is collinding something like a step, move him up
						vModifyPos.x = mRefTr.position.x;
						vModifyPos.y = mRefTr.position.y + resultheight;
						vModifyPos.z = mRefTr.position.z;

						mRefTr.position = vModifyPos;
				}
			}
        }
    }

    //When we collide with something we have to check what is is.
    public virtual void OnCollisionStay(Collision collision)
    {
        // Dead parts skip this check. It repeats the box crush rules from OnCollisionEnter at a
        // throttled rate, without the chainsaw or step-up branches.
        if (!bIsDead)
        {
            if (nLastCheckColl++ > nLastCheckCollTODO)
            {

                nLastCheckColl = 0;
                if (collision.gameObject.tag == Tag.TagName.LargeBox.ToString())
                {
                    if (collision.contacts[0].normal.y > 0.5f)
                    {
                        // if on top of large box, make it fall
                        if (collision.gameObject.GetComponent<LargeBox>() != null)
                        {
                            collision.gameObject.GetComponent<LargeBox>().MakeItFall();
                        }
                    }
                    else if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
                    {
                        KillPlayer("crushedbybox", collision.gameObject);
                    }
                }
                else if (collision.gameObject.tag == Tag.TagName.SmallBox.ToString())
                {
                    if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
                    {
                        KillPlayer("crushedbybox", collision.gameObject);
                    }
                }
				else if (collision.gameObject.tag == Tag.TagName.TNTBarrel.ToString())
				{
					if (collision.contacts[0].normal.y < -0.5f && collision.gameObject.rigidbody != null && !collision.gameObject.rigidbody.IsSleeping() && !bIsInAir)
					{
						KillPlayer("crushedbybox", collision.gameObject);
					}
				}
            }
        }
    }


    public void Explode(GameObject hitted)
    {
        // The exploding object is passed on so that the ragdoll can react to it.
        KillPlayer("explosion", hitted);
    }

    /// <summary>
    /// Destroys the animation container and the cached components, then resets the flags and clears
    /// the references.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Remove references by clearing them
        sSideFace = string.Empty;

        vFACE_LEFT = Vector3.zero;
        vFACE_RIGHT = Vector3.zero;

        SM = null;
        Destroy(animContainer);
        animContainer = null;

        Destroy(mRefGO);
        mRefGO = null;

        Destroy(mRefTr);
        mRefTr = null;

        Destroy(mRefRigidBody);
        mRefRigidBody = null;

        bIsActive       = false;
        bIsDead         = false;
        bIsSelected     = false;
        nRandomImpulseNum = 0f;
        bMouseDown      = false;
        bIsGrounded     = false;
        oThrowImpulse   = Vector3.zero;
        oWalkImpulse    = Vector3.zero;
        vPixelPos       = Vector3.zero;

        mainCamera = null;

        vModifyPos = Vector3.zero;

        currentActive = string.Empty;

        fDistance = 0f;

        fWalkStart  = 0f;
        fRunStart   = 0f;
        fFastValue  = 0f;

        isInAction = false;
    }

    /// <summary>
    /// These are empty extension points for subclasses.
    /// </summary>
    public virtual void OnCollisionExit(Collision collision) 
    {
    }

    public virtual void ReconnectLinker_Follow()
    {
    }


	#region Virtual Functions
	/// <summary>
	/// The base versions of these hooks do nothing except EndControl, which clears bMouseDown;
	/// subclasses supply the part-specific behaviour.
	/// </summary>
	public virtual void Selecting()
    {

    }

	public virtual void PlayAnimChapter()
	{

	}

	public virtual void DeSelecting()
    {

    }

	// here we take the controler inputs and move acordingly
	public virtual void ActiveUpdate()
    {

    }

	public virtual void ControlUpdate()
    {

    }

    public virtual void Throw(Vector3 impulseVector)
    {
    }

	public virtual void setRagdoll(GameObject hittedRef, bool bAttach)
    {

	}

	public virtual void EndControl()
    {
		bMouseDown = false;
    }
	#endregion

	/// <summary>
	/// Does nothing if the part has no Rigidbody. On activation the object is enabled before the
	/// linker and body are touched, and on deactivation the body sleeps before the object is
	/// disabled.
	/// </summary>
	public void Activate(bool bActivity)
    {
        if (mRefRigidBody != null)
        {
            bIsActive = bActivity;

            if (bActivity)
            {
                mRefGO.SetActiveRecursively(true);
			    // adding linker
			    mRefAccessoryLinker.OnActivate();

			    // Make sure this part can move
			    mRefRigidBody.WakeUp();
            }
            else
            {
			    mRefRigidBody.Sleep();

                mRefGO.SetActiveRecursively(false);
            }
        }
    }
 
    /// <summary>
    /// A null orientation picks a side at random, because Next(0, 2) yields 0 for left or 1 for
    /// right. Any other string counts as right for the impulse but is stored as given.
    /// </summary>
    public virtual void throwPart(string sOrientation)
    {
        if (sOrientation == null)
        { 
		    nRandomImpulseNum = nRandomValue.Next(0, 2);
		
		    if (nRandomImpulseNum == 0)
		    {
				// when you shoot, he will gain velocity
                nRandomImpulseNum = -1;
                sSideFace = sFaceLeft;
		    }
		    else
		    {
				// when you shoot, he will gain velocity
                nRandomImpulseNum = 1f;
                sSideFace = sFaceRight;
		    } 
        }
        else
        {
            if (sOrientation == sFaceLeft)
            {
                nRandomImpulseNum = -1;
            }
            else
            {
                nRandomImpulseNum = 1;
            }
            sSideFace = sOrientation;
        }

	    // The velocity is set directly to (±1, 1, 0) with zero drag, so the part leaves on a
	    // diagonal; Grounded later restores the drag.
	    oThrowImpulse.x = nRandomImpulseNum;
	    oThrowImpulse.y = 1;
	    oThrowImpulse.z = 0;

	    mRefRigidBody.drag = 0;
	    mRefRigidBody.velocity = oThrowImpulse;
	
	    doSetOrientation(sSideFace);

	    // A touch or a non-zero mouse position marks the control as held, which lets detectWalk
	    // start moving the thrown part.
	    if (Input.touchCount > 0 || Input.mousePosition != Vector3.zero)
	    {
            bMouseDown = true;
	    }
		
    }

    protected void Stop()
    {
        bMouseDown = false;
    }

    /// <summary>
    /// The selection particle spawns only on the change from unselected to selected. Both branches
    /// clear bMouseDown so a held button does not carry over.
    /// </summary>
    public void SelectPart(bool bSelection)
    {

		// instantiate particles only when the selection is true
		if (!bIsSelected && bSelection)
        {
			// Unparent the partciels gameobject because he may be destroyd soon
			CharacterSwitcher.Instance.ParticleGen.setParticle
				(CharacterSwitcher.Instance.ParticleGen.getSelected(), mRefGO, Vector3.up, 0.75F);
        }

		bIsSelected = bSelection;
		if (bIsSelected)
		{
			Selecting();
            bMouseDown = false;
		}
		else
		{
			DeSelecting();
            bMouseDown = false;
		}

        // To Avoid the idle anim to be reseted, do not set idle during the jump
        if (LevelEngine.Instance.IsLevelStarted  && !CharacterSwitcher.Instance.bBusy)
        {
			// De select
            if (!bIsSelected)
            {
				// Deselecting a part other than the head re-enables its updates and moves it to
				// the background idle.
				if(CurrentActive != ACTIVE_HEAD)
				{
					isInAction = false;
					SM.SetState(STATE_IDLE_BG, StateMachine.AnimationMode.Crossfade);
				}
 
            }
			// selected
			else
			{
				// give the focus to the camera
				LevelEngine.Instance.PlayableCharacter = mRefTr;
				// The selected part becomes both the level's playable character and the camera
				// target.
				CameraSeeker.Instance.Target = this.mRefGO;

				if(CurrentActive != ACTIVE_HEAD)
				{
					SetIdle();
				}
			}
		
		}
    }
    
    /// <summary>
    /// Grounded is judged only by vertical speed: a magnitude below 0.6 counts. As a side effect,
    /// drag is set to 10 on the ground and 1 in the air, so for vy = -0.4 the part is grounded with
    /// drag 10.
    /// </summary>
    public virtual bool Grounded () 
    {
		bIsGrounded = false;

        if (mRefRigidBody != null)
        {
            if (Mathf.Abs(mRefRigidBody.velocity.y) < 0.6f)
            {
                bIsGrounded = true;
            }
        }

        if (bIsGrounded && mRefRigidBody != null)
        {
            mRefRigidBody.drag = 10;
        }
        else if(mRefRigidBody != null)
        {
            mRefRigidBody.drag = 1;
        }
		return bIsGrounded;
    }

    /// <summary>
    /// Reports falling when vertical speed is below -5, unless the part is attached.
    /// </summary>
    public bool Falling ()
    {  
		bool result = false;

        if (!isAttach)
        {
            if (mRefRigidBody.velocity.y < -5f)
            {
				result = true;
            }
        }
		
		return result;
    }

    /// <summary>
    /// Faces the part toward the tutorial target reference. If the target's screen x is left of the
    /// part's, the part faces left. The flag bypasses the input checks.
    /// </summary>
    public void detectOrientation(bool bBypassPermission)
    {
		if((bMouseDown && !CharacterSwitcher.Instance.isBubbleClick && !CharacterSwitcher.Instance.bMouseIsDown) || bBypassPermission) 
		{
	        // Modify the interfaces positions to match a one single point
	        vPixelPos = mainCamera.WorldToScreenPoint(mRefTr.position);
	
	        if (DynamicTutorialManager.Instance.oTargetReference().x < vPixelPos.x)
	        {
	            sSideFace = sFaceLeft;
	        }
	        else
	        {
	            sSideFace = sFaceRight;
	        }
	        doSetOrientation(sSideFace);
		}
    }

    /// <summary>
    /// While the level is not won, this runs the one-time death effects and the style-specific
    /// handling, then marks the switcher dead whatever the outcome. It returns the part type.
    /// </summary>
    public string KillPlayer(string deathStyle, GameObject hittedRef)
    {
        Debug.Log(deathStyle);
        if (!bHaveWon)
        {
            // The common death effects run only for the first death, because
            // CharacterSwitcher.bIsDead is set only at the end of this method.
            if (!CharacterSwitcher.Instance.bIsDead)
            {
                if (CharacterSwitcher.Instance != null)
                {
                    CharacterSwitcher.Instance.Aim.showTarget(false);
                }

				isInAction = true;

                // Set Dead

                bIsDead = true;
                CharacterSwitcher.Instance.revertLinkerBtn();

                    HudManager.Instance.DeathOfPlayer();

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.VO_ZOMBIE_WALKHAND, AudioManager.SoundCategories.VO_ZOMBIE);
                        AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
                        AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_SAWKILL, AudioManager.SoundCategories.SFX_BG, false, 0f);
                        AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_DIE, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);

                        // The death stinger is delayed by one second and scheduled only when an
                        // AudioManager exists.
                        Invoke("PlayDieStigner",1.0f);
                    }
                
                
                if (CurrentActive == ACTIVE_HEAD)
                {
                    // The head gets gravity so that it drops as it dies.
                    this.rigidbody.useGravity = true;
                }
            }
            // An unrecognised style gets only the common handling above. Each EndLevel(false)
            // below is guarded by the switcher's flag, so only the first death ends the level.
            switch (deathStyle)
            {
                case "beartrap":
                    // For the torso and legs, the bear trap plays its clip and PlayerDeath ends
                    // the level when the clip stops. The head ends the level at once.
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        doSetOrientation(sFaceRight);
                        mRefTr.collider.enabled = false;
                        SM.SetState(STATE_BEAR_TRAP, StateMachine.AnimationMode.Play);
                    }
                    else
                    {
                        if (!CharacterSwitcher.Instance.bIsDead)
                        {
                            LevelEngine.Instance.EndLevel(false);
                        }
                        setRagdoll(hittedRef, true);
                    }
                    break;

                case "spike":
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                        SM.SetState(STATE_SPIKED, StateMachine.AnimationMode.Play);
					
	                    // The spike death needs a hit object with a collider. The part moves 1
	                    // unit up if the spike's centre is above its own, and legs also move 1
	                    // unit down if the spike's centre is below.
	                    if (hittedRef.collider.bounds.center.y > this.collider.bounds.center.y)
	                    {
	                        mRefTr.position = new Vector3(mRefTr.position.x, mRefTr.position.y + 1f, mRefTr.position.z);
	                    }
	
		                if(CurrentActive == ACTIVE_LEG)
		                {
		                    if (hittedRef.collider.bounds.center.y < this.collider.bounds.center.y)
		                    {
		                        mRefTr.position = new Vector3(mRefTr.position.x, mRefTr.position.y - 1f, mRefTr.position.z);
		                    }
						}
                    }
                    else
                    {
                        setRagdoll(hittedRef, true);
                    }

					if (!CharacterSwitcher.Instance.bIsDead)
					{
						LevelEngine.Instance.EndLevel(false);
					}

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_SPIKES, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
                    }
                    break;

                case "crushedbybox":
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                        SM.SetState(STATE_STOMPER, StateMachine.AnimationMode.Play);
                    }
                    else
                    {
                        setRagdoll(hittedRef, true);
                    }
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "stomper":
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                        SM.SetState(STATE_STOMPER, StateMachine.AnimationMode.Play);
                    }
                    else
                    {
                        setRagdoll(hittedRef, true);
                    }
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "dogbite":
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                        SM.SetState(STATE_DOG_BITE, StateMachine.AnimationMode.Play);
                    }
                    else
                    {
                        setRagdoll(hittedRef, true);
                    }
                    // The Rigidbody is removed so the part can ride the dog as a child. It is
                    // placed 1.5 units to one side of the dog's head, or 2 units to the other,
                    // depending on patrolDirection.x, and faces back toward the head.
                    Destroy(rigidbody);
                    Transform dogHead = hittedRef.transform.Find("Dog/j_body/j_head");
                    transform.position = new Vector3(dogHead.position.x + 1.5f, dogHead.position.y - 1f, dogHead.position.z);

                    if (hittedRef.GetComponent<Dog>().patrolDirection.x == -1)
                    {
                        doSetOrientation(sFaceRight);
                        transform.position = new Vector3(dogHead.position.x - 1.5f, dogHead.position.y - 1f, dogHead.position.z);
                    }
                    else
                    {
                        doSetOrientation(sFaceLeft);
                        transform.position = new Vector3(dogHead.position.x + 2f, dogHead.position.y - 1f, dogHead.position.z);
                    }

                    this.collider.enabled = false;
                    transform.parent = hittedRef.transform;
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "gatorbite":
                    if (CurrentActive != ACTIVE_HEAD)
                    {
                        Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                        SM.SetState(STATE_DOG_BITE, StateMachine.AnimationMode.Play);
                    }
                    else
                    {
                        setRagdoll(hittedRef, true);
                    }
                    Destroy(rigidbody);
                    // The part is parented to the gator's body bone with a fixed local offset, so
                    // it follows the bite animation.
                    Transform gatorHead = hittedRef.transform.Find("Gator/j_root/j_body/j_upBody");


                    // Owned by Gator, so fixed position
                    transform.parent = gatorHead;
                    transform.localPosition = new Vector3(-0.5f, -1f, 0f);
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "birdbite":
                    this.gameObject.transform.parent = hittedRef.transform;
                    Destroy(this.rigidbody);
                    Destroy(this.collider);
                    // CREATE EMPTY GAME OBJECT TO ADD TO BIRD AS TARGET FOR CAMERASEEKER
                    GameObject newBirdTarget = new GameObject();
                    newBirdTarget.transform.position = this.gameObject.transform.position;
                    CameraSeeker.Instance.Target = newBirdTarget;
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "hitted":

                    // The blood spawns 0.6 units above the part's origin.
                    Instantiate(mRefBlood, new Vector3(this.transform.position.x, this.transform.position.y + 0.6f, this.transform.position.z), this.transform.localRotation);
                    setRagdoll(hittedRef, true);
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.PlayRandomVO(AudioManager.SoundID.SFX_SPIKES, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
                    }
                    break;

                case "sawed":
                    setRagdoll(hittedRef, true);
                    Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "suicide":
                    // Suicide only ends the level, with no animation or ragdoll.
                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;

                case "explosion":
                    setRagdoll(hittedRef, true);
                    Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);

                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }
                    break;
                case "Chainsaw":
                    Instantiate(mRefBlood, this.transform.position, this.transform.localRotation);
                    setRagdoll(hittedRef, true);

                    if (!CharacterSwitcher.Instance.bIsDead)
                    {
                        LevelEngine.Instance.EndLevel(false);
                    }

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLEREV, AudioManager.SoundCategories.SFX_BG);
                        AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_CHSAW_REV, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
                    }
                    break;
            }
         }
        // This runs even when the level is won, so every later call skips the common death
        // effects.
        CharacterSwitcher.Instance.bIsDead = true;

        return CurrentActive;
    }

    /// <summary>
    /// Called when the Stomped state loads. It flattens the box collider to 1 x 0.1 x 1 at the
    /// centre and makes the body dynamic so that the squashed part settles.
    /// </summary>
    public void State_KillBox()
    {
        if (collider)
        {
            (collider as BoxCollider).size = new Vector3(1, 0.1f, 1);
            (collider as BoxCollider).center = Vector3.zero;
        }
        mRefRigidBody.useGravity = true;
        mRefRigidBody.isKinematic = false;
    }

    /// <summary>
    /// Called when the Spiked state loads. It disables the collider and makes the body kinematic,
    /// pinning the part on the spike.
    /// </summary>
    public void State_KillSpike()
    {
        if (collider)
        {
            collider.enabled = false;
        }
        mRefRigidBody.useGravity = false;
        mRefRigidBody.isKinematic = true;
    }

    /// <summary>
    /// Runs as the bear trap's update callback and ends the level as soon as the state machine
    /// stops playing.
    /// </summary>
    public void PlayerDeath()
    {
        if(!SM.IsPlaying())
		{
			LevelEngine.Instance.EndLevel(false);
		}
    }
	#region BtnSelection
    // btn functions
    private void CheckBtnDown()
    {
        // mouse button down, enable the drag, otherwise, disable
        if (Input.GetMouseButtonDown(0))
        {
            // A press starts control, and a release clears it only if the press was seen.
            bMouseDown = true;
        }
        else if (Input.GetMouseButtonUp(0) && bMouseDown == true)
        {
            bMouseDown = false;
        }
        // Auto pilot feature
        if (DynamicTutorialManager.Instance.canAutoPilot())
        {
            // While the autopilot is allowed, control is held every frame. The first frame after
            // it ends clears control once and returns to idle.
            bMouseDown = true;
            bAutoPilotFeature = true;
        }
        else if (bAutoPilotFeature)
        {
            bMouseDown = false;
            bAutoPilotFeature = false;
            SetIdle();
        }
    }
	#endregion

	#region speed
    // cette function fait passer la vitesse de nSpeed a un multptiple de nSpeed en fonction de la distance laisser entre les vies
    private float SetSpeed(float _nSpeed, float CurrentX)
    {
        float result = 0f;
        float a = 0f;
        float b = 0f;

        // The distance is clamped to [fWalkStart, fRunStart], and the speed follows the line
        // through (fWalkStart, speed) and (fRunStart, speed × fFastValue). With the defaults and a
        // speed of 4, b = -2 / -180 ≈ 0.0111 and a ≈ 3.78, so a distance of 110 gives 5.
        // fWalkStart must differ from fRunStart.
        if (CurrentX > fRunStart)
        {
            CurrentX = fRunStart;
        }
        else if (CurrentX < fWalkStart)
        {
            CurrentX = fWalkStart;
        }
        // Running speed
        b = (_nSpeed - (_nSpeed * fFastValue)) / (fWalkStart - fRunStart);

        a = (_nSpeed - (b * fWalkStart));
        result = (b * CurrentX + a);

        return result;
    }

    /// <summary>
    /// Maps a speed from SetSpeed back to a 0–1 blend weight; for example, (5 - 4) / (6 - 4) = 0.5.
    /// fFastValue must not be 1, or the divisor is zero.
    /// </summary>
    private float GetSpeed(float _nSpeed, float CurrentSpeed)
    {
        float CurrentVal = CurrentSpeed - _nSpeed;
        float MaxVal = (_nSpeed * fFastValue) - _nSpeed;
        // Transform the value between 0 and 1 for the blend animation
        return CurrentVal / MaxVal;
    }
	#endregion

    /// <summary>
    /// While control is held, the screen-x distance to the target sets the speed. Below fWalkStart
    /// the part idles, up to fRunStart it jogs, and beyond that it runs, though a full body still
    /// jogs. When control is not held, an idle part other than the head returns to idle once
    /// grounded.
    /// </summary>
    public void detectWalk(float nSpeed)
    {
		if(bMouseDown && !CharacterSwitcher.Instance.isBubbleClick && !CharacterSwitcher.Instance.bMouseIsDown && !LevelEngine.Instance.IsLevelOver) 
		{
	        float nRealspeed = nSpeed;
	
	        //Speed transformation
			fDistance = Mathf.Abs(mainCamera.WorldToScreenPoint(mRefTr.position).x - DynamicTutorialManager.Instance.oTargetReference().x);
	        nRealspeed = SetSpeed(nSpeed, fDistance);
	
	        // NO DISTANCE
	        if (fDistance < fWalkStart)
	        {
	            nRealspeed = 0f;
	        }
	        // WALK DISTANCE (JOG)
	        else if (fDistance <= fRunStart)
	        {
                DynamicTutorialManager.Instance.receiveMessage((int)DynamicTutorialManager.EventsClickLinker.move);

                if (CurrentActive != ACTIVE_HEAD)
                {
                    SM.SetState(STATE_JOG, StateMachine.AnimationMode.Crossfade);
                }
	        }
	        // RUN DISTANCE
	        else if (fDistance > fRunStart)
	        {
				DynamicTutorialManager.Instance.receiveMessage((int)DynamicTutorialManager.EventsClickLinker.move);
                if (CurrentActive != ACTIVE_HEAD)
                {
                    SM.SetState(CurrentActive == ACTIVE_FULL ? STATE_JOG : STATE_RUN, StateMachine.AnimationMode.Crossfade);
                }
	        }
	
	        // Walk mode
	        if (nRealspeed != 0f)
	        {
                // The jog/run blend applies only to the torso and legs, the parts that have a
                // synced Run state.
                if (CurrentActive != ACTIVE_HEAD && CurrentActive != ACTIVE_FULL)
                {
                    SM.BlendAnimation(STATE_JOG, STATE_RUN, GetSpeed(nSpeed, nRealspeed));
                }

	            doWalk(nRealspeed);
	        }
	        else if (CurrentActive != ACTIVE_HEAD)
	        {
				SetIdle();
	        }
		}
		else if(CurrentActive != ACTIVE_HEAD && Grounded())
		{
			SetIdle();
		}
    }

    public void doWalk(float nSpeed)
    {

        // The linker is removed on every walk step.
        CharacterSwitcher.Instance.RemoveLinker();
        if (sSideFace == sFaceLeft)
        {
            oWalkImpulse.x = -nSpeed;
        }
        else
        {
            oWalkImpulse.x = nSpeed;
        }

        oWalkImpulse.y = 0f;
        oWalkImpulse.z = 0f;
        // The impulse scales with deltaTime. For example, a speed of 5 at deltaTime 0.02 adds an x
        // impulse of 10 in the facing direction.
        mRefRigidBody.AddForce(oWalkImpulse * 100f * Time.deltaTime, ForceMode.Impulse);
    }

    // Take a side as a parameter chane orientation
    public void doSetOrientation(string sSide)
    {
        // Strings other than the two face constants update sSideFace but leave the rotation
        // unchanged.
        sSideFace = sSide;
        switch (sSide)
        {
            case sFaceLeft:
                vFACE_LEFT.y = mRefTr.position.y;
                vFACE_LEFT.z = mRefTr.position.z;
                mRefTr.LookAt(vFACE_LEFT);
                break;

            case sFaceRight:

                vFACE_RIGHT.y = mRefTr.position.y;
                vFACE_RIGHT.z = mRefTr.position.z;
                mRefTr.LookAt(vFACE_RIGHT);

                break;

        }
    }

    public void SetIdle()
    {
		// Idle does not interrupt the landing transitions into idle, and the head never switches.
		if (SM.GetCurrentState() != STATE_JUMP_2_IDLE && SM.GetCurrentState() != STATE_FALL_2_IDLE && CurrentActive != ACTIVE_HEAD)
		{
			SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Crossfade);
		}
    }

    public void ForceIdle()
    {
        // Unlike SetIdle, this plays Idle immediately, with no crossfade or guards.
        SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
    }

    public void Attach()
    {
        isAttach = true;
    }

    public void Detach()
    {
        isAttach = false;
    }

    private void PlayIdleVO()
    {
		if (!LevelEngine.Instance.IsLevelEnded && AudioManager.Instance && Time.timeScale == 1)
		{
            // Random.Range with integer bounds yields 0–99, so values above 50 give a 49 percent
            // chance of the voice line. It also needs no voice already playing and a time scale of
            // exactly 1.
            int randomChance = Random.Range(0, 100);

            if (randomChance > 50)
            {
                if (!AudioManager.Instance.VOPlaying)
                {
                    AudioManager.Instance.PlayVO(AudioManager.SoundID.VO_ZOMBIE_IDLE, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
                }
            }

            // Re-arming the flag here lets CheckIdleVO schedule another attempt while the part
            // stays idle. If the level has ended, the flag stays cleared until the part leaves
            // Idle.
            bPlayIdleSnd = true;
        }
    }

    private void CheckIdleVO()
    {
        // While the part is idle, one PlayIdleVO is scheduled three seconds ahead. Leaving idle
        // cancels any pending call and re-arms the flag.
        if (SM.GetCurrentState() == STATE_IDLE)
        {
            if (bPlayIdleSnd == true)
            {
                bPlayIdleSnd = false;
                Invoke("PlayIdleVO", 3.0f);
            }
        }
        else if (bPlayIdleSnd == false)
        {
            bPlayIdleSnd = true;
            CancelInvoke("PlayIdleVO");
        }

    }



    private void PlayDieStigner()
    {
        // Called through Invoke from KillPlayer one second after death.
        AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_ZOMBRODIE);
    }

    #region accessors
    /// <summary>
    /// Subclasses set this to one of the ACTIVE_* strings; Awake needs it already set.
    /// </summary>
    protected string CurrentActive
    {
        get { return currentActive; }
        set { currentActive = value; }
    }

    public GameObject RagdollRefBody
    {
        get { return ragdollRef; }
        set { ragdollRef = value; }
    }

	/// <summary>
	/// Only the Jog and Run states count as walking.
	/// </summary>
	public bool isWalking()
	{
		bool isMoving = false;

		// Check to see if we are currently in a walking state or running state
		if(SM.GetCurrentState() == STATE_JOG || SM.GetCurrentState() == STATE_RUN) 
		{
			isMoving = true;
		}

		return isMoving;
	}

    /// <summary>
    /// While this is true, KillPlayer skips all death handling but still sets the switcher's dead
    /// flag.
    /// </summary>
    public bool HaveWon
    {
        get { return bHaveWon; }
        set { bHaveWon = value; }
    }

	private bool bHaveWon = false;


    public StateMachine GetStateMachine
    {
        get { return SM; }
    }
	#endregion

	/// <summary>
	/// Awake fills this from the part's own GameObject, and Activate calls its OnActivate.
	/// </summary>
	private AccessoryLinker mRefAccessoryLinker;
	public AccessoryLinker RefAccessoryLinker
	{
		get
		{
			return mRefAccessoryLinker;
		}
	}


    public UnityEngine.Material[] aToDesactivate;
}

/*
 * Full-body zombie controller built on ZombieCtrlBase. It registers extra animation states and
 * their per-frame callbacks with the state machine SM, picks an intro animation in Start from the
 * intro type stored by setIntro, and handles walking, falling and landing in ControlUpdate. Four
 * linker transforms are kept at fixed offsets from the character while shown. It can also swap the
 * character for a ragdoll, push or pull levers, and play a random victory animation that ends the
 * level after 2.5 seconds. Sound cues are timed by polling the normalized time of refEndLevelState
 * against narrow windows inside each state's update callback.
 */
using UnityEngine;


public class ZombieCtrlFull : ZombieCtrlBase
{
    #region variable ------------------------------------------------------
	
    // STATES SM ---------------------------------------------------
    private const string STATE_IDLE2 = "Idle2";
    private const string STATE_IDLE_IN = "Idle_IN";
    private const string STATE_IDLE_IN2 = "Idle_IN2";
    private const string STATE_DROP_IN = "Drop_IN";
    private const string STATE_LEFT_IN = "Level_IN";
    private const string STATE_ASSEMBLED = "Assembled";
    /// <summary>
    /// The three drop states are not added in Awake; they appear only as blend targets in the
    /// AnimBlend_* methods.
    /// </summary>
    private const string STATE_DROPHEAD = "DropHead";
    private const string STATE_DROPLEGS = "DropLegs";
    private const string STATE_DROPTORSO = "DropTorso";
    private const string STATE_LEVER_BACK_2_FRONT = "LeverBack2Front";
    private const string STATE_LEVER_FRONT_2_BACK = "LeverFront2Back";
    /// <summary>
    /// The number in each STATE_IDLE_FINAL_n constant is the index PlayFinal's random pick maps to,
    /// not the suffix of the state string.
    /// </summary>
    private const string STATE_IDLE_FINAL_1 = "Idle_Final";
    private const string STATE_IDLE_FINAL_2 = "Idle_Final3";
    private const string STATE_IDLE_FINAL_3 = "Idle_Final4";
    private const string STATE_IDLE_FINAL_4 = "Idle_Final5";
    private const string STATE_IDLE_FINAL_5 = "Idle_Final6";
    private const string STATE_IDLE_FINAL_6 = "Idle_Final2";
    private const string STATE_ENDING = "Ending";
    private const string STATE_CHAPTER_1 = "Chapter1";
    private const string STATE_STOMPER = "Stomped";

    /// <summary>
    /// Linker transforms that ActiveUpdate moves every frame while their flag is set, each to the
    /// character position plus its *_PosAdded offset.
    /// </summary>
    public Transform LinkerHeadRef;
    public Transform LinkerTorsoRef;
    public Transform LinkerLegRef;
    public Transform LinkerReconnectRef;

    /// <summary>
    /// Passed to detectWalk on every grounded frame where movement is allowed; OnDestroy sets it to
    /// 0.
    /// </summary>
    public float nSpeed = 1.0f;
    /// <summary>
    /// Offsets are added per component to mRefTr.position. With the character at (10, 2, 0), the
    /// head linker goes to (11, 7.5, -5), unless y exceeds CharacterSwitcher's mMAX_LINKER_Y.
    /// </summary>
    public Vector3 vLinkerHead_PosAdded = new Vector3(1f, 5.5f, -5);
    public Vector3 vLinkerTorso_PosAdded = new Vector3(3.5f, 5.5f, -5);
    public Vector3 vLinkerLegs_PosAdded = new Vector3(6f, 5.5f, -5);
    public Vector3 vLinkerReconnect_PosAdded = new Vector3(3.5f, 5.5f, -5);
    /// <summary>
    /// Working positions that the *_Follow methods rewrite in full before assigning them, so their
    /// starting values never reach a transform.
    /// </summary>
    private Vector3 vLinkerHead_Pos =  new Vector3();
    private Vector3 vLinkerLegs_Pos = new Vector3();
    private Vector3 vLinkerTorso_Pos =  new Vector3();
    private Vector3 vLinkerReconnect_Pos = new Vector3();

    /// <summary>
    /// Set only by the PresentLinker_* methods and read by ActiveUpdate to decide which linkers
    /// follow the character.
    /// </summary>
    private bool bHeadLinkerShown = false;
    private bool bTorsoLinkerShown = false;
    private bool bLegLinkerShown = false;
    private bool bReconnectLinkerShown = false;

    /// <summary>
    /// Fall tracking for ControlUpdate. StartFallValue holds the height when a fall begins and
    /// EndFallValue the height at landing. wasFalling carries the landing over to the next grounded
    /// frame, where the drop is measured.
    /// </summary>
    private float StartFallValue = 0;
    private float EndFallValue = 0;
    private bool wasFalling = false;
    
    /// <summary>
    /// Awake resets this to FROM_GROUND. Start reads it once to choose the intro.
    /// </summary>
    private SpawnPoint.IntroType mIntro;

    /// <summary>
    /// Target position for the lever moves: the lever's position shifted along x.
    /// </summary>
    private Vector3 vPositionLever = new Vector3(0, 0, 0);
    
    /// <summary>
    /// Materials of the head, legs and torso, found by child path in Awake. Selecting and
    /// DeSelecting set the "_select" float on them.
    /// </summary>
    private Material sSkin_part1;
    private Material sSkin_part2;
    private Material sSkin_part3;
    /// <summary>
    /// Makes sure the chapter intro calls HudManager.ShowTutorial only once. Awake clears it.
    /// </summary>
    private bool bShowTuto = false;
    /// <summary>
    /// Animation state recorded right after an intro or victory state is set. Every sound-cue
    /// callback reads its normalizedTime. The reload path in Start never sets it.
    /// </summary>
    private AnimationState refEndLevelState;
    /// <summary>
    /// Scratch flag. It is cleared before each group of time windows and tested once after the
    /// group, so a group plays its sound at most once per call.
    /// </summary>
    private bool playSnd = false;
    /// <summary>
    /// Normalized time of refEndLevelState as last sampled by a sound-cue callback.
    /// </summary>
    private float animNormTime = 0;
    #endregion
    /// <summary>
    /// Start reads mIntro only once, so this only matters if it is called after Awake and before
    /// Start.
    /// </summary>
    public void setIntro(SpawnPoint.IntroType lIntro)
    {
        mIntro = lIntro;
    }

    /// <summary>
    /// Runs once per control frame. On ground it either finishes a landing or lets the zombie walk.
    /// In the air it marks the start of a fall. A landing takes two grounded frames: the first
    /// clears bIsFalling and sets wasFalling, and the next one measures the drop.
    /// </summary>
    public override void ControlUpdate()
    {
        if(Grounded())
        {
            // Second grounded frame after a fall. The drop is measured here, and that frame skips
            // walking.
            if(wasFalling)
            {
                EndFallValue = mRefTr.position.y;
                // A drop of 5 or more units plays the landing animation. Falling from y = 12 to y
                // = 4 gives 8, which triggers it; falling from 6 to 3 gives 3, which does not.
                if(Mathf.Abs(StartFallValue-EndFallValue)>=5)
                {
                    SM.SetState(STATE_FALL_2_IDLE, StateMachine.AnimationMode.Play);
                }
                wasFalling = false;
            }
            else if (DynamicTutorialManager.Instance.canMove())
            {
                detectOrientation(false);
                detectWalk(nSpeed);
            }
            // First grounded frame after a fall. The flag moves from bIsFalling to wasFalling, so
            // the next frame goes through the landing check above, and the land sound plays now.
            if (bIsFalling)
            {
                wasFalling = true;
                bIsFalling = false;
				// The sound is skipped when no AudioManager instance exists.
				if(AudioManager.Instance){
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_LAND, 
					                              Vector3.zero, 
					                              AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
				}
            }
        }
        //Falling?
        else if ( Falling() && !bIsFalling)
        {
            // If the zombie leaves the ground again before the landing check, the earlier start
            // height is kept, so the drop is measured from the original fall.
            if(!wasFalling)
                StartFallValue = mRefTr.position.y;
            bIsFalling = true;        
            SM.SetState(STATE_FALL, StateMachine.AnimationMode.Crossfade);
        }
    }
    /// <summary>
    /// Runs the base update first, then moves each linker whose flag is set so it keeps following
    /// the character.
    /// </summary>
    public override void ActiveUpdate()
    {
        base.ActiveUpdate();
        if( bHeadLinkerShown )
        {
            HeadLinker_Follow();
        }
        if (bTorsoLinkerShown)
        {
            TorsoLinker_Follow();
        }
        if( bLegLinkerShown )
        {
            LegLinker_Follow();
        }
        if( bReconnectLinkerShown )
        {
            ReconnectLinker_Follow();
        }
    }
    #region init paths -----------------------------------------------------------------------------------------------------
    /// <summary>
    /// Sets defaults, runs the base Awake, registers this controller's states and callbacks with
    /// SM, caches the body-part materials, and places all four linkers once.
    /// </summary>
    protected override void  Awake()
    {
        // Start uses this intro when setIntro is never called.
        mIntro = SpawnPoint.IntroType.FROM_GROUND;
        CurrentActive = ACTIVE_FULL;
        bHeadLinkerShown = false;
        bShowTuto = false;
        base.Awake();
        // Only Idle2 loops. The other added states play once, and their update callbacks switch to
        // idle when SM reports they have stopped playing.
        SM.AddState(STATE_IDLE2, WrapMode.Loop);
        SM.AddState(STATE_IDLE_IN, WrapMode.Once);
        SM.AddState(STATE_IDLE_IN2, WrapMode.Once);
        SM.AddState(STATE_DROP_IN, WrapMode.Once);
        SM.AddState(STATE_LEFT_IN, WrapMode.Once);
        SM.AddState(STATE_LEVER_BACK_2_FRONT, WrapMode.Once);
        SM.AddState(STATE_LEVER_FRONT_2_BACK, WrapMode.Once);
        SM.AddState(STATE_ASSEMBLED, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_1, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_2, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_3, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_4, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_5, WrapMode.Once);
        SM.AddState(STATE_IDLE_FINAL_6, WrapMode.Once);
        SM.AddState(STATE_FALL_2_IDLE, WrapMode.Once);
        SM.AddState(STATE_ENDING, WrapMode.Once);
        SM.AddState(STATE_CHAPTER_1, WrapMode.Once);

        // Update callbacks run each frame while their state is active. The intro handlers share
        // State_idle_in_update. Both lever states share State_lever_update.
        SM.AddCallback(STATE_IDLE_IN, StateMachine.callback_update, new Callback(State_idle_in_ground1));
        SM.AddCallback(STATE_IDLE_IN2, StateMachine.callback_update, new Callback(State_idle_in_ground2));
        SM.AddCallback(STATE_DROP_IN, StateMachine.callback_update, new Callback(State_drop_in));
        SM.AddCallback(STATE_LEFT_IN, StateMachine.callback_update, new Callback(State_left_in));
        SM.AddCallback(STATE_LEVER_BACK_2_FRONT, StateMachine.callback_update, new Callback(State_lever_update));
        SM.AddCallback(STATE_LEVER_FRONT_2_BACK, StateMachine.callback_update, new Callback(State_lever_update));
        SM.AddCallback(STATE_ASSEMBLED, StateMachine.callback_update, new Callback(State_assembled));
        SM.AddCallback(STATE_IDLE_FINAL_1, StateMachine.callback_update, new Callback(State_Final_1));
        SM.AddCallback(STATE_IDLE_FINAL_2, StateMachine.callback_update, new Callback(State_Final_2));
        SM.AddCallback(STATE_IDLE_FINAL_3, StateMachine.callback_update, new Callback(State_Final_3));
        SM.AddCallback(STATE_IDLE_FINAL_4, StateMachine.callback_update, new Callback(State_Final_4));
        SM.AddCallback(STATE_IDLE_FINAL_5, StateMachine.callback_update, new Callback(State_Final_5));
        SM.AddCallback(STATE_IDLE_FINAL_6, StateMachine.callback_update, new Callback(State_Final_6));
        SM.AddCallback(STATE_ENDING, StateMachine.callback_update, new Callback(State_Final));
        // Load callbacks: every victory state and the ending play the end-level voice line through
        // State_Final_load when they are entered.
        SM.AddCallback(STATE_IDLE_FINAL_1, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_IDLE_FINAL_2, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_IDLE_FINAL_3, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_IDLE_FINAL_4, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_IDLE_FINAL_5, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_IDLE_FINAL_6, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_ENDING, StateMachine.callback_state_load, new Callback(State_Final_load));
        SM.AddCallback(STATE_FALL_2_IDLE, StateMachine.callback_update, new Callback(State_Fall_2_Idle));
        SM.AddCallback(STATE_CHAPTER_1, StateMachine.callback_update, new Callback(State_chapter_update));
		
		// transform.Find returns null when the path is missing, so a renamed child under
		// ZombieFull makes this line throw.
		sSkin_part1 = transform.Find("ZombieFull/Zombie_Head").gameObject.renderer.material;
        sSkin_part2 = transform.Find("ZombieFull/Zombie_Legs").gameObject.renderer.material;
        sSkin_part3 = transform.Find("ZombieFull/Zombie_Torso").gameObject.renderer.material;

        // Puts every linker at its offset from the starting position, even though none is shown
        // yet.
        HeadLinker_Follow();
        TorsoLinker_Follow();
        LegLinker_Follow();
        ReconnectLinker_Follow();
    }

    /// <summary>
    /// Clears isInAction and raises rigidbody drag to 10. Sets "_select" to 1.0 on all three
    /// body-part materials.
    /// </summary>
    public override void Selecting()
    {
        this.isInAction = false;
        this.mRefRigidBody.drag = 10.0f;
        
        sSkin_part1.SetFloat("_select",1.0f);
        sSkin_part2.SetFloat("_select",1.0f);
	    sSkin_part3.SetFloat("_select",1.0f);
    }

    /// <summary>
    /// Restores drag to 1 and sets "_select" to 0.45 on head and torso and 0.8 on the legs.
    /// isInAction is left unchanged.
    /// </summary>
    public override void DeSelecting()
    {
        this.mRefRigidBody.drag = 1.0f;
        sSkin_part1.SetFloat("_select",0.45f);
        sSkin_part2.SetFloat("_select",0.8f);
	    sSkin_part3.SetFloat("_select",0.45f);
    }

    /// <summary>
    /// Registers this zombie as the playable character and camera target. On a fresh load, or
    /// always for the chapter-1 intro, it starts the intro and blocks character switching until
    /// State_idle_in_update releases it. On a reload it skips the intro and starts the level at
    /// once.
    /// </summary>
    public void Start()
    {        
        LevelEngine.Instance.PlayableCharacter = this.mRefTr;
        CameraSeeker.Instance.Target = this.gameObject;
        // Reloadlevel only skips the intro for intro types other than CHAPTER_1.
        if (!ResourceManager.Instance.Reloadlevel || mIntro == SpawnPoint.IntroType.CHAPTER_1)
        {
            switch (mIntro)
            {
                case SpawnPoint.IntroType.FROM_GROUND:
                    // Invoke calls the method by its string name after 0.5 seconds, so renaming
                    // the StartAnim* methods breaks these calls without a compile error.
                    Invoke("StartAnimFromGround",0.5f);
                    break;
                case SpawnPoint.IntroType.FROM_ABOVE:
                    Invoke("StartAnimFromAbove",0.5f);
                    break;
                case SpawnPoint.IntroType.CHAPTER_1:
                    ResourceManager.Instance.Reloadlevel = false;
                    // The chapter intro plays at once, with rigidbody gravity turned off and the
                    // reload flag cleared.
                    rigidbody.useGravity = false;
                    SM.SetState(STATE_CHAPTER_1, StateMachine.AnimationMode.Play);
                    break;
                case SpawnPoint.IntroType.FROM_LEFT:
                    Invoke("StartAnimFromLeft",0.5f);
                    break;
                default:
                    Invoke("StartAnimFromGround",0.5f);
                    break;
            }
            
            // For the delayed intros this records the state current at this moment. The StartAnim*
            // methods record it again once their intro state is set.
            this.refEndLevelState = this.SM.animationState;
            LevelEngine.Instance.IsLevelStarted = false;
            CharacterSwitcher.Instance.bBusy = true;
        }
        else
        {
            // Reload path: consume the flag, go straight to idle, and let the player act.
            ResourceManager.Instance.Reloadlevel = false;
            SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
            LevelEngine.Instance.IsLevelStarted = true;
            CharacterSwitcher.Instance.bBusy = false;
        }
        
        // All four linkers start hidden. Each PresentLinker_* call also clears its follow flag.
        PresentLinker_Head(false);
        PresentLinker_Leg(false);
        PresentLinker_Reconnect(false);
        PresentLinker_Torso(false);
        
    }
    /// <summary>
    /// Invoked 0.5 seconds after Start. Sets the drop-in intro and records its state for the sound
    /// timing.
    /// </summary>
    private void StartAnimFromAbove()
    {
        SM.SetState(STATE_DROP_IN, StateMachine.AnimationMode.Play);
        this.refEndLevelState = this.SM.animationState;
    }

    /// <summary>
    /// Invoked 0.5 seconds after Start. Sets the from-the-left intro and records its state for the
    /// sound timing.
    /// </summary>
    private void StartAnimFromLeft()
    {
        SM.SetState(STATE_LEFT_IN, StateMachine.AnimationMode.Play);
        this.refEndLevelState = this.SM.animationState;
    }
    /// <summary>
    /// Invoked 0.5 seconds after Start. Picks one of two ground intros at random and records its
    /// state for the sound timing.
    /// </summary>
    private void StartAnimFromGround()
    {
        // Float Random.Range includes both ends. Its ceiling is 1 for values up to 1.0 and 2 above
        // that, so each intro is picked about half the time.
        float a = Mathf.Ceil(Random.Range(0.5f, 1.5f));
        if(a == 2){
            SM.SetState(STATE_IDLE_IN2, StateMachine.AnimationMode.Play);
        }else{
            SM.SetState(STATE_IDLE_IN, StateMachine.AnimationMode.Play);
        }
        this.refEndLevelState = this.SM.animationState;
    }
    /// <summary>
    /// Runs the base teardown, then zeroes the speed, the head linker flag and offsets, and the
    /// lever position.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.nSpeed = 0;
        this.bHeadLinkerShown = false;
        this.vLinkerHead_PosAdded = Vector3.zero;
        this.vLinkerHead_Pos = Vector3.zero;
        this.vPositionLever = Vector3.zero;
    }
    /// <summary>
    /// Places the head linker at the character position plus its offset, with y capped. At y = 20
    /// the raw height is 25.5, and with a cap of 22 it becomes 22.
    /// </summary>
    private void HeadLinker_Follow()
    {
        vLinkerHead_Pos.x = mRefTr.position.x + vLinkerHead_PosAdded.x;
        vLinkerHead_Pos.y = mRefTr.position.y + vLinkerHead_PosAdded.y;
        vLinkerHead_Pos.z = mRefTr.position.z + vLinkerHead_PosAdded.z;

        if (vLinkerHead_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
        {
            vLinkerHead_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
        }

        LinkerHeadRef.position = vLinkerHead_Pos;
    }
    /// <summary>
    /// Same placement and cap as the head linker, using the torso offset.
    /// </summary>
    private void TorsoLinker_Follow()
    {
        vLinkerTorso_Pos.x = mRefTr.position.x + vLinkerTorso_PosAdded.x;
        vLinkerTorso_Pos.y = mRefTr.position.y + vLinkerTorso_PosAdded.y;
        vLinkerTorso_Pos.z = mRefTr.position.z + vLinkerTorso_PosAdded.z;

        if (vLinkerTorso_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
        {
            vLinkerTorso_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
        }

        LinkerTorsoRef.position = vLinkerTorso_Pos;
    }
    /// <summary>
    /// Same placement and cap as the head linker, using the legs offset.
    /// </summary>
    private void LegLinker_Follow()
    {
        vLinkerLegs_Pos.x = mRefTr.position.x + vLinkerLegs_PosAdded.x;
        vLinkerLegs_Pos.y = mRefTr.position.y + vLinkerLegs_PosAdded.y;
        vLinkerLegs_Pos.z = mRefTr.position.z + vLinkerLegs_PosAdded.z;

        if (vLinkerLegs_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
        {
            vLinkerLegs_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
        }

        LinkerLegRef.position = vLinkerLegs_Pos;
    }
    /// <summary>
    /// Overrides the base member. Same placement and y cap as the other linkers, using the
    /// reconnect offset.
    /// </summary>
    public override void ReconnectLinker_Follow()
    {
        vLinkerReconnect_Pos.x = mRefTr.position.x + vLinkerReconnect_PosAdded.x;
        vLinkerReconnect_Pos.y = mRefTr.position.y + vLinkerReconnect_PosAdded.y;
        vLinkerReconnect_Pos.z = mRefTr.position.z + vLinkerReconnect_PosAdded.z;
        if (vLinkerReconnect_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
        {
            vLinkerReconnect_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
        }

        LinkerReconnectRef.position = vLinkerReconnect_Pos;
    }

    /// <summary>
    /// Forwards head visibility to the accessory linker from the base class.
    /// </summary>
    public void ShowHead(bool bHeadPresent)
    {
        RefAccessoryLinker.ShowHead(bHeadPresent);
    }

    /// <summary>
    /// Sets the follow flag, activates or deactivates the linker object and its children, then
    /// snaps it into place even when hiding it.
    /// </summary>
    public void PresentLinker_Head(bool bShow)
    {
        bHeadLinkerShown = bShow;
        LinkerHeadRef.gameObject.SetActiveRecursively(bShow);
        HeadLinker_Follow();
    }
    public void PresentLinker_Torso(bool bShow)
    {
        bTorsoLinkerShown = bShow;
        LinkerTorsoRef.gameObject.SetActiveRecursively(bShow);
        TorsoLinker_Follow();
    }
    public void PresentLinker_Leg(bool bShow)
    {
        bLegLinkerShown = bShow;
        LinkerLegRef.gameObject.SetActiveRecursively(bShow);
        LegLinker_Follow();
    }
    /// <summary>
    /// Unlike the other three PresentLinker methods, this one snaps the linker into place only when
    /// showing it.
    /// </summary>
    public void PresentLinker_Reconnect(bool bShow)
    {
        bReconnectLinkerShown = bShow;
        LinkerReconnectRef.gameObject.SetActiveRecursively(bShow);
        if (bShow == true)
        {
            ReconnectLinker_Follow();
        }
    }
    /// <summary>
    /// Asks SM to blend between idle and the drop-head state with weight nBlend. The torso and legs
    /// variants below do the same with their own drop states.
    /// </summary>
    public void AnimBlend_Head( float nBlend )
    {
        SM.BlendAnimation(STATE_IDLE, STATE_DROPHEAD, nBlend);
    }
    public void AnimBlend_Torso(float nBlend)
    {
        SM.BlendAnimation(STATE_IDLE, STATE_DROPTORSO, nBlend);
    }
    public void AnimBlend_Legs( float nBlend )
    {
        SM.BlendAnimation(STATE_IDLE, STATE_DROPLEGS, nBlend);
    }
    /// <summary>
    /// Swaps the character for a ragdoll, at most once per controller because bHaveRagdoll stays
    /// set. The ragdoll spawns at the same pose, may be knocked away from the hitter, takes over
    /// the part setup and head visibility, and the controller is deactivated.
    /// </summary>
    public override void setRagdoll(GameObject hittedRef,bool bAttach)
    {
        if(bHaveRagdoll == false)
        {
            bHaveRagdoll = true;

            // The prefab is loaded by Resources path. If the path is missing, the cast or the Find
            // on the next line fails.
            RagdollRefBody = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ZombieFullRagdoll"), mRefTr.position ,mRefTr.rotation);
            GameObject refAttachTo = RagdollRefBody.transform.Find("j_hips").gameObject;

            if (hittedRef != null)
            {
                // The hips are launched away from the hitter. A hitter to the right gives (-60,
                // 60, 0), up and to the left; a hitter at the same x or to the left gives (60, 60,
                // 0).
                if(hittedRef.transform.position.x>mRefTr.position.x)
                    refAttachTo.rigidbody.velocity = new Vector3(-60.0f,60.0f,0.0f);
                else
                    refAttachTo.rigidbody.velocity = new Vector3(60.0f, 60.0f, 0.0f);
            }
            
            RagdollPartLinker hTarget = this.mRefGO.GetComponent<RagdollPartLinker>();
            RagdollPartLinker hLinker = RagdollRefBody.GetComponent<RagdollPartLinker>();
            // The ragdoll's part linker takes this object's RagdollPartLinker as its template.
            hLinker.setRagdollTemplate(hTarget);
            RagdollRefBody.GetComponent<AccessoryLinker>().OnActivate();
            // The ragdoll shows the head only if this character currently shows it.
            RagdollRefBody.GetComponent<AccessoryLinker>().ShowHead(this.RefAccessoryLinker.HeadShown);
            Activate(false);

            // Spawns the disassemble particle on this object at zero offset, with 2.0 as the last
            // argument.
            CharacterSwitcher.Instance.ParticleGen.setParticle(
                CharacterSwitcher.Instance.ParticleGen.getDissassemble(),
                this.mRefGO,
                new Vector3(0, 0, 0),
                2.0f
            );
        }
    }

    #endregion

    #region state updates --------------------------------------------------------------------------------------------------
	
    /// <summary>
    /// Marks the zombie busy and plays the assembled animation. State_assembled clears isInAction
    /// when it finishes.
    /// </summary>
    public void Assembled()
    {
        this.isInAction = true;
        SM.SetState(STATE_ASSEMBLED, StateMachine.AnimationMode.Play);
    }

    /// <summary>
    /// Starts the victory sequence unless isInAction is set. This covers lever and assembled
    /// animations, and also an earlier call, since this method sets isInAction itself.
    /// </summary>
    public void PlayFinal()
    {
        if(!this.isInAction)
        {
            this.HaveWon = true;
            ResourceManager.Instance.AddEndLevelZoom();
            HudManager.Instance.HideButton();
            this.isInAction = true;
            doSetOrientation(sFaceRight);
            CharacterSwitcher.Instance.bBusy = true;
            // Integer Random.Range excludes the upper bound, so rnd runs from 1 to 6. Each value
            // picks one of the six Idle_Final states.
            int rnd = Random.Range(1, 7);
            //only for intro level:
            if(Scenes.currentLevel == 0){
                // Level 0 always uses the first victory animation.
                rnd = 1;
            }
            switch(rnd)
            {
                case 1:
                    SM.SetState(STATE_IDLE_FINAL_1, StateMachine.AnimationMode.Play);
                    break;
                case 2:
                    SM.SetState(STATE_IDLE_FINAL_2, StateMachine.AnimationMode.Play);
                    break;
                case 3:
                    SM.SetState(STATE_IDLE_FINAL_3, StateMachine.AnimationMode.Play);
                    break;
                case 4:
                    SM.SetState(STATE_IDLE_FINAL_4, StateMachine.AnimationMode.Play);
                    break;
                case 5:
                    SM.SetState(STATE_IDLE_FINAL_5, StateMachine.AnimationMode.Play);
                    break;
                case 6:
                    SM.SetState(STATE_IDLE_FINAL_6, StateMachine.AnimationMode.Play);
                    break;
                case 7:
                    SM.SetState(STATE_ENDING, StateMachine.AnimationMode.Play);
                    break;
            }

            // Records the chosen state so the State_Final_n callbacks can time their sounds
            // against it.
            this.refEndLevelState = this.SM.animationState;
			if(AudioManager.Instance){
				AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_WIN);
			}
            // The level ends 2.5 seconds after the call, whatever the length of the chosen
            // animation.
            Invoke("FinalCallEnd", 2.5f);
        }
    }
    /// <summary>
    /// Shared by every intro handler. While the intro plays, character switching stays blocked and
    /// the level is marked not started. When it stops, the zombie goes idle, switching is released,
    /// and the level is marked started and not ended.
    /// </summary>
    private void State_idle_in_update()
    {
        if (!SM.IsPlaying())
        {
             SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
             
             CharacterSwitcher.Instance.bBusy = false;
             LevelEngine.Instance.IsLevelStarted = true;
             LevelEngine.Instance.IsLevelEnded = false;
        }
        else
        {
            CharacterSwitcher.Instance.bBusy = true;
            LevelEngine.Instance.IsLevelStarted = false;
        }
    }
	
	
    /// <summary>
    /// Keeps isInAction set while a lever animation plays. When it stops, clears the flag and
    /// returns to idle.
    /// </summary>
    private void State_lever_update()
    {
        if (!SM.IsPlaying())
        {
             this.isInAction = false;
             SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
        }
        else
        {
            this.isInAction = true;
        }
    }
	
    /// <summary>
    /// Same pattern as State_lever_update, for the assembled animation started by Assembled.
    /// </summary>
    private void State_assembled()
    {
        if (!SM.IsPlaying())
        {
             this.isInAction = false;
             SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
        }
        else
        {
            this.isInAction = true;
        }
    }

    /// <summary>
    /// Runs when a victory or ending state is entered. Plays a random end-level voice line if an
    /// AudioManager instance exists.
    /// </summary>
    private void State_Final_load()
    {
		if(AudioManager.Instance){
			AudioManager.Instance.PlayRandomVO(AudioManager.SoundID.VO_ZOMBIE_ENDLEVEL, Vector3.zero, 
			                                   AudioManager.SoundCategories.VO_ZOMBIE);
		}
    }

    /// <summary>
    /// Victory 1: each frame it keeps the zombie busy, samples the normalized time and plays a
    /// footstep inside nine windows about 0.01 wide. Bounds are strict, so 0.355 matches the first
    /// window and 0.36 matches none.
    /// </summary>
    private void State_Final_1()
    {
        State_Final();
        this.playSnd = false;
        animNormTime = this.refEndLevelState.normalizedTime;
        // Cues are checked only at normal time scale, so slowed or paused frames play no
        // footsteps.
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.35 && animNormTime < 0.36)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.39 && animNormTime < 0.40)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.43 && animNormTime < 0.44)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.47 && animNormTime < 0.48)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.51 && animNormTime < 0.52)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.56 && animNormTime < 0.57)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.60 && animNormTime < 0.61)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.64 && animNormTime < 0.65)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.68 && animNormTime < 0.69)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
			// Unlike State_Final_load, the cue callbacks use AudioManager.Instance without
			// checking it for null.
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,false,0f);
        }
    }
    /// <summary>
    /// Victory 2: brain-drop sounds in three windows at normal time scale, plus a saw-kill sound
    /// between 0.25 and 0.26.
    /// </summary>
    private void State_Final_2()
    {
        State_Final();
        this.playSnd = false;
        animNormTime = this.refEndLevelState.normalizedTime;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.06 && animNormTime < 0.07)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.15 && animNormTime < 0.16)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.17 && animNormTime < 0.18)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINDROP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,false,0f);
        }
        // This window is checked at any time scale, and the sound goes to the background category
        // instead of zombie movements.
        if (animNormTime > 0.25 && animNormTime < 0.26)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_SAWKILL, AudioManager.SoundCategories.SFX_BG,false,0);
        }
    }
    /// <summary>
    /// Victory 3: six footstep windows at normal time scale, then dismember, idle voice and death
    /// voice cues checked at any time scale.
    /// </summary>
    private void State_Final_3()
    {
        State_Final();
        this.playSnd = false;
        animNormTime = this.refEndLevelState.normalizedTime;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.04 && animNormTime < 0.05)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.1 && animNormTime < 0.11)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.16 && animNormTime < 0.17)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.22 && animNormTime < 0.23)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.28 && animNormTime < 0.29)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.33 && animNormTime < 0.34)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,false,0f);
        }
        if (animNormTime > 0.11 && animNormTime < 0.12)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,false,0f);
        }
        else if (animNormTime > 0.18 && animNormTime < 0.19)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_IDLE, AudioManager.SoundCategories.VO_ZOMBIE,false,0f);
        }
        else if (animNormTime > 0.38 && animNormTime < 0.39)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_DIE, AudioManager.SoundCategories.VO_ZOMBIE,false,0f);
        }
    }

    /// <summary>
    /// Victory 4 checks three separate window groups, each with its own playSnd reset: brain drops,
    /// walk voice lines, and a brain-move sound.
    /// </summary>
    private void State_Final_4()
    {
        State_Final();
        this.animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.02 && animNormTime < 0.03)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.04 && animNormTime < 0.05)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.1 && animNormTime < 0.11)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.12 && animNormTime < 0.13)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINDROP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,false,0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.13 && animNormTime < 0.14)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.22 && animNormTime < 0.23)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.29 && animNormTime < 0.30)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.36 && animNormTime < 0.37)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.42 && animNormTime < 0.43)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.50 && animNormTime < 0.51)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE,false,0f);
        }
        this.playSnd = false;
        // The brain-move windows are wider, 0.03 to 0.04. The sound plays inside them, and
        // StopLoopSFX runs on every other frame, including every frame where the time scale is not
        // 1.
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.14 && animNormTime < 0.17)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.21 && animNormTime < 0.25)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.29 && animNormTime < 0.32)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.36 && animNormTime < 0.39)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.42 && animNormTime < 0.45)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.49 && animNormTime < 0.53)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        else
        {
            AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
        }
    }
    /// <summary>
    /// Victory 5: jump, leg-break voice and dismember sounds play straight from the first chain.
    /// Walk voice lines and footsteps use playSnd groups.
    /// </summary>
    private void State_Final_5()
    {
        State_Final();
        animNormTime = this.refEndLevelState.normalizedTime;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.15 && animNormTime < 0.16)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_JUMP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.16 && animNormTime < 0.17)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_BREAKLEG, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
            }
            else if (animNormTime > 0.27 && animNormTime < 0.28)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.37 && animNormTime < 0.38)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.43 && animNormTime < 0.44)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.48 && animNormTime < 0.49)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.54 && animNormTime < 0.55)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.38 && animNormTime < 0.39)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.45 && animNormTime < 0.46)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.51 && animNormTime < 0.52)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
    }
    /// <summary>
    /// Victory 6: walk voice lines, two leg-break voice windows 0.005 wide, footsteps, then
    /// dismember and brain-drop sounds, all at normal time scale only.
    /// </summary>
    private void State_Final_6()
    {
        State_Final();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.05 && animNormTime < 0.06)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.13 && animNormTime < 0.14)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.57 && animNormTime < 0.575)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.22 && animNormTime < 0.225)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.24 && animNormTime < 0.245)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_BREAKLEG, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.36 && animNormTime < 0.37)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.50 && animNormTime < 0.51)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.55 && animNormTime < 0.56)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.61 && animNormTime < 0.62)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.13 && animNormTime < 0.14)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.41 && animNormTime < 0.42)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINDROP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
    }
    /// <summary>
    /// Called at the top of every victory update, so isInAction and the switcher's busy flag are
    /// set again each frame while the animation runs.
    /// </summary>
    private void State_Final()
    {
        this.isInAction = true;
        CharacterSwitcher.Instance.bBusy = true;
    }
    /// <summary>
    /// Returns to idle once the landing animation that ControlUpdate started has stopped.
    /// </summary>
    public void State_Fall_2_Idle()
    {
        if (!SM.IsPlaying())
        {
             SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
        }
    }

    /// <summary>
    /// Called by name through Invoke from PlayFinal. Reports the level as won to LevelEngine.
    /// </summary>
    private void FinalCallEnd()
    {
        LevelEngine.Instance.EndLevel(true);
    }
    #endregion

    #region Lever floor manipulate function --------------------------------------------------------------------------------
    /// <summary>
    /// Snaps the zombie to the lever's position shifted by +posToGo on x, keeping the lever's y and
    /// z, then plays back-to-front. With the lever at x = 10 and posToGo = 2, the zombie lands at x
    /// = 12.
    /// </summary>
    public void PushLever(GameObject oLever, float posToGo)
    {
        this.isInAction = true;
        vPositionLever = oLever.transform.position;
        vPositionLever.x += posToGo;
        this.transform.position = vPositionLever;
        SM.SetState(STATE_LEVER_BACK_2_FRONT, StateMachine.AnimationMode.Play);
    }
    /// <summary>
    /// Mirror of PushLever. The lever at x = 10 with posToGo = 2 places the zombie at x = 8, then
    /// front-to-back plays. State_lever_update clears isInAction afterwards.
    /// </summary>
    public void PullLever( GameObject oLever, float posToGo )
    {
        this.isInAction = true;
        vPositionLever = oLever.transform.position;
        vPositionLever.x -= posToGo;
        this.transform.position = vPositionLever;
        SM.SetState(STATE_LEVER_FRONT_2_BACK, StateMachine.AnimationMode.Play);
    }
    #endregion

    #region Final particle
    /// <summary>
    /// First ground intro handler. It runs the shared intro update, then fires footsteps, walk
    /// voice lines and two emerge sounds in windows 0.003 to 0.005 wide, at normal time scale only.
    /// </summary>
    public void State_idle_in_ground1()
    {
        this.State_idle_in_update();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.56 && animNormTime < 0.563)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.97 && animNormTime < 0.973)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.41 && animNormTime < 0.413)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.77 && animNormTime < 0.773)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.27 && animNormTime < 0.275)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.86 && animNormTime < 0.865)
            {
                // Sets the volume of the sound object from getSoundByID to 0.3 before the second
                // emerge sound plays.
                AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_ZOMB_OUT).volume=0.3f;
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
    }
    /// <summary>
    /// Second ground intro handler. Same structure as the first, with different windows, plus
    /// dismember, leg-break voice and attach cues.
    /// </summary>
    public void State_idle_in_ground2()
    {
        this.State_idle_in_update();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.8 && animNormTime < 0.803)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.82 && animNormTime < 0.823)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.35 && animNormTime < 0.355)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.89 && animNormTime < 0.895)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.22 && animNormTime < 0.225)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.73 && animNormTime < 0.735)
            {
                // As in the first ground intro, the second emerge sound plays after the sound
                // object's volume is set to 0.3.
                AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_ZOMB_OUT).volume=0.3f;
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.43 && animNormTime < 0.435)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.48 && animNormTime < 0.485)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_BREAKLEG, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
            }
            else if (animNormTime > 0.94 && animNormTime < 0.945)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_ATTACH, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
    }
    /// <summary>
    /// From-the-left intro handler. Two footstep windows and one walk voice line near the end of
    /// the clip, at normal time scale only.
    /// </summary>
    public void State_left_in()
    {
        this.State_idle_in_update();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.74 && animNormTime < 0.75)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.92 && animNormTime < 0.93)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.98 && animNormTime < 0.99)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
            }
        }
    }
    /// <summary>
    /// Drop-in intro handler. Walk voice lines at two windows, then end-level voice, leg-break
    /// voice and attach cues.
    /// </summary>
    public void State_drop_in()
    {
        this.State_idle_in_update();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.53 && animNormTime < 0.54)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.74 && animNormTime < 0.75)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.1 && animNormTime < 0.11)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_ENDLEVEL, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
            }
            else if (animNormTime > 0.28 && animNormTime < 0.29)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_BREAKLEG, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
            }
            else if (animNormTime > 0.86 && animNormTime < 0.865)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_ATTACH, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
        }
    }
    /// <summary>
    /// Chapter-1 intro handler. Footsteps, walk voice lines and emerge sounds like the ground
    /// intros, and it also shows the tutorial once the clip passes 0.89.
    /// </summary>
    public void State_chapter_update()
    {
        this.State_idle_in_update();
        animNormTime = this.refEndLevelState.normalizedTime;
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.65 && animNormTime < 0.652)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.81 && animNormTime < 0.812)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
        }
        this.playSnd = false;
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.59 && animNormTime < 0.595)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.77 && animNormTime < 0.775)
            {
                this.playSnd = true;
            }
            else if (animNormTime > 0.94 && animNormTime < 0.945)
            {
                this.playSnd = true;
            }
        }
        if (this.playSnd)
        {
            AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0f);
        }
        if (Time.timeScale == 1)
        {
            if (animNormTime > 0.49 && animNormTime < 0.495)
            {
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.78 && animNormTime < 0.785)
            {
                AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_ZOMB_OUT).volume=0.3f;
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_OUT, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
            }
            else if (animNormTime > 0.89f && !bShowTuto)
            {
                this.bShowTuto = true;
                HudManager.Instance.ShowTutorial();
            }
        }
    }
    #endregion
}

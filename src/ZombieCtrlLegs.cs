/*
 * Drives the legs-only zombie piece as a physics body. Each ControlUpdate either walks or aims
 * while grounded, plays the fall animation while airborne, or, once a wall contact is registered,
 * pins the body to the wall with a small fixed sliding velocity. The collision callbacks decide
 * wall contact from the first contact normal and the Wall tag on the hit object or its parent, and
 * lostContactWall undoes it. Throw launches a jump, records the horizontal speed that
 * ControlUpdate re-applies during the fast part of the arc, and zeroes friction until
 * OnCollisionStay restores the shared material.
 */
using UnityEngine;

/// <summary>
/// Zombie ctrl legs.
/// </summary>
public class ZombieCtrlLegs : ZombieCtrlBase
{
	#region STATES
		/// <summary>
		/// Of these names, only STATE_JUMP, STATE_WALL_IDLE and STATE_FULL_TO_LEG are registered
		/// with SM in this class's Awake.
		/// </summary>
		private const string	STATE_JUMP 		= "Jump" ;
		private const string	STATE_WALL_2_IDLE 	= "Wall2Idle" ;
		private const string	STATE_WALL_2_JOG 		= "Wall2Jog" ;
		private const string	STATE_WALL_2_RUN 		= "Wall2Run" ;
		private const string	STATE_WALL_DROP 		= "Wall_Drop" ;
		private const string	STATE_WALL_IDLE 		= "Wall_Idle" ;
		private const string	STATE_FULL_TO_LEG 	= "Full2Legs" ;
		private const string	STATE_STOMPER		= "Stomped";
	#endregion
	
	/// <summary>
	/// Start hides this transform, so it must be assigned before Start runs; ReconnectLinker_Follow
	/// moves it with the body.
	/// </summary>
	public 		Transform 	LinkerReconnectRef ;

	//VARIABLE PUBLIC DE REGLAGE 
	public		float		nSpeed = 2f ;
	/// <summary>
	/// Offset added to the body position to place LinkerReconnectRef, e.g. a body at (10, 2, 0)
	/// gives (13.5, 6.5, -5) before the Y clamp.
	/// </summary>
	public		Vector3		vLinkerReconnect_PosAdded = new Vector3 (3.5f, 4.5f, -5f) ;
	
	//VARIABLE PSEUDO PUBLIC DE REGLAGE 
	private 	Vector3		vLinkerReconnect_Pos = new Vector3( ) ;
	
	/// <summary>
	/// Set from contacts[0] just before each detectWallCollision call, which reads its normal.
	/// </summary>
	private ContactPoint	oFirstContact ;
	private bool			bContactWall ;
	/// <summary>
	/// Set when the aim reports a click; while true, grounded walking is skipped and the aim is
	/// updated every frame.
	/// </summary>
	private bool			bDetectJump ;
	/// <summary>
	/// True during a jump; it forces Grounded to false and drag to 0, and is cleared by any
	/// collision enter or by the nJumpStuckPrevent timeout.
	/// </summary>
	private bool			bJump ;
	private Vector3			vWallVelocity = new Vector3();
	string					sContactSide ;
	
	/// <summary>
	/// Counts ControlUpdate frames spent on a wall; once it exceeds nStickCooldownTODO, stickOnWall
	/// runs every frame. OnCollisionEnter sets it to 8, so 8 &gt; 8 fails on the next frame and
	/// re-sticking starts on the frame after.
	/// </summary>
	private int				nStickCooldown ;
	private int				nStickCooldownTODO = 8 ;
	
	/// <summary>
	/// Post-incremented each ControlUpdate while bJump is set; with a limit of 40, the check first
	/// passes when the counter is 41, on the 42nd frame after a reset.
	/// </summary>
	private float			nJumpStuckPrevent = 0 ;
	private float			nJumpStuckPreventToDo = 40 ;
	
	private float			nWallVelocityX ;
	private float			nWallVelocityY ;
	
	/// <summary>
	/// Lets the first grounded frame after a fall only clear the flag, skipping walking and aiming
	/// for that frame.
	/// </summary>
	private bool			wasFalling ;
	
	//VARIABLE PRIVATE
	//----------------------
	
	private Material					sSkin_part1 ;
	/// <summary>
	/// Horizontal velocity of the last Throw, re-imposed by ControlUpdate while the jump is fast
	/// vertically.
	/// </summary>
	private float						nInitVelocityJumpX ;
	private bool						bDynamicFrictionAltered = false ;
	/// <summary>
	/// Shared material captured in Awake, before Throw ever touches collider.material, so it can be
	/// put back later.
	/// </summary>
	private PhysicMaterial				oPhysmat;
	private Vector3 					oJumpVelocity;
	
	//************************************************************
	//	INIT
	//************************************************************	
	protected override void Awake()
	{
		CurrentActive 		= ZombieCtrlBase.ACTIVE_LEG ;
		bContactWall 		= false ;
		bJump				= false ;
		bIsInAir 			= false ;
		oPhysmat			= this.collider.sharedMaterial;
		base.Awake() ;
			
		SM.AddState( STATE_JUMP, WrapMode.Once ) ;
		SM.AddState( STATE_WALL_IDLE, WrapMode.Loop ) ;
		SM.AddState( STATE_FULL_TO_LEG, WrapMode.Once ) ;

		// Both callbacks leave their state once the animation stops playing.
		SM.AddCallback(STATE_JUMP, StateMachine.callback_update, State_jump_update);
		SM.AddCallback(STATE_FULL_TO_LEG, StateMachine.callback_update, State_Full_2_Leg);
		
		
		// In Unity, renderer.material gives this object its own material instance, so the _select
		// values set on selection affect only this zombie.
		sSkin_part1 = transform.Find("ZombieLegs/Zombie_Legs" ).gameObject.renderer.material ;
	}

	public void Start()
	{
		PresentLinker_Reconnect( false ) ;
	}

	//************************************************************
	//	SELECTION 
	//************************************************************
	#region SELECTION
		public override void Selecting( )
		{
			mRefRigidBody.drag 				= 10 ;
			// High drag while selected damps sliding.
			sSkin_part1.SetFloat("_select", 1.0f );
		}
	
		public override void DeSelecting( )
		{
			mRefRigidBody.drag 				= 1 ;
			sSkin_part1.SetFloat("_select", 0.8f );
			// Releasing the selection while on a wall pushes the body sideways toward sSideFace at
			// unit speed. With y at 0, Throw does not reset nJumpStuckPrevent, so the timeout
			// continues from the counter's last value.
			if ( bContactWall )
			{
				bJump = true ;
				if ( sSideFace == sFaceLeft )
				{
					Throw( Vector3.left ) ;
				}
				else
				{
					Throw( Vector3.right ) ;
				}
			}
		}
	#endregion
	//************************************************************
	//	CONTROLLEUR 
	//************************************************************
	protected override void OnDestroy()
	{
		base.OnDestroy();
		bDetectJump 			= false ;
		bJump 					= false ;
		bContactWall			= false ;
		sContactSide 			= string.Empty ;
		vWallVelocity 			= Vector3.zero ;
		nStickCooldown 			= 0 ;
		nStickCooldownTODO 		= 0 ;
		nSpeed 					= 0 ;
		nWallVelocityX 			= 0 ;
		nWallVelocityY 			= 0 ;
		nJumpStuckPrevent 		= 0 ;
		nJumpStuckPreventToDo 	= 0 ;
	}
	public override void ControlUpdate() 
	{
		if ( bContactWall == false )
		{
			if ( Grounded() )
			{
				// The first grounded frame after a fall is spent only clearing wasFalling.
				if(wasFalling){
					wasFalling = false;
				}else{
					// Walking and orientation depend on the tutorial allowing movement; aiming
					// below does not.
					if( DynamicTutorialManager.Instance.canMove() ){
						detectOrientation( false ) ;
						if(bDetectJump == false) {
							detectWalk( nSpeed );
						}
					}
					if( bDetectJump == true )
					{
						CharacterSwitcher.Instance.Aim.Aim( );
					}
				}

			}
			else if ( Falling() )
			{
				wasFalling = true;
				SM.SetState( STATE_FALL, StateMachine.AnimationMode.Crossfade ) ;
			}
		}
		else if ( nStickCooldown++ > nStickCooldownTODO )
		{	
			// Reached only while bContactWall is true, so the body keeps being pinned while it
			// stays on the wall.
			stickOnWall( ) ;
			if ( bDetectJump == true )
			{
				CharacterSwitcher.Instance.Aim.Aim( );
			}
		}

		if ( bJump == true )
		{
			// While |vy| > 3 the x velocity is forced back to the launch value, e.g. a throw of
			// (4, 6, 0) keeps x at 4 during the steep part of the arc.
			if (Mathf.Abs(mRefRigidBody.velocity.y) > 3)
			{
				if (Mathf.Abs(mRefRigidBody.velocity.x) != nInitVelocityJumpX)
				{
					oJumpVelocity.x = nInitVelocityJumpX;
					oJumpVelocity.y = mRefRigidBody.velocity.y;
					oJumpVelocity.z = mRefRigidBody.velocity.z;
					mRefRigidBody.velocity = oJumpVelocity;
				}
			}
			// Timeout that clears bJump even when no collision ends the jump.
			if(nJumpStuckPrevent++ > nJumpStuckPreventToDo)
			{
				bJump = false ;
			}
		}
	}
	
	public override void Throw( Vector3 impulseVector ) 
	{
        SM.SetState(STATE_JUMP, StateMachine.AnimationMode.Play);

		DynamicTutorialManager.Instance.receiveMessage(13);
		// A throw never pushes downward: (3, -2, 0) becomes (3, 0, 0).
		if ( impulseVector.y < 0 )
		{
			impulseVector.y = 0 ;
		}
		mRefRigidBody.velocity = impulseVector ;
		nInitVelocityJumpX = impulseVector.x; 
		mRefRigidBody.drag = 0 ;
		
		// An x of exactly 0 faces left.
		if ( impulseVector.x > 0 )
		{
			doSetOrientation( sFaceRight ) ;
		}
		else
		{
			doSetOrientation( sFaceLeft ) ;
		}
		
		bDetectJump = false ;
		bIsJumping = false ;
		bIsInAir = true;
		
		// Only throws with an upward speed above 2.5 count as a jump for Grounded and the velocity
		// correction in ControlUpdate.
		if ( impulseVector.y > 2.5f )
		{
			bJump = true;
			nJumpStuckPrevent = 0 ;
		}
			
		//phisic material add for stick on wall
		nStickCooldown = 0 ;
		// collider.material returns a per-object instance in Unity, so oPhysmat stays unchanged.
		// bDynamicFrictionAltered tells OnCollisionStay to destroy this instance and put oPhysmat
		// back.
		collider.material.dynamicFriction = 0;
		bDynamicFrictionAltered = true;
		
		CharacterSwitcher.Instance.Aim.showTarget(false);
		
		if(AudioManager.Instance)
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_JUMP,Vector3.zero,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		
	}
	
	public void BlendJump( float blendValue )
	{
		SM.BlendAnimation( STATE_IDLE, STATE_IDLE_BG, blendValue ) ;
	}

	public override void throwPart( string sOrientation )
	{
		// With no orientation, Next(0, 2) returns 0 or 1, so one of the two sides is always
		// picked: x is -2 facing left or 2 facing right.
		if ( sOrientation == null )
		{
			nRandomImpulseNum = nRandomValue.Next( 0, 2 );
			
			if ( nRandomImpulseNum == 0 )
			{
				nRandomImpulseNum 	= -2 ;
				sSideFace 			= sFaceLeft ;
			}
			else if ( nRandomImpulseNum == 1  )
			{
				nRandomImpulseNum 	= 2 ;
				sSideFace 			= sFaceRight ;
			}
		}
		else
		{
			if ( sOrientation == sFaceLeft )
			{
				nRandomImpulseNum = -2 ;
			}
			else
			{
				nRandomImpulseNum = 2 ;
			}
			sSideFace = sOrientation ;
		}
		
		oThrowImpulse.x 			= nRandomImpulseNum ;
		oThrowImpulse.y 			= 1.5f;
		oThrowImpulse.z 			= 0 ;
		
		mRefRigidBody.drag 		= 0 ;
		mRefRigidBody.velocity 	= oThrowImpulse ;
			
		// bMouseDown is set when a touch is active or the mouse position is not the origin.
		if ( Input.touchCount > 0 || Input.mousePosition != Vector3.zero)
			bMouseDown = true;
	}

	public override bool Grounded( )
	{
		// Grounded means |vy| < 0.6 while not jumping. Each call also rewrites drag: 10 when
		// grounded, 1 when airborne, 0 during a jump. For example, vy = -0.3 with bJump false
		// returns true and sets drag to 10. It returns false when there is no rigidbody.
		bIsGrounded = false ;
		if ( mRefRigidBody != null )
		{
			if ( Mathf.Abs(mRefRigidBody.velocity.y) < 0.6f )
			{
				bIsGrounded = true ;
			}
			if ( bJump == true )
			{
				bIsGrounded = false ;
			}
			if ( bIsGrounded == true && mRefRigidBody != null )
			{
				mRefRigidBody.drag = 10 ;
			}
			else if ( mRefRigidBody != null && bJump == false )
			{
				mRefRigidBody.drag = 1 ;
			}
			else if ( mRefRigidBody != null && bJump == true )
			{
				mRefRigidBody.drag = 0 ;
			}
	
		}
		return( bIsGrounded ) ;
	}
	
	//************************************************************
	//	RAGDOLL 
	//************************************************************
	#region RAGDOLL
		public override void setRagdoll( GameObject hittedRef, bool bAttach )
		{
			// The ragdoll is spawned at most once. The hips are thrown away from the hitter, e.g.
			// a hitter on the right gives (-30, 30, 0); a null hitter gives no push.
			if ( bHaveRagdoll == false )
			{
				bHaveRagdoll = true ;
				Activate( false ) ;
				RagdollRefBody	 = ( GameObject ) Instantiate( Resources.Load( "Prefabs/ZombieLegsRagdoll" ), mRefTr.position, mRefTr.rotation ) ;
				GameObject ragg  = RagdollRefBody.transform.Find("j_hips").gameObject;
				if ( hittedRef != null )
				{
					if ( hittedRef.transform.position.x > mRefTr.position.x )
					{
						ragg.rigidbody.velocity 		= new Vector3( -30, 30, 0 );
					}
					else
					{
						ragg.rigidbody.velocity 		= new Vector3( 30, 30,0 ) ;
					}
				}
		    	
		    	// The spawned ragdoll receives this body's RagdollPartLinker as its template.
		    	RagdollPartLinker oTemplateLinker = mRefGO.GetComponent<RagdollPartLinker>();
				RagdollPartLinker oRagdoll_Body = RagdollRefBody.GetComponent<RagdollPartLinker>();  
				oRagdoll_Body.setRagdollTemplate( oTemplateLinker ); 
				RagdollRefBody.GetComponent<AccessoryLinker>().OnActivate();
	    		CharacterSwitcher.Instance.ParticleGen.setParticle(CharacterSwitcher.Instance.ParticleGen.getDissassemble(), mRefGO, new Vector3(0.0f, 0.0f, 0.0f), 1f);
			}
		}
	#endregion
	//************************************************************
	//	JUMP 
	//************************************************************
	#region JUMP
		public void DetectJump(  )
		{		
			
			// The aim is anchored at the body's screen position; Throw later clears both flags set
			// here.
			CharacterSwitcher.Instance.Aim.SetInitialPosition( mainCamera.WorldToScreenPoint( mRefTr.position ), mRefTr.position, this );
			
			if ( CharacterSwitcher.Instance.Aim.DetectClick() )
			{
				bDetectJump = true ;
				bIsJumping = true;
			}
		}

		public void PrepareToJump()
		{
		}
	#endregion
	
	//************************************************************
	//	GESTION DES COLLISIONS
	//************************************************************
	#region COLLISION
		private void lostContactWall()
		{
			// Gravity, animation and the slide sound are only restored when a wall contact
			// existed; the aim reset below happens on every call.
			if ( bContactWall )
			{
				mRefRigidBody.useGravity = true ;
				if ( Grounded( ) )
				{
					SM.SetState( STATE_IDLE, StateMachine.AnimationMode.Crossfade ) ;
				}
				else
				{
					SM.SetState( STATE_FALL, StateMachine.AnimationMode.Crossfade ) ;
				}
				
				if(AudioManager.Instance)
					AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_SLIDE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
	
			bDetectJump = false ;
			if ( CharacterSwitcher.Instance.Aim )
			{
				CharacterSwitcher.Instance.Aim.showTarget( false ) ;
			}
			bContactWall = false ;
			
		}
	
		private void detectWallCollision( Collision collision )
		{
			bool bWallDetect = false ;
			// A collider counts as a wall when it or its direct parent carries the Wall tag.
			if ( collision.gameObject.transform.parent != null )
			{
				if ( collision.gameObject.transform.parent.gameObject.tag == Tag.TagName.Wall.ToString() )
				{
					bWallDetect = true ;
				}
			}
			if ( collision.gameObject.tag == Tag.TagName.Wall.ToString() )
			{
				bWallDetect = true ;
			}
			
			if ( bWallDetect == true )
			{
		    	// Detection mur horizontal
				if ( Mathf.Abs( oFirstContact.normal.x ) > 0.9f )
				{
					if ( Mathf.Abs( oFirstContact.normal.y ) < 0.5f  )
					{
						bContactWall = true ;
						mRefRigidBody.useGravity = false ;
						// The wall side comes from the collider's transform position, not from the
						// contact point.
						if ( collision.transform.position.x >  mRefTr.position.x )
						{
							sContactSide = sFaceRight ;
						}
						else
						{
							sContactSide = sFaceLeft ;
						}
						SM.SetState( STATE_WALL_IDLE, StateMachine.AnimationMode.Crossfade ) ;
						
						if(AudioManager.Instance)
							AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_SLIDE,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS,true,0.0f);
						
						return ;
					}
				}
				
				// A wall-tagged surface that is not vertical ends the contact.
				lostContactWall() ;
			}

			else if ( bContactWall == true )
			{
				// Touching a non-wall object while on a wall also ends the contact.
				lostContactWall() ;
			}
		}
	
		public override void OnCollisionEnter( Collision mCollision )
		{
			base.OnCollisionEnter( mCollision ) ;
			
			if(!bIsDead)
			{	
				DynamicTutorialManager.Instance.receiveMessage(6);
				
				// Any collision cancels the jump, ending the x correction in ControlUpdate.
				bJump = false ;
	
				if ( bIsInAir == true )
				{
	
					// Only an upward-facing contact (normal.y > 0.5) counts as landing.
					if ( mCollision.contacts[ 0 ].normal.y > 0.5f )
					{
						bIsInAir = false ;
					}
				}
				oFirstContact = mCollision.contacts[ 0 ];
				detectWallCollision( mCollision ) ;
				
				if ( bContactWall == true  )
				{
					stickOnWall( ) ;
					nStickCooldown = nStickCooldownTODO ;
				}
			}
		}
	
		/// <summary>
		/// Wall contact is only rechecked here while it holds, so a new wall is picked up in
		/// OnCollisionEnter.
		/// </summary>
		public override void OnCollisionStay( Collision mCollision )
		{
			base.OnCollisionStay( mCollision ) ;
			
			if(!bIsDead)
			{
				if ( bContactWall == true )
				{
					oFirstContact = mCollision.contacts[ 0 ];
					detectWallCollision( mCollision ) ;
				}
				
				if(bDynamicFrictionAltered)
				{
					// The friction instance is replaced once the body stops rising.
					if(mRefRigidBody.velocity.y <= 0)
					{
						bDynamicFrictionAltered = false;
						Destroy(collider.material);
						collider.material = oPhysmat;
					}
				}
				if ( bIsInAir == true )
				{
	
					if ( mCollision.contacts[ 0 ].normal.y > 0.5f )
					{
						if ( mRefRigidBody.velocity.y <= 0 )
						{
							bIsInAir = false ;
						}
					}
				}	
			}
		}
	
		public override void OnCollisionExit( Collision mCollision )
		{
			base.OnCollisionExit( mCollision ) ;
			
			if(!bIsDead)
			{
				// Any collision exit drops wall contact, even if another collider is still
				// touching.
				lostContactWall() ;
			}
		}
	#endregion
	//************************************************************
	//	STICK WALL 
	//************************************************************
	private void stickOnWall( )
	{
		if ( bContactWall == true )
		{
			// The body faces away from the wall and is held at 0.3 toward it and 0.4 downward: a
			// wall on the right gives (0.3, -0.4, 0). Gravity is off during wall contact, so this
			// speed stays constant.
			if ( sContactSide == sFaceRight )
			{
				doSetOrientation( sFaceLeft ) ;
				nWallVelocityX = 0.3f;
			}
			else if ( sContactSide == sFaceLeft )
			{
				doSetOrientation( sFaceRight ) ;
				nWallVelocityX = -0.3f;
			}
			
			nWallVelocityY = -0.4f;
			vWallVelocity.x = nWallVelocityX ;
			vWallVelocity.y = nWallVelocityY ;
			
			mRefRigidBody.velocity = vWallVelocity;
		}
	}
	
	//************************************************************
	//	ACTIVE_UPDATE 
	//************************************************************
	public override void ActiveUpdate() 
	{
		base.ActiveUpdate() ;
		
		// A released piece that has landed but is still in the fall animation is returned to idle.
		if ( bIsSelected == false && Grounded( ) && SM.animationState.name == STATE_FALL )
		{
			SetIdle() ;
		}
	}
		
	//************************************************************
	//	LINKER 
	//************************************************************
	#region LINKER
		public override void ReconnectLinker_Follow( )
		{
			vLinkerReconnect_Pos.x = mRefTr.position.x +  vLinkerReconnect_PosAdded.x ;
			vLinkerReconnect_Pos.y = mRefTr.position.y +  vLinkerReconnect_PosAdded.y ;
			vLinkerReconnect_Pos.z = mRefTr.position.z +  vLinkerReconnect_PosAdded.z ;
	
			// The linker's height is capped at the switcher's maximum.
			if ( vLinkerReconnect_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y )
			{
				vLinkerReconnect_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y ;
			}
			
			LinkerReconnectRef.position = vLinkerReconnect_Pos ;
		}
	
		public void PresentLinker_Reconnect( bool bShow )
		{
			// The position is only refreshed when showing.
			LinkerReconnectRef.gameObject.SetActiveRecursively( bShow ) ;
			if ( bShow == true )
			{
				ReconnectLinker_Follow( ) ;
			}
		}
	#endregion
	
	//************************************************************
	//	STATE MACHINE
	//************************************************************

	private void	State_jump_update()
	{
		if ( !SM.IsPlaying() )
		{
			SetIdle() ;
		}
	}
		/// <summary>
		/// Each of these helpers switches to its target state once the current animation stops
		/// playing.
		/// </summary>
		private void	State_Jump_2_Idle()
		{
			if ( !SM.IsPlaying() )
			{
				SM.SetState( STATE_IDLE, StateMachine.AnimationMode.Play ) ;
			}
		}
		private void	State_Jump_2_Jog()
		{
			if ( !SM.IsPlaying() )
			{
				SM.SetState( STATE_JOG, StateMachine.AnimationMode.Play ) ;
			}
		}

		private void	State_Jump_2_Run()
		{
			if ( !SM.IsPlaying() )
			{
				SM.SetState( STATE_RUN, StateMachine.AnimationMode.Play ) ;
			}
		}
	
		private void	State_Jump_2_Wall()
		{
			if ( !SM.IsPlaying() )
			{
				SM.SetState( STATE_WALL_IDLE, StateMachine.AnimationMode.Play ) ;
			}
		}

		private void	State_Full_2_Leg()
		{
			if ( !SM.IsPlaying() )
			{
				// This ends the action that DetachAnim started.
				isInAction = false ;
				SM.SetState( STATE_IDLE, StateMachine.AnimationMode.Play ) ;
			}
		}
		public bool		WallStick()
		{
			return bContactWall ;
		}
	
		public void		DetachAnim()
		{
			isInAction = true ;
			Stop() ;
			SM.SetState( STATE_FULL_TO_LEG, StateMachine.AnimationMode.Play ) ;
		}
	
}

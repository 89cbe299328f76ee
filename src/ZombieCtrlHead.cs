/*
 * Moves a head piece by device tilt and plays its movement and drop sounds. Awake and Selecting
 * turn gravity off so that ControlUpdate can push the body along the tilt direction instead.
 * ControlUpdate also limits speed and keeps the head in the level bounds, and it resets the step
 * state that Update uses to turn the head back upright. Selecting and DeSelecting switch gravity
 * and the looping move sound. The collision callbacks decide when the drop sound plays.
 */
using UnityEngine;

public class ZombieCtrlHead : ZombieCtrlBase
{
	public Transform LinkerTorsoRef;
	public Transform LinkerReconnectRef;
	public float nSpeed=1.5f;
	public Vector3 vLinkerReconnect_PosAdded=new Vector3(3.5f, 4.0f, -5f);
	Vector3 vLinkerReconnect_Pos=new Vector3();
	Vector3 vImpulse=Vector3.zero;
	Vector3 vRoration=new Vector3(0, 0, 0);
	private bool isFindDif=false;
	float dif=0;
	int currentStep=1;
	string rotateDirection=string.Empty;
	Vector3 vDeadImpulse=Vector3.zero;
	int nJustDeselect=0;
	
	
	private   Vector3		mBrainVector	= Vector3.zero;
	private   int			mMaxVelocity	= 15;
	private   Rigidbody		mRigidbody;
	private   float			mTimeBeforeBoost= 5f;
	private   float 		mTimeBeforeBoostDone;
	private   AudioSource	sndMove;
	private   bool			bMakeSound;
	private   int 			nOutFor		=0;
	
	/// <summary>
	/// The head counts as grounded while its vertical speed is under 0.6 in either direction, so
	/// -0.5 is grounded and -0.7 is not.
	/// </summary>
	public override bool Grounded()
	{
		bIsGrounded = false;
		if (Mathf.Abs(mRefRigidBody.velocity.y) < 0.6f)
		{
			bIsGrounded = true;
		}
		return bIsGrounded;
	}

	public override void ControlUpdate()
	{
		// Setting currentStep to 0 restarts the upright rotation in Update on each tick, and
		// nOutFor counts ticks since the last collision began.
		currentStep=0;
		nOutFor++;
		
		isFindDif=false;
		rotateDirection=string.Empty;
		Grounded();
		if(!bIsDead)
		{
			
			Vector3 grav = Vector3.zero;
	
			Vector3 curGrav = Vector3.zero;
			
			// pour rendre plus sensible les sources accélératrices
			float tmpX;
			float tmpY;
			// When the sideways tilt passes 0.5, the x axis gives the downward part instead of z.
			// tmpY is never positive, so after normalizing the force never points up.
			if(Mathf.Abs(Input.acceleration.x)>0.5f)
			{
				tmpX  = -Input.acceleration.y;
				tmpY  = -Mathf.Abs(Input.acceleration.x);
			}
			else
			{
				tmpX  = -Input.acceleration.y;
				tmpY  = -Mathf.Abs(Input.acceleration.z);
			}
			
			
			
			grav.x = tmpX;
			grav.y = tmpY;
			grav.z=0;
			grav.Normalize();
			
			// The unit direction is scaled to the size of world gravity, so (0.6, -0.8) with
			// gravity -9.81 becomes (5.886, -7.848).
			curGrav = grav * Mathf.Abs(Physics.gravity.y);
			
			mRigidbody.AddForce(curGrav, ForceMode.Acceleration);
			float tmpNewX = curGrav.x;
			
			// This shares mBrainVector with the speed limits below.
			if(mRigidbody.velocity.y>-0.01f)				// Empêche le monstre de remonter! Il ne devrait pas le faire si on le pousse horizontalement mais...
			{
				mBrainVector = mRigidbody.velocity;
				mBrainVector.y=-0.01f;
				mRigidbody.velocity=mBrainVector;
			}
			
			
			// Stall check: with curGrav.x at 5.886 the limit is 0.5886. The post-increment
			// compares the old count with 5, so the extra force starts on the seventh stalled tick
			// in a row.
			if(Mathf.Abs(mRigidbody.velocity.x)<(Mathf.Abs(tmpNewX)/10))
			{
				if(mTimeBeforeBoostDone++>mTimeBeforeBoost)
				{
					mRigidbody.AddForce(grav*(Mathf.Abs(Physics.gravity.y)), ForceMode.Acceleration);				// absorbe la perte d'énergie
				}
			}
			else
			{
				mTimeBeforeBoostDone=0;
			}
			
			// Si la vitesse est trop élevée
	        if (Mathf.Abs(mRigidbody.velocity.x) > mMaxVelocity)
	        {
				mBrainVector.y = mRigidbody.velocity.y;
				mBrainVector.z = mRigidbody.velocity.z;
				if(mRigidbody.velocity.x>mMaxVelocity)
					{mBrainVector.x = mMaxVelocity;}
				else
					{mBrainVector.x = -mMaxVelocity;}
			
				mRigidbody.velocity = mBrainVector;
	        }
			// if y velocity
			if (Mathf.Abs(mRigidbody.velocity.y) > mMaxVelocity)
	        {
				mBrainVector.x = mRigidbody.velocity.x;
				mBrainVector.z = mRigidbody.velocity.z;
				if(mRigidbody.velocity.y > mMaxVelocity)
					{mBrainVector.y = mMaxVelocity;}
				else
					{mBrainVector.y = -mMaxVelocity;}
			
				mRigidbody.velocity = mBrainVector;
	        }
			if(sndMove!=null)
			{
				// The volume follows horizontal speed, and the limit above keeps it at 1 or less.
				sndMove.volume = Mathf.Abs(rigidbody.velocity.x/mMaxVelocity);
			}
		}
		
		// This runs for dead heads as well.
		LevelEngine.Instance.StayInBound(mRefTr);
	}
	
	
	
	public void Update()
	{
		// While the head is alive and not selected, x and z velocity are cleared and only y is
		// kept.
		if(!bIsDead && !bIsSelected)
		{
			if(rigidbody.velocity.x!=0)
			{
				vDeadImpulse.x=0;
				vDeadImpulse.z=0;
				vDeadImpulse.y=rigidbody.velocity.y;
				rigidbody.velocity=vDeadImpulse;
			}
		}
		if(!bIsSelected)
		{
			// For the 20 frames that DeSelecting sets, z is also cleared, even when x is already
			// zero.
			if(!bIsDead && nJustDeselect>0)
			{
				vDeadImpulse.x=0;
				vDeadImpulse.z=0;
				vDeadImpulse.y=rigidbody.velocity.y;
				rigidbody.velocity=vDeadImpulse;
				nJustDeselect--;
			}
			
			// Upright rotation runs only while currentStep is below 10; ControlUpdate resets it to
			// 0, and a snap sets it to 20 to end the loop at once.
			if(currentStep<10)
			{
				Debug.Log(currentStep+" et "+transform.eulerAngles.x);
				// A pitch above 180 is a backward tilt. Its step is a tenth of the distance to
				// 360, worked out once per ControlUpdate tick: 330 moves by 3 per frame. Once "up"
				// is chosen it holds until ControlUpdate clears it.
				if(transform.eulerAngles.x>180 || rotateDirection=="up")
				{
					rotateDirection="up";
					if(!isFindDif)
					{
						isFindDif=true;
						dif=(360-transform.eulerAngles.x)/10;
					}
					vRoration=transform.eulerAngles;
					vRoration.x+=dif;
					if(vRoration.x>=0 && vRoration.x <=90)
					{
						vRoration.x=0;
						currentStep=20;
					}
					transform.eulerAngles=vRoration;
					currentStep++;
				}
				else
				{
					rotateDirection="down";
					if(!isFindDif)
					{
						isFindDif=true;
						// Here the step is a tenth of the current pitch, so 40 moves by 4 per
						// frame. A result between 270 and 360 is set to 360 and ends the loop.
						dif=transform.eulerAngles.x/10;
					}
					vRoration=transform.eulerAngles;
					vRoration.x-=dif;
					if(vRoration.x<=360 && vRoration.x>=270)
					{
						vRoration.x=360;
						currentStep=20;
					}
					transform.eulerAngles=vRoration;
					currentStep++;
				}
				
				
	
				
			}
		}
	}

	public override void setRagdoll(GameObject hittedRef, bool bAttach)
	{
		if(hittedRef!=null && rigidbody)
		{
			// The head is thrown away from the hitter, to (-8, 8, 0) if the hitter is on the
			// right. The blood is spawned and the object is turned off even when hittedRef is
			// null.
			if(hittedRef.transform.position.x>mRefTr.position.x)
			{
				rigidbody.velocity=new Vector3(-8,8,0);
			}
			else
			{
				rigidbody.velocity=new Vector3(8,8,0);
			}
		}
		
		Instantiate(mRefBlood, transform.position, transform.localRotation);
		mRefGO.SetActiveRecursively(false);
		
		return;
	}
	
	protected override void Awake()
	{
		CurrentActive	= ZombieCtrlBase.ACTIVE_HEAD;
		mRigidbody		= rigidbody;
		// Gravity is turned off before base.Awake runs.
		mRigidbody.useGravity=false;
		base.Awake();
	}
	
	public void Start()
	{
		PresentLinker_Reconnect(false);
		
		sndMove=AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE);
	}
	
	public override void ActiveUpdate()
	{
		base.ActiveUpdate();
	}
	
	public override void ReconnectLinker_Follow()
	{
		// The linker sits at the head plus the offset, and its height is capped. With the head at
		// y 10 and a maximum of 12, the linker's 14 becomes 12.
		vLinkerReconnect_Pos.x=mRefTr.position.x + vLinkerReconnect_PosAdded.x;
		vLinkerReconnect_Pos.y=mRefTr.position.y + vLinkerReconnect_PosAdded.y;

		
		vLinkerReconnect_Pos.z=mRefTr.position.z + vLinkerReconnect_PosAdded.z;
		
		if(vLinkerReconnect_Pos.y > CharacterSwitcher.Instance.mMAX_LINKER_Y)
			vLinkerReconnect_Pos.y = CharacterSwitcher.Instance.mMAX_LINKER_Y;
		
		LinkerReconnectRef.position=vLinkerReconnect_Pos;
	}
	
	public void PresentLinker_Reconnect(bool bShow)
	{
		LinkerReconnectRef.gameObject.SetActiveRecursively(bShow);
	   
		// The linker is only moved when it is shown.
		if (bShow) ReconnectLinker_Follow();
	}
	
	public override void Selecting()
	{
		mRigidbody.useGravity=false;

		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	public override void DeSelecting()
	{
		// Turning gravity on lets the head fall. The zero velocity together with nJustDeselect
		// keeps it still sideways for 20 Update frames.
		mRigidbody.useGravity=true;
		
		vImpulse=Vector3.zero;
		rigidbody.velocity=vImpulse;
		nJustDeselect=20;

		if(AudioManager.Instance)
		{
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	public override void OnCollisionExit(Collision other)
	{
		// On active le flag ici, pour éviter les multiples "bang" des sons
		bMakeSound=true;
	}
	
	public override void OnCollisionEnter(Collision collision)
	{
		base.OnCollisionEnter(collision);
		// The sound needs contact to have been lost since the last sound and more than 10 ticks
		// since the last collision began. nOutFor resets on every collision, even when no sound
		// plays.
		if(AudioManager.Instance && bIsActive && !bIsDead && bMakeSound && nOutFor>10)
		{
			bMakeSound=false;
			AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ZOMB_BRAINDROP, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
		nOutFor=0;
	}	
}

/*
 * Drives an enemy dog on a 2D plane from FixedUpdate: it patrols along x, turning back at ledges,
 * at obstacles or when stuck, and runs at a target tagged Player once one of two forward raycasts
 * finds it. Each physics step recomputes visibility, an aggressive flag held by a cooldown timer,
 * an obstacle flag set by the collision callbacks and an idle flag, then turns them into a
 * velocity, animation calls and a looping sound. Touching the target kills it through
 * ZombieCtrlBase and stops the step logic, while hazards or a steep box contact call Kill, which
 * swaps the dog for a ragdoll.
 */
using UnityEngine;

public class Dog:  MonoBehaviour {
	public GameObject chainOrigin;
	public GameObject chain;
	private Transform _transform;
	private Rigidbody _rigidbody;
	private GameObject dogModel;
	
	public float maxChainLength = 4f;
	/// <summary>
	/// x is both the length of the forward sight rays and the horizontal range in IsZombieVisible;
	/// y is only the vertical range there.
	/// </summary>
	public Vector2 zombieVisibleDistance = new Vector2(1f,4f);
	public Vector3 patrolDirection = new Vector3(-1,0,0);
	public float patrolVelocity = 1f;
	public float runTowardVelocity = 2f;
	public float idleTime = 2f;
	public float agressiveCooldownTime = 10f;
	public float patrolBoundLeft = -100;
	public float patrolBoundRight = 100;	
	/// <summary>
	/// When false, a SmallBox met head-on in the patrol direction counts as an obstacle rather than
	/// something to push.
	/// </summary>
	public bool mPushBox = true;
	
	private bool collideWithObstacle;
	private bool zombieDead;
	
	//Timers
	private Timer idleTimer = new Timer();
	private Timer agressiveCooldownTimer = new Timer();
	
	//Zombie
	private GameObject zombie;
	private bool isZombieVisible = false;
	
	//Animation states
	private bool agressiveMode = false;
	private bool collision = false;
	private bool idleMode = false;
	
	//Avoid to flip all the time
	private int mTimeFlip = 15;
	/// <summary>
	/// flipPatrolRoute raises mTimeFlip on every call and may only turn once it exceeds this value;
	/// each turn resets it to 0, so turns are at least 17 calls apart.
	/// </summary>
	private int mTimeFlipTODO = 15;
	
	private float speed = 0;
	
	private bool catchingZombie =false;
	private bool patrolLimitReached = false;
   
    private Vector3 direction = new Vector3(0,0,0);
    private Vector3 oldPosition;

    /// <summary>
    /// Counts flipPatrolRoute calls made past the turn gate without moving 0.5 units from
    /// oldPosition; above nTimeStuckDirectionTODO the route turns.
    /// </summary>
    private int nTimeStuckDirection;
    private int nTimeStuckDirectionTODO = 35;

    private RaycastHit hit = new RaycastHit();
    private GameObject _zombie;


    private int dogMask;
    private Anim anim;
    private GameObject ragdoll;

    private bool bWalk;
    private bool bPlayWalkSnd;
    private bool bRun;
    /// <summary>
    /// True while the looping attack sound is running, so it is started once and stopped once.
    /// </summary>
    private bool bRunSndAtPlay;

    private bool mb_isDead;

    private bool bIdle;
    private bool bEatStart;


    private void Awake()
	{
		mTimeFlip = mTimeFlipTODO;
		_transform = transform;
		_rigidbody = rigidbody;
		anim = new Anim();

        nTimeStuckDirection = 0;
        dogModel = _transform.FindChild("Dog").gameObject;
		//Set wrapmode
		dogModel.animation["CatchZombie"].wrapMode = WrapMode.Loop;
		dogModel.animation["Alerted"].wrapMode = WrapMode.Once;
		
		// Alerted, Angry and CatchZombie sit on layer 2 so they take priority over the layer 1
		// Idle, Run and Walk clips in the legacy Animation system.
		dogModel.animation["Alerted"].layer = 2;
		dogModel.animation["Angry"].layer = 2;
		dogModel.animation["CatchZombie"].layer = 2;
		dogModel.animation["Idle"].layer = 1;
		dogModel.animation["Run"].layer = 1;
		dogModel.animation["Walk"].layer = 1;

        bPlayWalkSnd = true;
        bRunSndAtPlay = false;
	}

	
	private void FixedUpdate() {
		
		if(!zombieDead) {
			zombie = getVisibleZombie();
			isZombieVisible = (zombie != null);

            // Moving more than 0.5 units clears the stuck counter and sets a new reference point;
            // Vector2.Distance ignores z.
            if (Vector2.Distance(oldPosition, _transform.position) > .5f) {
				nTimeStuckDirection = 0;
				oldPosition = _transform.position;
			}

			// The value fed to the cooldown timer is true only while the target is visible and
			// anim.play reports false for the Alerted clip.
			agressiveMode = agressiveCooldownTimer.extend((!anim.play(isZombieVisible, dogModel.animation, "Alerted") && isZombieVisible), agressiveCooldownTime);
			collision = isObstacleChainCollision(agressiveMode);
			idleMode = !(idleTimer.cooldown(collision, idleTime));
			speed = 0;
			direction = Vector3.zero;
			
            if (agressiveMode) {
                // Convert.ToInt32 turns the bool into 0 or 1. Without a collision the dog runs at
                // full speed; with one, flipPatrolRoute is called and the dog keeps running only
                // if it returns 1, which also advances its counters.
                speed = System.Convert.ToInt32(!collision || (flipPatrolRoute(false, false) == 1)) * runTowardVelocity;
                // A vertical speed above 1 means the dog is off the ground, so chasing stops until
                // it lands.
                if (Mathf.Abs(_rigidbody.velocity.y) > 1) speed = 0;

				if (isZombieVisible) {
                    direction = (zombie.transform.position - _transform.position).normalized;
				} else {
					// With the target lost but the timer still aggressive, the dog keeps running
					// the way its model faces.
					direction = dogModel.transform.forward;
				}
			}
			else if (!isZombieVisible && !zombieDead) {
                speed = patrolVelocity * System.Convert.ToInt32(!idleMode);
				// No Floor one unit ahead means a ledge, so the dog stops instead of walking off.
				if(!DetectGround())
                    speed = 0;
                // Multiplying by 1 or -1 keeps or reverses patrolDirection, and the result is
                // stored so DetectGround probes the new side.
                direction = patrolDirection = patrolDirection * flipPatrolRoute(idleMode, collision);
                anim.play(true, dogModel.animation, "Walk");
            }
           
            catchingZombie = anim.play(zombieDead, dogModel.animation,"CatchZombie");
			
			if(catchingZombie && AudioManager.Instance){
                if (bRunSndAtPlay == true)
                    AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_DOGATTACK, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_DOGBITES,AudioManager.SoundCategories.SFX_BG);
			}
			
			anim.play(collision && agressiveMode && !zombieDead, dogModel.animation,"Angry");
			anim.play(((collision && !agressiveMode && !isZombieVisible) || (zombieDead && !dogModel.animation.IsPlaying("CatchZombie"))), dogModel.animation,"Idle");

            //Run
            bRun = !collision && agressiveMode && !zombieDead;
			if (bRun && isZombieVisible){
                anim.play(true, dogModel.animation, "Run");
			}

            // The attack loop starts when a target is first seen and stops once none is seen;
            // bRunSndAtPlay keeps this to one start and one stop.
            if (zombie != null)
            {
                if (bRunSndAtPlay == false)
                {
                    bRunSndAtPlay = true;
                    if (AudioManager.Instance)
                        AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_DOGATTACK, AudioManager.SoundCategories.SFX_BG, true);
                }
            }
            else if (bRunSndAtPlay == true)
            {
                if (AudioManager.Instance)
                    AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_DOGATTACK, AudioManager.SoundCategories.SFX_BG);
                bRunSndAtPlay = false;
            }

            ////Walk
            bWalk = !collision && !agressiveMode && !isZombieVisible && !zombieDead;
            if (bWalk == true )
            {
                anim.play(true, dogModel.animation, "Walk");

                if (dogModel.animation.clip.ToString() != "Walk")
                    dogModel.animation.Play("Walk");

                if (bPlayWalkSnd == true)
                {
                    bPlayWalkSnd = false;
                    // bPlayWalkSnd stays false until playIdleSnd runs a second later, so at most
                    // one bark is pending.
                    Invoke("playIdleSnd", 1.0f);
                }
            }


            // Velocity is replaced outright each step, so vertical motion comes from direction.y
            // times speed plus the constant downward force added next.
            _rigidbody.velocity = direction * speed;
			_rigidbody.AddForce( 0, -600.0f, 0 );

			// Only direction.x is used, so the model turns to face +x or -x.
			dogModel.transform.LookAt(_transform.position + new Vector3(direction.x,0,0));
			
			if (chain != null)
			{
				// The chain is kept one unit above the dog each step.
				chain.transform.position = _transform.position+new Vector3(0,1,0);
			}
			
					
		}		
	}
	
	private void OnDestroy(){
		chain = chainOrigin = null;
		_transform = null;
		_rigidbody = null;
		dogModel = null;
		zombie = ragdoll = null;
	}
	
	/// <summary>
	/// Returns 1 to keep the current direction or -1 to turn, and each turn resets the stuck
	/// counter, the reference position and mTimeFlip. Below the gate it returns 1. Past it, it
	/// turns on a missing floor ahead, after more than 35 counted calls without moving, or on a
	/// collision while not idle, checked in that order.
	/// </summary>
	private float flipPatrolRoute(bool idleMode, bool collision) {
		if(mTimeFlip++ > mTimeFlipTODO)
		{
			if(!DetectGround() && !idleMode) {
				nTimeStuckDirection = 0;
                oldPosition = _transform.position;
				mTimeFlip = 0;
                return -1;
			}

			if (!idleMode)
			{
				// nTimeStuckDirection++ > 35 first holds when the counter reads 36, on the 37th
				// counted call without moving.
				if (nTimeStuckDirection++ > nTimeStuckDirectionTODO)
				{
					nTimeStuckDirection = 0;
                    oldPosition = _transform.position;
					mTimeFlip = 0;
                    return -1;
				}
			}

            if(collision && !idleMode) {
                nTimeStuckDirection = 0;
                oldPosition = _transform.position;
                mTimeFlip = 0;
                collideWithObstacle = false;
                return -1;
            }
		}
        return 1;
	}	
	
	private bool DetectGround() {
		bool Ground = false;
		// The ray starts one unit up and patrolDirection.x ahead and reaches 1.5 units down, so it
		// finds floor up to half a unit below the pivot; any hit tagged Floor counts.
		Ray ray = new Ray(new Vector3(_transform.position.x + patrolDirection.x,  _transform.position.y + 1f, _transform.position.z), Vector3.down);
	
		RaycastHit[] hits = Physics.RaycastAll(ray, 1.5F);
		
		foreach(RaycastHit hitt in hits) {
			if(hitt.collider.gameObject.tag == "Floor") Ground = true;
		}
		return Ground;
	}	
	
	/**
	** Check if there is any obstacle on the dog running direction or if the patrol limit is reached
	** @agressiveMode : is the dog running after the zombie ?
	** @return : true or false
	*/
	private bool isObstacleChainCollision(bool agressiveMode) {
		// patrolLimitReached is cleared here, so the result follows collideWithObstacle as set by
		// the collision callbacks.
		patrolLimitReached = false;
		
		return collideWithObstacle || patrolLimitReached;
	}
	
	/**
	** Check if the visible zombie is in the detection area
	** @zombieRef : Zombie game object
	** @return : true or false
	*/
	private bool IsZombieVisible(GameObject zombieRef) {
		// The sign test is negative only when the target lies on the side the model faces: dog at
		// x 0 facing +x with the target at x 3 gives (0 - 3) * 1 = -3.
		return (zombieRef.active &&
                (Mathf.Abs(_transform.position.x - zombieRef.transform.position.x) <= zombieVisibleDistance.x) &&
                ((_transform.position.x - zombieRef.transform.position.x) * dogModel.transform.forward.x < 0) &&
                (Mathf.Abs(_transform.position.y - zombieRef.transform.position.y) <= zombieVisibleDistance.y));
	}
	
	/**
	** Return the visible zombie if there is one
	** @return : game object zombie or null
	*/
	private GameObject getVisibleZombie() {
		_zombie = null;
        // The mask excludes the Dog layer and layer 2, Unity's Ignore Raycast layer, so the dog's
        // own colliders do not block its sight.
        dogMask = 1 << LayerMask.NameToLayer("Dog") | (1 << 2);
        dogMask = ~dogMask;
		
		Debug.DrawLine(_transform.position + new Vector3(0,.1f,0), _transform.position + new Vector3(dogModel.transform.forward.x * zombieVisibleDistance.x,.1f,0), Color.blue, 0.1f);
		if (Physics.Raycast(_transform.position + new Vector3(0,.1f,0), dogModel.transform.forward, out hit, zombieVisibleDistance.x, dogMask) && hit.collider.gameObject.tag == Tag.TagName.Player.ToString() && hit.collider.gameObject.active)
		   _zombie = hit.collider.gameObject;

		Debug.DrawLine(_transform.position + new Vector3(0,1.5f,0), _transform.position + new Vector3(dogModel.transform.forward.x * zombieVisibleDistance.x, 1.5f,0), Color.blue, 0.1f);

		// A second ray at 1.5 units catches taller targets; if both rays hit, this one's result is
		// kept.
		if (Physics.Raycast(_transform.position + new Vector3(0,1.5f,0), dogModel.transform.forward, out hit, zombieVisibleDistance.x, dogMask) && hit.collider.gameObject.tag == Tag.TagName.Player.ToString() && hit.collider.gameObject.active)
			_zombie = hit.collider.gameObject;
		return _zombie;
	}

	private void OnCollisionEnter(Collision other) {
		// mb_isDead and zombieDead block a repeat catch, and nothing happens while the HUD reports
		// a reload.
		if(other.gameObject.tag == Tag.TagName.Player.ToString() && !mb_isDead && !zombieDead && !HudManager.Instance.IsReloading)
		{
			zombieDead = true;
			catchingZombie=anim.play(zombieDead, dogModel.animation,"CatchZombie");

            // Freezing x, z and rotation pins the dog in place for the catch.
            this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            this.rigidbody.freezeRotation = true;
			other.gameObject.GetComponent<ZombieCtrlBase>().KillPlayer("dogbite", gameObject);
			if(catchingZombie && AudioManager.Instance){
                if (bRunSndAtPlay == true)
                    AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_DOGATTACK, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_DOGBITES,AudioManager.SoundCategories.SFX_BG);
			}
		}
		else if(other.gameObject.tag != "Floor" &&  other.gameObject.tag == "SmallBox" && !mPushBox) {
			foreach (ContactPoint contact in other.contacts) {
				// A normal.x beyond 0.8 opposing the patrol sign means the box was met head-on in
				// the direction of travel, not from behind.
				if (contact.normal.x > 0.8f && patrolDirection.x < 0 || contact.normal.x < -0.8f && patrolDirection.x > 0) {
					collideWithObstacle = true;
					break;
				}
			}
		}
		
		if(other.gameObject.tag == Tag.TagName.LargeBox.ToString() || other.gameObject.tag == "SmallBox") {
			// A box contact whose first normal has y below -0.5 kills the dog; this check runs
			// after, and apart from, the branches above.
			if(other.contacts[0].normal.y < -0.5f) {
				Kill();
			}
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.tag == "Pikes" || other.tag == "BearTrap" || other.tag == "CircularSaw" || other.tag == "ChainSaw") {
			if(!zombieDead) {
				Kill();
				
				if(other.tag == "BearTrap"){
					BearTrap bearTrap = other.GetComponent<BearTrap>();
					bearTrap.DeactivateTrap();
				}
			}
		}
	}
	
	public void Kill() {
		// Guarded by zombieDead, so a dog that has caught its target is not killed.
		if(!zombieDead) {
			mb_isDead = true;
			LevelEngine.Instance.KillDog();
			// The live dog is deactivated and replaced by a ragdoll at the same pose, pushed up
			// and spun through its j_body rigidbody.
			gameObject.SetActiveRecursively(false);
			
			ragdoll = (GameObject)Instantiate(Resources.Load("Prefabs/DogRagdoll"), _transform.position, _transform.rotation);
			ragdoll.transform.Find("j_body").gameObject.rigidbody.AddForce(new Vector3(0,1100,0));
			ragdoll.transform.Find("j_body").gameObject.rigidbody.AddTorque(new Vector3(100,100,100));
			
			if(AudioManager.Instance){
                if (bRunSndAtPlay == true)
                {
                    AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_DOGATTACK,AudioManager.SoundCategories.SFX_BG);
                    bRunSndAtPlay = false;
                }
				AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_SPIKES,Vector3.zero, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_DOGHURT,Vector3.zero, AudioManager.SoundCategories.SFX_BG);
			}
		}
	}
	
	private void OnCollisionExit(Collision other) {
		// Leaving any non-Floor contact clears the obstacle flag, even if another obstacle is
		// still touching.
		if(other.gameObject.tag != Tag.TagName.Floor.ToString()) {
			collideWithObstacle = false;
		}
	}

    void playIdleSnd()
    {
        if (!LevelEngine.Instance.IsLevelEnded)
        {
            int rnd = Random.Range(0, 100);
            // Random.Range with ints returns 0 to 99, so values 51 to 99 give a 49 percent chance
            // of a bark.
            if (rnd > 50)
            {
                if (AudioManager.Instance)
                    AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_DOGIDLE, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
            }
            // Re-armed only while the level runs, so no new barks are scheduled after it ends.
            bPlayWalkSnd = true;
        }
    }
}

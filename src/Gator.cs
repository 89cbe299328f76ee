/*
 * Drives an enemy gator on a 2D plane from FixedUpdate: it patrols along x, turns at ledges, at
 * obstacles or when stuck, and charges a target tagged Player found by one forward raycast. Each
 * step turns visibility, an aggressive flag held by a cooldown timer, an obstacle flag from the
 * collision callbacks and an idle flag into velocity, animation and a looping attack sound.
 * Touching the target freezes the gator and kills the target through ZombieCtrlBase, while Pikes
 * or a steep LargeBox contact call Kill, which moves the gator out of the plane once.
 */
using UnityEngine;

public class Gator:  MonoBehaviour {
	private Transform _transform;
	private Rigidbody _rigidbody;
	private GameObject dogModel;

	/// <summary>
	/// x is the sight ray length and the horizontal range; y only bounds the vertical range in
	/// IsZombieVisible.
	/// </summary>
	public Vector2 zombieVisibleDistance = new Vector2(1f,4f);
	public Vector3 patrolDirection = new Vector3(-1,0,0);
	public float patrolVelocity = 1f;
	public float runTowardVelocity = 2f;
	public float idleTime = 2f;
	public float agressiveCooldownTime = 10f;
	public float patrolBoundLeft = -100;
	public float patrolBoundRight = 100;
	
	private bool collideWithObstacle;
	private bool zombieDead;
	private bool isDead;
	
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
	/// flipPatrolRoute may turn only after mTimeFlip exceeds this; a turn resets it to 0, so turns
	/// are at least 17 calls apart.
	/// </summary>
	private int mTimeFlipTODO = 15;
	
	private float speed = 0;
	private bool patrolLimitReached = false;
   
    private Vector3 direction = new Vector3(0,0,0);
    private Vector3 oldPosition;

    /// <summary>
    /// Counts gated flipPatrolRoute calls without moving 0.5 units; above 35 the route turns.
    /// </summary>
    private int nTimeStuckDirection;
    private int nTimeStuckDirectionTODO = 35;

    private RaycastHit hit = new RaycastHit();
    private GameObject _zombie;


    private int dogMask;
    private Anim anim;

    //___SON
    private bool bRun;
    /// <summary>
    /// True while the looping attack sound runs, so it starts and stops once per charge.
    /// </summary>
    private bool bRunSndAtPlay;

	private void Awake()
	{
		_transform = transform;
		_rigidbody = rigidbody;
		anim = new Anim();
        nTimeStuckDirection = 0;
        dogModel = _transform.FindChild("Gator").gameObject;
		//Set wrapmode
		dogModel.animation["CatchZombie"].wrapMode = WrapMode.Once;
		dogModel.animation["Alerted"].wrapMode = WrapMode.Once;

        bRunSndAtPlay = false;
	}

	
	private void FixedUpdate() {
		zombie = getVisibleZombie();
		isZombieVisible = (zombie != null);
		
		// Moving more than 0.5 units resets the stuck counter and the reference point.
		if(Vector3.Distance(oldPosition, _transform.position) > .5f) {
			nTimeStuckDirection = 0;
			oldPosition = _transform.position;
		}

        // The timer is fed true only while the target is visible and anim.play returns false for
        // Alerted.
        agressiveMode = agressiveCooldownTimer.extend((!anim.play(isZombieVisible, dogModel.animation, "Alerted") && isZombieVisible), agressiveCooldownTime);
		collision = isObstacleChainCollision(agressiveMode);
		idleMode = !(idleTimer.cooldown(collision, idleTime));
		speed = 0;
		direction = Vector3.zero;
		
		if(agressiveMode)
		{
            // With no collision the gator charges at full speed; with one, it keeps charging only
            // if flipPatrolRoute returns 1.
            speed = System.Convert.ToInt32(!collision || (flipPatrolRoute(false, false) == 1)) * runTowardVelocity;
			// A vertical speed above 1 means it is airborne, so the charge pauses.
			if(Mathf.Abs(_rigidbody.velocity.y) > 1) speed = 0;

			if(isZombieVisible) {
				direction = (zombie.transform.position - _transform.position).normalized;
			}else {
				// If the target is lost while still aggressive, it keeps going the way the model
				// faces.
				direction = dogModel.transform.forward;
			}
		}
		else if(!isZombieVisible && !zombieDead) {
            speed = patrolVelocity * System.Convert.ToInt32(!idleMode);
			// No Floor ahead stops the patrol at a ledge.
			if(!DetectGround())
                speed = 0;
            // The 1 or -1 from flipPatrolRoute is stored back so later ground probes look in the
            // new direction.
            direction = patrolDirection = patrolDirection * flipPatrolRoute(idleMode, collision);
		}
		
		anim.play(collision && agressiveMode && !zombieDead, dogModel.animation,"Angry");
		// The idle condition here plays Walk, also after a catch once CatchZombie has stopped.
		anim.play(((collision && !agressiveMode && !isZombieVisible) || (zombieDead && !dogModel.animation.IsPlaying("CatchZombie"))), dogModel.animation,"Walk");
		
		//Run
		bRun = !collision && agressiveMode && !zombieDead;
		// The attack loop starts with the charge and stops as soon as bRun turns false.
		if(bRun)
        {
            anim.play(bRun, dogModel.animation,"Run");
            if (bRunSndAtPlay == false)
            {
                bRunSndAtPlay = true;
                if (AudioManager.Instance)
                    AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_CROCATTACK, AudioManager.SoundCategories.SFX_BG, true);
            }
        }
        else if (bRunSndAtPlay == true)
        {
            if (AudioManager.Instance)
                AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CROCATTACK, AudioManager.SoundCategories.SFX_BG);
            bRunSndAtPlay = false;
        }
		
		anim.play(!collision && !agressiveMode && !isZombieVisible && !zombieDead, dogModel.animation,"Walk");
		
        // Velocity is replaced each step; vertical motion is direction.y times speed plus the
        // downward force added next.
        _rigidbody.velocity = direction * speed;
		_rigidbody.AddForce( 0, -600.0f, 0 );

        // Snaps the model to face +x or -x. A zero x keeps the facing it has.
        if (direction.x != 0)
            dogModel.transform.eulerAngles = new Vector3(0, (direction.x > 0) ? 90 : -90, 0);
	}
	
	private void OnDestroy(){
		_transform = null;
		_rigidbody = null;
		dogModel = null;
		zombie = null;
	}
	
	/// <summary>
	/// Returns 1 to keep going or -1 to turn. Past the mTimeFlip gate it turns on a missing floor
	/// ahead, after more than 35 counted calls without moving, or on a collision while not idle,
	/// resetting the counters and the reference position each time.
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
		// The ray starts at pivot height, patrolDirection.x ahead, and reaches 1.5 units down; any
		// hit tagged Floor counts.
		Ray ray = new Ray(new Vector3(_transform.position.x + patrolDirection.x,  _transform.position.y, _transform.position.z), Vector3.down);
	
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
		// patrolLimitReached is cleared first, so the result follows collideWithObstacle.
		patrolLimitReached = false;
		
		return collideWithObstacle || patrolLimitReached;
	}
	
	/**
	** Check if the visible zombie is in the detection area
	** @zombieRef : Zombie game object
	** @return : true or false
	*/
	private bool IsZombieVisible(GameObject zombieRef) {
		// The sign test is negative only for a target on the side the model faces: gator at x 0
		// facing -x with the target at x -2 gives (0 + 2) * -1 = -2.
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
        // Excludes the Gator layer and layer 2, Unity's Ignore Raycast layer, so the gator's own
        // colliders do not block its sight.
        dogMask = 1 << LayerMask.NameToLayer("Gator") | (1 << 2);
        dogMask = ~dogMask;
		
		// One ray from the pivot along the model's forward, reaching as far as
		// zombieVisibleDistance.x.
		if (Physics.Raycast(_transform.position, dogModel.transform.forward, out hit, zombieVisibleDistance.x, dogMask) && hit.collider.gameObject.tag == Tag.TagName.Player.ToString() && hit.collider.gameObject.active)
		   _zombie = hit.collider.gameObject;
		
		return _zombie;
	}

    private void OnCollisionEnter(Collision other) {

		// Any Player contact locks the gator's position and rotation and kills the target.
		if(other.gameObject.tag == Tag.TagName.Player.ToString())
		{
			zombieDead = true;
			_rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            other.gameObject.GetComponent<ZombieCtrlBase>().KillPlayer("gatorbite", gameObject);
		}
		else if(other.gameObject.tag != "Floor" && other.gameObject.tag != "SmallBox") {
			// Anything but Floor or SmallBox can block; a normal.x beyond 0.8 against the patrol
			// sign means the obstacle was met head-on.
			foreach (ContactPoint contact in other.contacts) {
				if (contact.normal.x > 0.8f && patrolDirection.x < 0 || contact.normal.x < -0.8f && patrolDirection.x > 0) {
					collideWithObstacle = true;
					break;
				}
			}
		}
		
		if(other.gameObject.tag == Tag.TagName.LargeBox.ToString()) {
			// A LargeBox whose first contact normal has y below -0.5 kills the gator.
			if(other.contacts[0].normal.y < -0.5f) {
				Kill();
			}
		}
	}
	
	private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == Tag.TagName.Pikes.ToString())
        {
            Kill();
		}
	}

    public void Kill()
    {
        // isDead makes Kill run only once.
        if (isDead) return;
        isDead = true;
        LevelEngine.Instance.KillDog();

        Vector3 pos = transform.position;
        // z = -25 moves the gator out of the gameplay plane instead of destroying it.
        pos.z = -25f;

        transform.position = pos;
		
		if(AudioManager.Instance){
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_CROCDIE,Vector3.zero, AudioManager.SoundCategories.SFX_BG);
		}
	}
	
	private void OnCollisionExit(Collision other) {
		// Leaving any non-Floor contact clears the obstacle flag.
		if(other.gameObject.tag != Tag.TagName.Floor.ToString()) {
			collideWithObstacle = false;
		}
	}
}

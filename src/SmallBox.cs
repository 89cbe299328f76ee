/*
 * Keeps a pushable crate falling straight down and plays its slide and landing sounds. FixedUpdate
 * turns upward velocity into a downward impulse, pins the crate while it falls fast, and records
 * whether x moved. LateUpdate starts or stops the looping slide sound whenever that flag changes.
 * BoxStuck pins the crate permanently, and Explode replaces it with an effect.
 */
using UnityEngine;

public class SmallBox : MonoBehaviour
{
	private const string playerTag = "Player";
	
	public GameObject refFX;
	private Vector3 vImpulse = new Vector3(0, 0, 0);
	private GameObject oFX;
	
	private float nPrevPos;
	
	private bool bPlaySlideSnd;
	private bool bSlideSndAtPlay;
	
	private AudioSource sndSlide;

	private bool bBoxStuck;
	
	private bool bBoxXLock;
	
	public bool mb_isTotallyFix;
	
	public bool bHavePlaySnd = true;
	public bool bExplodeToLarger = true;
	
	// Use this for initialization
	public void Awake()
	{
		nPrevPos = transform.position.x;
		bPlaySlideSnd = false;
		bSlideSndAtPlay = false;
	}
	
	public void Start()
	{
        // AudioManager.Instance must exist at Start, and sndSlide is then read every LateUpdate.
        sndSlide = AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_CRATESLIDE);
	}
	
	public void OnDestroy()
	{
		refFX = null;
		oFX = null;
		sndSlide = null;
	}
	
	public void Push(GameObject _refGO, string _tagName, float _impulse)
	{
		switch(_tagName)
		{
			case playerTag:
				
				break;
		}
	}
	
	public void FixedUpdate()
	{
		// A totally fixed crate skips all of this, so bPlaySlideSnd keeps its last value.
		if (mb_isTotallyFix == false)
		{
			if (rigidbody.velocity.y > 0)
			{
				// Velocity is zeroed before the impulse of -5, so the new downward speed is 5
				// divided by the mass.
				vImpulse.y = -5;
				rigidbody.velocity = Vector3.zero;
				rigidbody.AddForce(vImpulse, ForceMode.Impulse);
			}
		
			// While falling at 5 or faster, horizontal velocity is dropped every step. bBoxXLock
			// makes the constraints be reapplied once the fall slows, unless BoxStuck has taken
			// over.
			if (rigidbody.velocity.y <= -5.0f)
			{
				rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
				if (!bBoxStuck)
				{
					rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
					rigidbody.freezeRotation = true;
				}
			
				bBoxXLock = true;
			}
			else if (!bBoxStuck && bBoxXLock)
			{
				bBoxXLock = false;
				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
				rigidbody.freezeRotation = true;
			}
			
			if (transform.position.x != nPrevPos)
			{
				nPrevPos = transform.position.x;
				bPlaySlideSnd = true;		
			}
			else 
			{
				bPlaySlideSnd = false;	
			}
		}
	}
	
	public void LateUpdate()
	{
		playSlideSnd();
	}
		
	public void BoxStuck()
	{
		bBoxStuck = true;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		rigidbody.freezeRotation = true;
		
        if (AudioManager.Instance)
        {
            AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
        }
	}
	
	public void Explode()
	{
		oFX = Instantiate(refFX, transform.position, Quaternion.identity) as GameObject;
		
        if (AudioManager.Instance)
        {
            AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
        }

		Destroy(oFX, 1.5f);
		Destroy(gameObject);
	}
	
	private void playSlideSnd()
	{
		if (LevelEngine.Instance.IsLevelStarted)
		{
			if (!bSlideSndAtPlay && bPlaySlideSnd)
			{
				bSlideSndAtPlay = true;
				if (!sndSlide.isPlaying)
				{
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
                    }
				}
			}
			else if (bSlideSndAtPlay && !bPlaySlideSnd)
			{
				bSlideSndAtPlay = false;
                if (AudioManager.Instance)
                {
                    AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
                }
			}
			
			// The loop may keep running while nearly still: volume is 0.5 only when the absolute x
			// velocity is at least 0.2, and 0 otherwise.
			if (Mathf.Abs(rigidbody.velocity.x) >= 0.2f && bSlideSndAtPlay)
			{
				sndSlide.volume = 0.5f;
			}
			else
			{
				sndSlide.volume = 0;
			}
		}
		// Whenever the slide sound is silent, the one-shot floor-hit sound is re-armed.
		if(sndSlide.isPlaying == false)
		{
			bHavePlaySnd = false;	
		}
	}
	
	public void OnCollisionExit()
	{
	}
	
	public void OnCollisionEnter(Collision oColl)
	{
		if (!bHavePlaySnd && LevelEngine.Instance.IsLevelStarted)
		{
			bHavePlaySnd = true;
			if (oColl.gameObject.name == "Floor")
			{
                if (AudioManager.Instance)
                {
                    AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_CRATEHITFLOOR, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
                }
			}
		}
		if(bExplodeToLarger)
		{
			if(oColl.gameObject.tag == "LargeBox")
			{
				// With bExplodeToLarger set, a LargeBox-tagged contact with normal y at most -0.5
				// destroys this crate.
				if (oColl.contacts[0].normal.y <= -0.5f)
				{
					Explode();
				}
			}
		}
	}
}

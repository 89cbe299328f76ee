/*
 * Moves a stomper along its local Y axis through a repeating cycle: it falls under gravity, rests
 * on the ground for waitingDownTime, rises at ascendingSpeed, rests at maxHeight for
 * waitingUpTime, then falls again. Update advances the cycle only while activated and the level
 * mechanics aren't stopped, and writes localPosition as (0, pY, 0). Activate and Desactivate can
 * be invoked by name from a Switch; they pause the wait timers and the rising loop sound, and
 * start them again. Collisions during the fall kill or explode what lies underneath.
 */
using UnityEngine;

public class Stomper : MonoBehaviour
{
	private const float minHeight = 0;
	public PackedSprite blingFX;
	
	public enum StomperState
	{
		Falling,
		WaitingDown,
		Ascending,
		WaitingUp
	}
	
	public float maxHeight = 1;
	public float gravityAcceleration = -1;
	public float reboundSpeedThreshold = 0.01f;
	public float impulseRatio = 0.2f;
	public float ascendingSpeed = 1;
	public StomperState state = StomperState.Ascending;
	public float waitingUpTime = 1;
	public float waitingDownTime = 1;
	public bool startUp = true;
	public bool activateOnStart  = true;
	private Timer timerWaitDown = new Timer();
	private Timer timerWaitUp = new Timer();
	
	private bool isBling = false;
	private Transform _transform;
	
	/// <summary>
	/// vY is the fall speed and changes only while Falling; pY is the height written to the
	/// transform.
	/// </summary>
	private float vY = 0;
	private float pY = 0;
	private bool touchesGround = false;
	
	private bool bHitSndPlayed = false;
	
	private bool activated = true;
	
	/// <summary>
	/// True while the rising loop sound is not playing, so Activate and Desactivate only restart or
	/// stop a loop that was running.
	/// </summary>
	private bool bUpSndEndPlaying = true;
	
	public void Activate()
	{
		if( timerWaitUp.elapsedTime > 0 )
			timerWaitUp.start();
		if( timerWaitDown.elapsedTime > 0 )
			timerWaitDown.start();
		activated = true;
		
		if(AudioManager.Instance && !LevelEngine.Instance.IsLevelOver && !bUpSndEndPlaying )
			AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
	}
	
	public void Desactivate()
	{
		if( timerWaitUp.isRunning() )
			timerWaitUp.pause();
		if( timerWaitDown.isRunning() )
			timerWaitDown.pause();
		activated = false;
		
		if(AudioManager.Instance && !bUpSndEndPlaying && !LevelEngine.Instance.IsLevelOver)
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
	}
	
	void Awake()
	{
		_transform = transform;
		if(startUp)
		{
			pY = maxHeight;
			state = StomperState.Falling;
		}
		else
		{
			pY = minHeight;
			state = StomperState.Ascending;
		}
		
		activated = activateOnStart;
		// Integer Random.Range excludes its upper bound, so the counter starts between 0 and 8,
		// spreading several stompers' distance checks over different frames.
		checkBling = Random.Range(0, checkBlingTODO-1);
	}
	
	private Vector3 oPosition = Vector3.zero;
	private int checkBling = 10;
	private int checkBlingTODO = 10;
	void Update()
	{
		if(!isBling)
		{
			// The post-increment compares the old value, so after a reset to 0 the check runs
			// every 12th frame; once isBling is set it never runs again.
			if( checkBling++ > checkBlingTODO )
			{
				checkBling = 0;
				if((CharacterSwitcher.Instance.getActivePart() != null) && (Vector2.Distance(CharacterSwitcher.Instance.getActiveZombie().mRefTr.position, _transform.position) <= 5.0f ) )
				{
					ActivateBling();
				}
			}
		}
		
		if(activated && !LevelEngine.Instance.StopMechanic)
		{
			switch(state)
			{
			case StomperState.Falling:
				// A landing needs a downward or near-zero speed; the stomper then snaps to
				// minHeight and switches to WaitingDown.
				if(pY <= minHeight)
				{
					if(!touchesGround)
						touchesGround = true;
					//avoid infinit loop
					if(Mathf.Abs(vY) < 0.01f || vY < 0)
					{
						state = StomperState.WaitingDown;
						pY = minHeight;
						vY = 0;
					}
					CameraSeeker.Instance.StartCameraShake(5.0f);
				}
				// The hit sound plays once per fall, as soon as pY is within 1 unit of the ground;
				// bHitSndPlayed is cleared only when WaitingUp ends.
				if( pY <= minHeight + 1 )
				{
					if(!bHitSndPlayed && AudioManager.Instance && !LevelEngine.Instance.IsLevelEnded)
					{
						bHitSndPlayed = true;
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_STOMPERHIT, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
					}
				}
				else if(pY > minHeight)
					touchesGround = false;
				break;
			case StomperState.WaitingDown:
				// start() is called every frame, and its result is compared with waitingDownTime.
				if(timerWaitDown.start() >= waitingDownTime)
				{
					state = StomperState.Ascending;
					timerWaitDown.stop();
					if(AudioManager.Instance && !LevelEngine.Instance.IsLevelEnded)
					{
						bUpSndEndPlaying = false;
						AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
					}
				}
				break;
			case StomperState.Ascending:
				pY += ascendingSpeed * Time.deltaTime;
				// The loop starts on the first Ascending frame and stops at maxHeight.
				if(AudioManager.Instance && bUpSndEndPlaying && !LevelEngine.Instance.IsLevelOver)
				{
					bUpSndEndPlaying = false;
					AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
				}
				if(pY >= maxHeight)
				{
					state = StomperState.WaitingUp;
					pY = maxHeight;
					vY = 0;
					
					if(AudioManager.Instance && !LevelEngine.Instance.IsLevelOver)
					{
						bUpSndEndPlaying = true;
						AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
					}
				}
				break;
			case StomperState.WaitingUp:
				if(timerWaitUp.start() >= waitingUpTime)
				{
					state = StomperState.Falling;
					timerWaitUp.stop();
					
					if(AudioManager.Instance && !LevelEngine.Instance.IsLevelEnded)
					{
						bHitSndPlayed = false;
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_STOMPERDOWN, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
					}
				}
				break;
			default:break;
			}
			// Gravity is applied only while Falling, velocity first and then position: with
			// gravityAcceleration -1 and a 0.02 s frame, vY goes from 0 to -0.02 and pY drops by
			// 0.0004. The landing frame has already switched to WaitingDown, so it adds no
			// movement.
			if( state != StomperState.WaitingUp && state != StomperState.WaitingDown && state != StomperState.Ascending )
			{
				vY += gravityAcceleration * Time.deltaTime;
				pY += vY * Time.deltaTime;
			}

			// Set position
			oPosition.y = pY;
			_transform.localPosition = oPosition;
		}
		if(LevelEngine.Instance.IsLevelOver && AudioManager.Instance)
		{
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_STOMPERUP, AudioManager.SoundCategories.SFX_BG);
			AudioManager.Instance.StopAllLoopSFX();
		}
	}
	
	void OnDestroy()
	{
		blingFX = null;
		_transform = null;
	}
	
	/// <summary>
	/// Forces an immediate landing. Switch calls it when a stomper enters its trigger, so the
	/// stomper stops at the button and doesn't sink below it.
	/// </summary>
	public void Grounded()
	{
		state = StomperState.WaitingDown;
		pY = minHeight;
		vY = 0;
		
		oPosition.y = pY;
		_transform.localPosition = oPosition;
	}
	
	#region KillingOtherObjects
	
	
	void OnCollisionEnter( Collision other )
	{
		// Every branch needs the first contact normal to point mostly up (y above 0.8) and the
		// stomper to be Falling. The player must also be grounded, and the stomper activated.
		if( other.gameObject.tag == "Player" )
		{
			//if it's in the middle kill it
			if( other.contacts[0].normal.y > 0.8f && state == StomperState.Falling && activated && !other.gameObject.GetComponent<ZombieCtrlBase>().bIsInAir)
				other.gameObject.GetComponent<ZombieCtrlBase>().KillPlayer("stomper", gameObject);
		}
		else if( other.gameObject.tag == Tag.TagName.Dog.ToString() )
		{
			if( other.contacts[0].normal.y > 0.8f && state == StomperState.Falling )
			{
				if(other.gameObject.GetComponent<Dog>())
					other.gameObject.GetComponent<Dog>().Kill();
				if(other.gameObject.GetComponent<Gator>())
				{
					other.gameObject.GetComponent<Gator>().Kill();
				}
			}
		}
		else if( other.gameObject.tag == Tag.TagName.SmallBox.ToString() )
		{
			if( other.contacts[0].normal.y > 0.8f && state == StomperState.Falling && other.gameObject.GetComponent<SmallBox>())
				other.gameObject.GetComponent<SmallBox>().Explode();
		}
		else if( other.gameObject.tag == Tag.TagName.LargeBox.ToString() )
		{
			if( other.contacts[0].normal.y > 0.8f && state == StomperState.Falling && other.gameObject.GetComponent<LargeBox>())
				other.gameObject.GetComponent<LargeBox>().Explode();
		}
	}
	
	void OnCollisionStay(Collision other)
	{
		// The player check repeats on each physics step of contact, so the kill also happens if
		// the conditions become true after the first touch.
		if(other.gameObject.tag == "Player" && other.contacts.Length > 0)
		{
			//if it's in the middle kill it
			if( other.contacts[0].normal.y > 0.8f && state == StomperState.Falling && activated && !other.gameObject.GetComponent<ZombieCtrlBase>().bIsInAir)
				other.gameObject.GetComponent<ZombieCtrlBase>().KillPlayer("stomper", gameObject);
		}
	}
	
	#endregion KillingOtherObjects
	
	/// <summary>
	/// isBling is never cleared, so the effect plays at most once per stomper.
	/// </summary>
	private void ActivateBling()
	{
		isBling = true;
		if(blingFX != null)
		{
			blingFX.PlayAnim(0);
		}
	}
}

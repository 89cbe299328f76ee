/*
 * Turns a saw toward the nearest zombie inside its trigger and lets it idle otherwise. Trigger
 * enter and exit keep aToAim and isPlayerInRange in step and swap the idle and revving loop
 * sounds. LateUpdate picks the active target closest to the aim object, SetAngle turns that into a
 * clamped target angle, and GoToAngle steps the saw's local x rotation toward it by half a degree
 * per frame. With nobody in range the target is 360, which returns the blade to rest. Update plays
 * a glint sprite once, when the active zombie is within 5 units.
 */
using UnityEngine;

// Behavior of chain saw
public class ChainSaw : MonoBehaviour
{
	public PackedSprite blingFX;

	private bool isBling;

	public float MinAngle = 225;
	public float MaxAngle = 315;
	public GameObject chainSaw;
	public GameObject aim;
	public GameObject animContainer;

	private bool isPlayerInRange = false;
	private StateMachine SM;
	
	// For smart aim
	System.Collections.Generic.List<GameObject> aToAim = new  System.Collections.Generic.List<GameObject>();
	private GameObject oToAim = null;
	/// <summary>
	/// This is reset to 100000 each LateUpdate, so the first active target found always becomes the
	/// nearest.
	/// </summary>
	private float distance = 100000;
	
	private float fAngle = 0f;
	private float diffX = 0f;
    private float diffY = 0f;
    private float aimAngle = 0f;
	private float dAngle = 0f;
	private float rotationAngle = 0f;
	
	private Vector3 rotationEulerAngle = new Vector3(0,0,0);
	
	private float currentAngle = 0f;
	private Vector3 currentRotationEulerAngle = new Vector3(0,0,0);
	
	
	private Transform mRefTr;
	
	void Start()
	{
		SM = gameObject.AddComponent<StateMachine>();
		SM.Init(animContainer.animation, true);
		SM.showDebug = false;
		
		SM.AddState(STATE_VIBRATION, WrapMode.Loop);
		SM.AddState(STATE_IDLE, WrapMode.Loop);

		SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLE, AudioManager.SoundCategories.SFX_BG);
		}
		
		mRefTr = transform;
	}
	
	// Destroy linked resources from static class
	void OnDestroy()
	{
		aToAim.Clear();
		
		chainSaw = null;
		aim = null;
		animContainer = null;
		aToAim = null;
		SM = null;
		oToAim = null;
	}
	
	// Behavior of entered collider
	void OnTriggerEnter(Collider collider)
	{
		// Check if the tag of entered collider is Player.
		if (collider.tag == Tag.TagName.Player.ToString())
		{
			isPlayerInRange = true;
			// Each entering Player collider is appended, so the list counts bodies in range, and
			// each exit removes one entry.
			aToAim.Add(collider.gameObject);
			
			if (AudioManager.Instance)
			{
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLE, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLEREV, AudioManager.SoundCategories.SFX_BG);
			}
		}
	}
	
	// Behavior of exited collider
	void OnTriggerExit(Collider collider)
	{
		// Check if the tag of exited collider is Player.
		if (collider.tag == Tag.TagName.Player.ToString())
		{
			aToAim.Remove(collider.gameObject);

			if (aToAim.Count == 0)
				isPlayerInRange = false;
			
			if (!isPlayerInRange && AudioManager.Instance)
			{
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLEREV, AudioManager.SoundCategories.SFX_BG);
				AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLE, AudioManager.SoundCategories.SFX_BG);
			}
		}
	}
	
	// Check if the player is in range of chain saw
	private void CheckPlayerInRange()
	{
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		CheckPlayerInRange();
		if (isPlayerInRange)
		{
			// Shake
			SM.SetState(STATE_VIBRATION, StateMachine.AnimationMode.Crossfade);
			oToAim=null;
			
			// special case when many player in range
			// We should select the player near
			distance = 100000;
			rotationEulerAngle = Vector3.zero;
			
			// Removing an entry inside this foreach would invalidate the enumerator, hence the
			// break right after it. Targets after the removed one wait until the next frame.
			foreach(GameObject o in aToAim)
			{
				if(o!=null && o.active)
				{
					if(Vector2.Distance(o.transform.position, aim.transform.position) < distance)
					{
						distance = Vector2.Distance(o.transform.position, aim.transform.position);
						oToAim = o;	
					}
				}
				else
				{
					// break rend conflit
					aToAim.Remove(o);
					if (aToAim.Count == 0)
					{
						isPlayerInRange = false;
						if (AudioManager.Instance)
						{
							AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLEREV, AudioManager.SoundCategories.SFX_BG);
							AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CHSAW_IDLE, AudioManager.SoundCategories.SFX_BG);
						}
					}
					break;
				}
			}
			if(oToAim!=null)
			{
				SetAngle(oToAim);
			}
			else
			{
				// No active target was found this frame, so the cached rotation is zeroed and the
				// saw is not moved.
				currentRotationEulerAngle = Vector3.zero;
			}
		}
		else
		{
			// Idle
			SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Crossfade);
			
			fAngle = 360;
			GoToAngle();
		}
	}
	
	void GoToAngle()
	{
		// Unity reports localEulerAngles.x in the 0 to 360 range, so angles up to 180 are shifted
		// up by 360 to compare with targets of 345 to 375. Example: a current angle of 10 becomes
		// 370. With fAngle at 360 it steps down to 369.5, which is written back and read as 9.5 on
		// the next frame.
		currentAngle = currentRotationEulerAngle.x;
				
		if(currentAngle <= 180)
			currentAngle += 360;
		
		if(currentAngle <= fAngle)
		{
			currentAngle += 0.5f;
		}
		else
		{
			currentAngle -= 0.5f;
		}
		
		// Within 2 degrees of the target the angle snaps onto it, which stops the half-degree
		// steps from oscillating.
		if(currentAngle>=fAngle-2 && currentAngle <= fAngle+2)
		    currentAngle = fAngle;

		
		rotationEulerAngle.x = currentAngle;
		rotationEulerAngle.y = 90;
		rotationEulerAngle.z = 180;
		
		chainSaw.transform.localEulerAngles = rotationEulerAngle;
			
		currentRotationEulerAngle.x = chainSaw.transform.localEulerAngles.x;
		currentRotationEulerAngle.y = chainSaw.transform.localEulerAngles.y;
		currentRotationEulerAngle.z = chainSaw.transform.localEulerAngles.z;
	}
	
	void SetAngle(GameObject target)
	{
		diffX = target.transform.position.x - chainSaw.transform.position.x;
	    diffY = target.transform.position.y - chainSaw.transform.position.y;
	    aimAngle = Mathf.Atan2(diffY, diffX);
		dAngle = aimAngle*Mathf.Rad2Deg;
		// This maps atan2's degrees into 0 to 360. The +90 offset and the clamp then keep fAngle
		// within 345 to 375. Example: a target straight below gives -90, then 270, then 360, which
		// is kept. One at -75 gives 285 + 90 = 375. One straight to the right gives 90, which is
		// clamped up to 345.
		rotationAngle = dAngle < 0 ? 360+(dAngle%360) : dAngle % 360;	
		fAngle = rotationAngle + 90; // 90 to fix issue with opposite
		
		if(fAngle<=345)
		{
			fAngle = 345;
		}
		else if(fAngle >= 375)
		{
			fAngle = 375;
		}
		
		GoToAngle();
	}
	
	
	private void Update()
	{
        if (!isBling)
        {
            if (CharacterSwitcher.Instance.getActivePart() != null)
            {
                if (Vector2.Distance(CharacterSwitcher.Instance.getActiveZombie().mRefTr.position, mRefTr.position) <= 5)
                {
                    ActivateBling();
                }
            }
        }
	}

    void ActivateBling()
    {
        isBling = true;

        if (blingFX != null)
        {
            blingFX.PlayAnim(0);
        }
		
    }
	
	private const string STATE_VIBRATION = "Vibration";
	private const string STATE_IDLE = "Idle";
}

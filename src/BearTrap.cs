/*
 * Runs a trap whose animation state machine starts Idle. When a Player collider enters, it kills
 * that zombie through ZombieCtrlBase.KillPlayer, removes its rigidbody, keeps it pinned to the
 * trap every frame, and plays the clip matching the body part returned. A LargeBox entering
 * destroys the trap instead. DeactivateTrap, which Bird calls on contact, removes the collider and
 * plays the deactivated clip. Update separately plays a glint sprite once, when the active zombie
 * comes within 5 units.
 */
using UnityEngine;

// Behavior of BearTrap
public class BearTrap : MonoBehaviour
{
	private const string STATE_DESACTIVATE = "Desactivate";
	private const string STATE_FULL = "Full";
	private const string STATE_IDLE = "Idle";
	private const string STATE_LEGS = "Legs";
	private const string STATE_TORSO = "Torso";
    public PackedSprite blingFX;

    private bool isBling;

	private StateMachine SM;
	
	private Vector3 positionToKill = new Vector3(0, 0, 0);
	private string partToKill = string.Empty;
	private GameObject oPlayer;
	
	
	private Transform mRefTr;
	
	void Start()
	{
		SM = gameObject.AddComponent<StateMachine>();
		// The clips come from the child object named BearTrap. Every state added below uses
		// WrapMode.Once, so each animation plays a single time.
		SM.Init(transform.Find("BearTrap").animation, true);
		SM.showDebug = false;
		
		SM.AddState(STATE_DESACTIVATE, WrapMode.Once);
		SM.AddState(STATE_FULL, WrapMode.Once);
		SM.AddState(STATE_IDLE, WrapMode.Once);
		SM.AddState(STATE_LEGS, WrapMode.Once);
		SM.AddState(STATE_TORSO, WrapMode.Once);
		
		SM.SetState(STATE_IDLE, StateMachine.AnimationMode.Play);
		
		mRefTr = transform;
	}
	
	// Destroy linked resources from static class
	void OnDestroy()
	{
		SM = null;
		oPlayer = null;
        blingFX = null;
	}

	// Update is called once per frame
	void Update ()
	{
		// This is set once a zombie is caught. Copying the trap position every frame keeps the
		// body locked in the jaws.
		if(oPlayer!=null)
		{
			oPlayer.transform.position = transform.position;
		}
		
        if (!isBling)
        {
            if (CharacterSwitcher.Instance.getActivePart() != null)
            {
                // Vector2.Distance drops z, so only the x and y gap counts. Setting isBling makes
                // this fire a single time.
                if (Vector2.Distance(CharacterSwitcher.Instance.getActiveZombie().mRefTr.position, mRefTr.position) <= 5)
                {
                    ActivateBling();
                }
            }
        }
	}
	
	// Behavior of entered collider
	public void OnTriggerEnter(Collider collider)
	{
		// Check if the tag of entered collider is LargeBox.
		if (collider.tag == Tag.TagName.LargeBox.ToString())
		{
			// Destroy trap.
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so the sound call after it still runs.
			PlaySnd();
		}
		// Check if the tag of entered collider is Player.
		else if (collider.tag == Tag.TagName.Player.ToString())
		{
			partToKill = collider.GetComponent<ZombieCtrlBase>().KillPlayer("beartrap", null);
			Destroy(collider.rigidbody);
			
			positionToKill = transform.position;
			
			collider.transform.position = positionToKill;
			oPlayer = collider.gameObject;
			
			// ACTIVE_HEAD reuses the Desactivate clip. A part matching none of the four leaves the
			// current animation playing.
			if (partToKill == ZombieCtrlBase.ACTIVE_HEAD)
				SM.SetState(STATE_DESACTIVATE, StateMachine.AnimationMode.Play);
			else if (partToKill == ZombieCtrlBase.ACTIVE_FULL)
				SM.SetState(STATE_FULL, StateMachine.AnimationMode.Play);
			else if (partToKill == ZombieCtrlBase.ACTIVE_LEG)
				SM.SetState(STATE_LEGS, StateMachine.AnimationMode.Play);
			else if (partToKill == ZombieCtrlBase.ACTIVE_TORSO)
				SM.SetState(STATE_TORSO, StateMachine.AnimationMode.Play);
			
			PlaySnd();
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
	
	// Destroy the trap !
	public void DeactivateTrap()
	{
		// Destroy the collider of trap.
		Destroy(collider);
		
		// Put the trap in desactivated behavior.
		SM.SetState(STATE_DESACTIVATE, StateMachine.AnimationMode.Play);
	}
	
	private void PlaySnd()
	{
		if(AudioManager.Instance){
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_TRAP, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
		}
		
	}
}

/*
 * Drives a hanging crate that can be made to fall, dropped or destroyed. MakeItFall plays a
 * one-shot warning clip with a looping crack sound. The StateMachine update callback State_Warning
 * calls Fall once that clip ends, which frees detachBox as a dynamic rigidbody and plays the drop
 * clip; State_Drop then settles into DroppedIdle. Collisions play a floor-hit sound, break TNT
 * barrels or weak large crates, and start the fall when a barrel hits from the opposite side.
 */
using UnityEngine;

public class LargeBox : MonoBehaviour
{
	private const string STATE_IDLE = "Idle";
	private const string STATE_DROP= "Drop";
	private const string STATE_DROPPEDIDLE = "DroppedIdle";
	private const string STATE_WARNING_CRATE = "FallWarning";
	
    public bool isStatic;

	public GameObject animContainer;
	public GameObject attachBox;
	public GameObject detachBox;
	public GameObject wall;
	public GameObject refFX;
	
	public bool isLarge;
	public bool isWeak;
	
	public bool bHavePlaySnd = true;
	
	private GameObject oFX;
	
	private StateMachine SM;
	
	private bool isFall;
	
	/// <summary>
	/// Frames counted in Update. A floor-hit sound needs more than 30 frames since the last one,
	/// and MakeItFall presets 30, so the first landing is heard after one more frame.
	/// </summary>
	private int countDown;
	
	// Use this for initialization
	public void Awake()
	{
        if (!isStatic)
        {
	        // Only non-static crates get a state machine. States and callbacks are registered only
	        // when the animation holds at least one clip.
	        SM = gameObject.AddComponent<StateMachine>();
	        SM.Init(animContainer.animation, true);
	        SM.showDebug = false;
			
			if (animContainer.animation.GetClipCount() >= 1)
			{			
		        SM.AddState(STATE_IDLE, WrapMode.Loop);
		        SM.AddState(STATE_DROP, WrapMode.Once);
		        SM.AddState(STATE_DROPPEDIDLE, WrapMode.Loop);
		        SM.AddState(STATE_WARNING_CRATE, WrapMode.Once);
		        SM.AddCallback(STATE_DROP, StateMachine.callback_update, State_Drop);
		        SM.AddCallback(STATE_WARNING_CRATE, StateMachine.callback_update, State_Warning);
			}
		}
	}
	
	public void OnDestroy()
	{
		isStatic = false;
		
		isFall = false;
		
		animContainer = null;
		attachBox = null;
		detachBox = null;
		wall = null;
		refFX = null;
		oFX = null;
		
		SM = null;
	}
	// Update is called once per frame
	public void Update()
	{
		countDown++;
	}
	
	public void MakeItFall()
	{
        if (!isStatic)
        {
			// isFall makes the fall one-shot, so repeated barrel hits do nothing.
			if (isFall == false)
			{
				isFall = true;
				
				countDown = 30;
				
				if (animContainer.animation.GetClipCount() >= 1)
				{			
					// With no clip nothing plays here, State_Warning is never registered, and Fall
					// is never reached.
					SM.SetState(STATE_WARNING_CRATE, StateMachine.AnimationMode.Play);
					
					 // PRI-18: Play long crack sound continuously till breaking
			        if (AudioManager.Instance)
			        {
			            AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_ROPECRACK, AudioManager.SoundCategories.SFX_BG);
			        }
				}

			}
		}
	}
	
	private void Fall()
	{
        if (!isStatic)
        {
            if (AudioManager.Instance)
            {
                // Stop playing long crack sound before dropping
                AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ROPECRACK, AudioManager.SoundCategories.SFX_BG);
                
                // PRI-18: Play rope break sound
                AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ROPEBREAK, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
            }

			SM.SetState(STATE_DROP, StateMachine.AnimationMode.Play);
			
			// The wall is destroyed and attachBox is deactivated. detachBox is then made a
			// gravity-driven rigidbody under attachBox's parent, with its rotation reset.
			Destroy(wall);
			attachBox.SetActiveRecursively(false);
			detachBox.rigidbody.useGravity = true;
			detachBox.rigidbody.isKinematic = false;
			detachBox.transform.parent = attachBox.transform.parent;
			detachBox.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			detachBox.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	public void Explode()
	{
        if (!isStatic)
        {
        	SM.SetState(STATE_DROPPEDIDLE, StateMachine.AnimationMode.Play);
        }
        // The effect is removed after 1.5 seconds. The crate and attachBox are destroyed whether
        // or not it is static.
        oFX = Instantiate(refFX, gameObject.transform.position, Quaternion.identity) as GameObject;
        Destroy(oFX, 1.5f);
        
        Destroy(gameObject);
        Destroy(attachBox);
        
        if (AudioManager.Instance)
        {
            // Stop playing long crack sound before just exploding (weak)
            AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ROPECRACK, AudioManager.SoundCategories.SFX_BG);
        }
	}
	
	public void BoxStuck()
	{
		// Large crates stay free; smaller ones keep only vertical movement and lose rotation.
		if (!isLarge)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			rigidbody.freezeRotation = true;
		}
	}
	
	public void State_Drop(){
        if (!SM.IsPlaying()){
			SM.SetState(STATE_DROPPEDIDLE, StateMachine.AnimationMode.Play);
		}
	}
	
	public void State_Warning(){
        // The release happens only after the warning clip has stopped playing.
        if (!SM.IsPlaying())
        {
			Fall();
		}
	}
	
	public void OnCollisionExit()
	{
		// Re-arms the one-shot floor sound. bHavePlaySnd starts true, so nothing plays until a
		// first contact has ended.
		bHavePlaySnd = false;
	}
	
	public void OnCollisionEnter(Collision oColl)
	{
		// The flag is consumed before the name test, so any contact, not only the floor, uses up
		// the armed sound.
		if (detachBox != null && !bHavePlaySnd && LevelEngine.Instance.IsLevelStarted)
		{
			bHavePlaySnd = true;
			
			if (oColl.gameObject.name == "Floor")
			{
				if (oColl.contacts[0].normal.y >= 0.2f)
				{
					// Detection drops from ContinuousDynamic, set in Fall, to Continuous on a
					// landing whose normal y is at least 0.2.
					detachBox.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
					
					if (AudioManager.Instance && countDown > 30)
					{
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_CRATEHITFLOOR, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
						countDown = 0;
					}
				}
			}
		}
		
		if (oColl.gameObject.name == "TNTBarrel")
		{
			if (oColl.contacts[0].normal.y >= 0.5f)
			{
				// The barrel component sits on a child named TNTBarrel under the collided object
				// of the same name.
				oColl.transform.Find("TNTBarrel").GetComponent<TNTBarrel>().Break();
			}
		}
		
		if (oColl.gameObject.name == "TNTBarrel")
		{
			// This is the opposite sign of the check above: a barrel contact with normal y at most
			// -0.5 starts this crate's fall.
			if (oColl.contacts[0].normal.y <= -0.5f)
			{
				MakeItFall();
			}
		}
		
		if(oColl.gameObject.name == "Crate_Large")
		{
			// A weak crate contacted with normal y of 0.5 or more is exploded, destroying it and
			// its attachBox.
			if (oColl.contacts[0].normal.y >= 0.5f && oColl.gameObject.GetComponent<LargeBox>().isWeak)
			{
				oColl.gameObject.GetComponent<LargeBox>().Explode();
				// PRI-21: Added playing of break sound for large wood box that breaks when impact
				if (AudioManager.Instance)
            		AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_BOARDBREAK, AudioManager.SoundCategories.SFX_BG, false, 0.0f);
			}
		}
	}
}

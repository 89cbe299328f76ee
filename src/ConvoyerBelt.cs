using UnityEngine;
using System;

/// <summary>
/// Pushes rigidbodies inside its trigger while currentVelocity is non-zero; Activate and
/// Desactivate switch it.
/// </summary>
public class ConvoyerBelt : MonoBehaviour 
{
	Vector3 currentVelocity;
	public Vector3 velocity = new Vector3(0,0,0);
	
	private Material rotationWheel;
	private Rigidbody r;					// the rigidbody of the object in the belt
	private Transform mRefTransform;
	
	void Start () 
	{
		mRefTransform = transform; 
		foreach (Material lMaterial in renderer.materials)
		{
			// renderer.materials returns instanced copies, hence the suffix. The renderer must
			// carry this material, or SetWheelSpeed has none to set.
			if(lMaterial.name == "ConveyorBelt (Instance)") // Get the rotation wheel material
				rotationWheel = lMaterial;
		}
		
		Activate();
	}
	
	void OnDestroy(){
		currentVelocity = Vector3.zero;
		velocity = Vector3.zero;
		rotationWheel = null;
		r = null;
		mRefTransform = null;
	}
	
	void OnTriggerStay(Collider other)
	{
		// If the belt is active
		if (currentVelocity != Vector3.zero)
		{
			r = other.gameObject.rigidbody; // Get rigidbody
			
			if(other.gameObject.tag == Tag.TagName.Player.ToString()) // If the tagChar == player
			{
				ZombieCtrlBase lZombieCtrl = other.gameObject.GetComponent<ZombieCtrlBase>(); //we want to get the zombie ctrl
								
				// Setting the flag makes this and other belts skip the zombie until the flag is
				// cleared elsewhere.
				if (!lZombieCtrl.bConveyerPush)
				{
					lZombieCtrl.bConveyerPush = true;
					if(currentVelocity.y == 0){
						// A horizontal belt only pushes a zombie standing above the belt's pivot.
						if(lZombieCtrl.mRefTr.position.y > mRefTransform.position.y){
							// Convert.ToInt32 of the bool gives 1 or 0. The zombie keeps its own x
							// speed only while walking or rising faster than 0.5. For example,
							// walking at x=2 on a belt of x=3 gives 5; standing still gives 3.
							r.velocity = ( new Vector3(Convert.ToInt32(lZombieCtrl.isWalking() || r.velocity.y > 0.5f)*(r.velocity.x) + currentVelocity.x, r.velocity.y, currentVelocity.z));
						}
					}
					else{
						r.velocity = ( new Vector3(Convert.ToInt32(lZombieCtrl.isWalking() || r.velocity.y > 0.5f)*(r.velocity.x) + currentVelocity.x, currentVelocity.y, currentVelocity.z));
					}
				}
			}
			
			// Check for other objects tag to see if they are boxes
			if(other.gameObject.tag == Tag.TagName.SmallBox.ToString() || other.gameObject.tag == Tag.TagName.LargeBox.ToString()
				|| other.gameObject.tag == Tag.TagName.TNTBarrel.ToString())
			{
				// Crates are set outright to 1.7 times the belt speed, so a belt of (2,0,0) gives
				// (3.4,0,0).
				r.velocity = (currentVelocity * 1.7f);
			}
		}
	}
	
	public void Activate()
	{
		// Start the convoyer belt: Attach the velocity to a local variable
		currentVelocity = velocity;
		//set wheel velocity
		SetWheelSpeed();
		
		if (AudioManager.Instance)
		{	
			float lClipTime = AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_CBELTIN, AudioManager.SoundCategories.SFX_BG, false);
			
			// The run loop starts at two thirds of the start clip, so a 1.5 s clip starts it after
			// 1 s.
			Invoke("playRunSnd", lClipTime/1.5f);
		}
	}
	
	public void Desactivate()
	{
		// Set the local velocity variable to 0
		currentVelocity = Vector3.zero;
		SetWheelSpeed();
		
		if (AudioManager.Instance)
		{
			// Cancels a pending playRunSnd so the loop cannot start after the belt stops.
			CancelInvoke();
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CBELTRUN, AudioManager.SoundCategories.SFX_BG);
			
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_CBELTOUT, AudioManager.SoundCategories.SFX_BG, false, 1f);
		}
	}
	
	/// <summary>
	/// x takes precedence over y. A velocity with only z set leaves the wheel speed unchanged.
	/// </summary>
	private void SetWheelSpeed()
	{
		// Reset speed
		if(currentVelocity == Vector3.zero)
			rotationWheel.SetFloat("_speed", 0.0f);
		// When we need to add velocity to the wheel
		else if(currentVelocity.x != 0.0f)
			rotationWheel.SetFloat("_speed", currentVelocity.x);
		else if(currentVelocity.y != 0.0f)
			rotationWheel.SetFloat("_speed", currentVelocity.y);
			
	}
	
	private void playRunSnd(){
		AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_CBELTRUN, AudioManager.SoundCategories.SFX_BG, true);
	}
}

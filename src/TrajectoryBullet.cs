using UnityEngine;

/// <summary>
/// Trajectory bullet.
/// Throws a round from point A to B using Physics, and destroys itself on contact with a trigger volume.
/// </summary>
public class TrajectoryBullet : MonoBehaviour
{
	private GameObject 	mRefGO;
	private Transform 	mRefTr;
	private Rigidbody mRefRigidBody;
	
	private int nTimeBeforeHit;
	private int nTimeBeforeHitToDo = 60;
	private bool canBeDestroyed = false;
	
	private void Awake()
	{
		mRefGO = 				gameObject;
		mRefTr = 				gameObject.transform;
		mRefRigidBody = 		rigidbody;
		
		setOnPlayerFeet();
		
		nTimeBeforeHit = 0;
		
		// Hidden at spawn and shown on the fourth frame, after Throw has moved it away from the
		// feet.
		mRefGO.renderer.enabled = false;
	}
	
	private void Update()
	{
		nTimeBeforeHit ++;
		
		if(nTimeBeforeHit == 4)
			mRefGO.renderer.enabled = true;
		
		else if( nTimeBeforeHit > nTimeBeforeHitToDo && canBeDestroyed)
		{
			Destroy(gameObject);
		}
		
		// Falling below y = -5 destroys the bullet, so missed throws do not live forever.
		if(mRefTr.position.y < -5)
		{
			Destroy(gameObject);
		}
	}
	
	private void OnDestroy()
	{
		mRefGO = null;
		mRefTr = null;
		mRefRigidBody = null;
	}
	
	// set the position of the trajectory bullet to the active legs' position
	private void setOnPlayerFeet()
	{
		if(CharacterSwitcher.Instance)
			mRefTr.position = CharacterSwitcher.Instance.getActiveLegs().transform.position;
	}
	
	public void Throw( Vector3 impulseVector )
	{
		mRefRigidBody.velocity = impulseVector;
	}
	
	/// <summary>
	/// Triggers during the first frames after spawning are ignored,
	/// so colliders the bullet spawns inside of don't stop it.
	/// </summary>
	/// <param name='iCollider'>
	/// I collider.
	/// </param>
	public void OnTriggerEnter(Collider iCollider)
	{
		// Triggers in the first four frames are ignored, as the bullet starts inside the player's
		// colliders.
		if (nTimeBeforeHit > 4)
		{
			// The bullet is then destroyed 60 frames or more after the hit, leaving time for other
			// scripts to react.
			nTimeBeforeHitToDo += nTimeBeforeHit;
			canBeDestroyed = true;
			mRefGO.renderer.enabled = false;
			mRefRigidBody.Sleep();
			mRefRigidBody.useGravity = false;
			collider.enabled = false;
		}
	}
}

/*
 * Moves a saw back and forth between two local positions with iTween, kills the player on trigger
 * contact, and plays a flash effect once the active zombie comes near. Start calls MoveDown. Each
 * move schedules WaitBeforeAct after speed seconds, which flips bIsUp and schedules the opposite
 * move after waitingTime. On the first arrival at each end, raycasts decide whether the collider
 * stays enabled on later moves toward that end, and the loop stops once the level is over.
 */
using UnityEngine;
using System.Collections;

public class CircularSaw : MonoBehaviour 
{
	public Vector3 oPositionTo = new Vector3(0, 0, 0);	/// <summary>
	/// Move over the wall mode
	/// </summary>
	public Vector3 oPositionFrom = new Vector3(0, 0, 0);
	public float speed = 1;
	public float waitingTime = 2;
	public PackedSprite blingFX;
	
	private Hashtable iTweenEffect = new Hashtable();
	/// <summary>
	/// Starts true, so the first WaitBeforeAct, after the initial MoveDown, sets it false and
	/// schedules MoveUp.
	/// </summary>
	private bool bIsUp = true;
	private bool m_IsFirstTimeUp = true;
	private bool m_CollideWhenUp = true;
	private bool m_IsFirstTimeDown = true;
	private bool m_CollideWhenDown = true;
	private bool isBling = false;
	private MovingSawAudio SawAudioScript;
	private Transform mRefTr;

	void Awake()
	{
		m_IsFirstTimeUp = true;
		m_CollideWhenUp = true;
		
		m_IsFirstTimeDown = true;
		m_CollideWhenDown = true;
	}
	
	void Start () {
		SawAudioScript = (MovingSawAudio)GetComponent(typeof(MovingSawAudio));
		MoveDown();
		mRefTr = transform;
	}
	
	void OnDestroy(){
		iTweenEffect.Clear();
		oPositionTo = Vector3.zero;
		oPositionFrom = Vector3.zero;
		speed = 0;
		waitingTime = 0;
		iTweenEffect = null;
		bIsUp = true;
		SawAudioScript = null;
		blingFX = null;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == Tag.TagName.Player.ToString())
		{
			collider.GetComponent<ZombieCtrlBase>().KillPlayer("sawed", null);
		}
	}
	
	void Update(){
		if(!isBling && CharacterSwitcher.Instance.getActivePart() != null ){ //dist body and circular saw <= 5m
			// Vector2.Distance compares only x and y, and isBling makes the effect play a single
			// time.
			if(Vector2.Distance(CharacterSwitcher.Instance.getActiveZombie().mRefTr.position, mRefTr.position) <= 5){
				ActivateBling();
			}
		}
	}
	
	void ActivateBling(){
		isBling = true;
		if(blingFX != null){
			blingFX.PlayAnim(0);
		}
	}
	
	void MoveUp()
	{
		// The collider is switched off first and only turned back on when the probe for this end
		// allowed collision.
		collider.enabled = false;
		if (m_CollideWhenUp)
		{
			collider.enabled = true;
		}
		iTweenEffect.Clear();
	    iTween.Stop(this.gameObject);
		iTweenEffect.Add("position", oPositionFrom);
		iTweenEffect.Add("time", speed);
		iTweenEffect.Add("islocal", true);
		// WaitBeforeAct is scheduled for when this tween should end, and it is what keeps the
		// cycle going.
		Invoke("WaitBeforeAct", speed);
		iTweenEffect.Add("oncompleteparams", "MoveDown");
  		iTween.MoveTo(this.gameObject, iTweenEffect);
	 	SawAudioScript.MoveUpSnd();
	}
	
	void MoveDown()
	{	
	    collider.enabled = false;
		if (m_CollideWhenDown)
		{
			collider.enabled = true;
		}
		iTweenEffect.Clear();
	    iTween.Stop(this.gameObject);
		iTweenEffect.Add("position", oPositionTo);
		iTweenEffect.Add("time", speed);
		iTweenEffect.Add("islocal", true);
		Invoke("WaitBeforeAct", speed);
		iTweenEffect.Add("oncompleteparams", "MoveUp");
  		iTween.MoveTo(this.gameObject, iTweenEffect);
		SawAudioScript.MoveDownSnd();
	}
	
	void CheckForFirstTimeCollider()
	{
		// Two probes sit 0.25 units above and below the saw along the parent's up axis and 5 units
		// behind it, and each is cast 5 units forward toward the saw.
		Vector3 pos1 = transform.position + (transform.parent.up * 0.25f) + (-(transform.forward) * 5);
		Vector3 pos2 = transform.position + (-(transform.parent.up * 0.25f)) + (-(transform.forward) * 5);
		Ray r1 = new Ray(pos1, transform.forward);
		Ray r2 = new Ray(pos2, transform.forward);
		RaycastHit rHit;
		
		bool one  = Physics.Raycast(r1, out rHit, 5);
		// A hit on the saw's own collider does not count.
		if (one && rHit.collider == collider)
			one = false;
		
		bool two = Physics.Raycast(r2, out rHit, 5);
		if (two && rHit.collider == collider)
			two = false;
		
		if (m_IsFirstTimeUp && bIsUp)
		{
			m_IsFirstTimeUp = false;
			m_CollideWhenUp = true;
			
			// Only when both probes hit another collider does the saw stop colliding on moves
			// toward this end.
			if (one && two)
			{
				m_CollideWhenUp = false;
			}
		}
		
		if (m_IsFirstTimeDown && !bIsUp)
		{
			m_IsFirstTimeDown = false;
			m_CollideWhenDown = true;
			
			if (one && two)
			{
				m_CollideWhenDown = false;
			}
		}			
	}
	
	void WaitBeforeAct()
	{
		if (!LevelEngine.Instance.IsLevelOver)
		{
			if (bIsUp)
			{
				bIsUp = false;
		        Invoke("MoveUp", waitingTime);
			}
	        else 
			{
				bIsUp = true;
		        Invoke("MoveDown", waitingTime);
			}
			
			// bIsUp has just been flipped, so this probes the end the saw has just reached, once
			// per end.
			if ((m_IsFirstTimeUp && bIsUp) || (m_IsFirstTimeDown && !bIsUp))
			{
				CheckForFirstTimeCollider();
			}
			
			checkOverCharacter();
		}
		else
		{
			SawAudioScript.stopLoopSnd();
		}
	}
	
	void checkOverCharacter(){	
		// Wakes the active body parts' rigidbodies so that sleeping ones are simulated again as
		// the saw changes position.
		CharacterSwitcher.Instance.getActiveLegs().rigidbody.WakeUp();
		CharacterSwitcher.Instance.getActiveHead().rigidbody.WakeUp();
		CharacterSwitcher.Instance.getActiveTorso().rigidbody.WakeUp();
	}
}

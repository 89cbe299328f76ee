using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TNT barrel.
/// TNT barrel behavior: explodes when its TNTTrigger is pushed down,
/// and destroys crates, planks, dogs and zombies that are inside its trigger.
/// </summary>
public class TNTBarrel : MonoBehaviour {
	/* Design variables */
    public GameObject refExplosion;		///< explosion to instantiate when triggered
    public GameObject refBarrel;		///< barrel GO
    public GameObject refWoodBreak;		///< particles to instantiate when broken

	// Internal
    private GameObject oExplosion;		///< ref to the instantiated explosion GO
    private float nPrevPos;				///< last coordinate for position X
    private bool bPlaySlideSnd;			///< barrel moved since the last physics step
    private bool bSlideSndAtPlay;		///< sliding sound is playing now

	/* Sound Dependency */
    private AudioSource sndSlide;

	/* List of objects in the trigger */
    private List<GameObject> oToDestroy = new List<GameObject>();
	
	/* Sound Independency */
	private bool mb_isBroken;			///< barrel was broken

    public void Awake()
    {
        nPrevPos = transform.position.x;
        bPlaySlideSnd = false;
        bSlideSndAtPlay = false;
    }

    public void Start()
    {
        sndSlide = AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_CRATESLIDE);
    }

    /// <summary>
    /// Enters destroyable objects in a list.
    /// </summary>
    /// <param name="collider"></param>
    public void OnTriggerEnter(Collider collider)
    {
        //to avoid infinite destroy in case barrel enter multiple time in the trigger
        bool bExist = false;
        // Each object is listed only once, so it is hit only once even if it re-enters.
        foreach (GameObject oGO in oToDestroy)
        {
            if (oGO == collider.gameObject)
                bExist = true;
        }
        Debug.Log(bExist + " et " + collider.tag + " et " + Tag.TagName.LargeBox.ToString());
        if (!bExist)
        {   //Only add large, small and cracked crate
            // Only these tags are affected by the blast; anything else in the trigger is ignored.
            if (collider.tag == Tag.TagName.LargeBox.ToString()
                || collider.tag == Tag.TagName.SmallBox.ToString()
                || collider.tag == Tag.TagName.CrackedPlank.ToString()
                 || collider.tag == Tag.TagName.Dog.ToString()
                || collider.tag == Tag.TagName.Player.ToString())
                oToDestroy.Add(collider.gameObject);
        }

        if (collider.tag == "Floor" && LevelEngine.Instance.IsLevelStarted)
        {
            if (AudioManager.Instance)
                AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_CRATEHITFLOOR, Vector3.zero,
                                                AudioManager.SoundCategories.SFX_BG);
        }
    }

    void OnDestroy()
    {
        if (bSlideSndAtPlay && AudioManager.Instance)
            AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
        refExplosion = null;
        refBarrel = null;
        oExplosion = null;
        oToDestroy.Clear();
        oToDestroy = null;
    }

    /// <summary>
    /// Removes the object from list.
    /// </summary>
    /// <param name="collider"></param>
    public void OnTriggerExit(Collider collider)
    {
        oToDestroy.Remove(collider.gameObject);
    }

    /// <summary>
    /// Checks barrel velocity to decide when to play the sliding sound.
    /// </summary>
    public void FixedUpdate()
    {
        // Any change in x between physics steps counts as sliding; the volume below still needs a
        // speed of 0.5 or more.
        if (transform.position.x != nPrevPos)
        {
            nPrevPos = transform.position.x;
            bPlaySlideSnd = true;
        }
        else
        {
            bPlaySlideSnd = false;
        }
		
		// Called every step, not just on changes, because the volume depends on the current
		// velocity.
		playSlideSnd(); //call always cause volume change based on velocity..
    }

    /// <summary>
    /// Break this instance.
    /// Replaces the barrel with the wood break particles, after which it can no longer explode.
    /// </summary>
    public void Break()
    {
        // Without refWoodBreak nothing happens and the barrel can still explode.
        if (refWoodBreak != null)
        {
            mb_isBroken = true;
            oExplosion = Instantiate(refWoodBreak, transform.parent.position, Quaternion.identity) as GameObject;
            Destroy(transform.parent.gameObject);
            Destroy(oExplosion, 2.5f);
        }
    }
	
	/// <summary>
	/// Explode this instance.
	/// Happens when the TNTTrigger is triggered: remove the barrel, instantiate an explosion object,
	/// and blow up all crates that were in the barrel
	/// </summary>
    public void Explode()
    {
		// A broken barrel never explodes, which also stops a second explosion after the barrel was
		// destroyed.
		if(!mb_isBroken)
		{			
			if (AudioManager.Instance)
			    AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_EXPLOSION, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
			
	        oExplosion = Instantiate(refExplosion, transform.parent.position, Quaternion.identity) as GameObject;
	        // The parent is destroyed, so the barrel object and this script are removed with it.
	        Destroy(transform.parent.gameObject);
	        Destroy(oExplosion, 2.5f);
	
	        foreach (GameObject oGO in oToDestroy)
	        {
	            if (oGO != null)
	            {
	                if (oGO.tag == Tag.TagName.LargeBox.ToString())
	                {
	                    if (oGO.GetComponent<LargeBox>() != null)
	                        oGO.GetComponent<LargeBox>().Explode();
	                }
	                else if (oGO.tag == Tag.TagName.SmallBox.ToString())
	                {
	                    if (oGO.GetComponent<SmallBox>() != null)
	                        oGO.GetComponent<SmallBox>().Explode();
	                }
	                else if (oGO.tag == Tag.TagName.CrackedPlank.ToString())
	                {
	                    if (oGO.GetComponent<CrackedPlank>() != null)
	                        oGO.GetComponent<CrackedPlank>().Explode();
	                }
	                else if (oGO.tag == Tag.TagName.Player.ToString())
	                {
	                    // Inactive player parts in the list are skipped.
	                    if (oGO.GetComponent<ZombieCtrlBase>() != null && oGO.gameObject.active)
	                        oGO.GetComponent<ZombieCtrlBase>().Explode(refBarrel);
	                }
	                else if (oGO.tag == Tag.TagName.Dog.ToString())
	                {
	                    if (oGO.GetComponent<Dog>() != null)
	                        oGO.GetComponent<Dog>().Kill();
	                }
	            }
	        }
		}
    }
	
	/// <summary>
	/// Plays the slide sound.
	/// </summary>
    private void playSlideSnd()
    {
        if (!bSlideSndAtPlay && bPlaySlideSnd)
        {
            bSlideSndAtPlay = true;
            if (AudioManager.Instance)
                AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
        }
        else if (bSlideSndAtPlay && !bPlaySlideSnd)
        {
            bSlideSndAtPlay = false;
            if (AudioManager.Instance)
                AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
        }

        //Modify sound for velocity
        if (refBarrel != null && bSlideSndAtPlay)
        {
            // Below 0.5 units per second the loop keeps running but is silent.
            if (Mathf.Abs(refBarrel.rigidbody.velocity.x) >= 0.5 && bSlideSndAtPlay)
            {
                sndSlide.volume = 0.5f;
            }
            else
            {
                sndSlide.volume = 0;
            }
        }
    }
}

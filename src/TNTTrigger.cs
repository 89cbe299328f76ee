using UnityEngine;

/// <summary>
/// TNT trigger.
/// TNT trigger behavior: explodes the linked TNTBarrels once it is pushed
/// down to its lower position.
/// </summary>
public class TNTTrigger : MonoBehaviour
{
	public TNTBarrel[] barelScripts;	///< required
    private bool Blow;					///< barrels have been blown up
    private Rigidbody _rigidbody;		///< this RB //cache
    private bool bSndPlayed;

   public void Update()
   {
       if (barelScripts != null && barelScripts.Length > 0)
       {
           // Fires once, when the plunger's local y reaches 0.75 or lower; Blow keeps it from
           // firing again.
           if (transform.localPosition.y <= 0.75f && !Blow) //midle position of the barrel, overpass prepare the force
           {
               Blow = true;
               foreach (TNTBarrel oScript in barelScripts)
               {
                   // Empty slots in barelScripts are skipped.
                   if (oScript != null)
                       oScript.Explode();
               }
           }
       }
   }

    public void Awake()
    {
        _rigidbody = rigidbody;
        bSndPlayed = false;
    }

    void OnDestroy()
    {
        _rigidbody = null;
    }

    /// <summary>
    /// Keeps the trigger from being pushed upwards.
    /// </summary>
    public void FixedUpdate()
    {
        //if velocity y is upper than 0, means you are under an object, we don't want to pass through the doors
        if (_rigidbody.velocity.y > 0)
        {
            _rigidbody.velocity = Vector3.zero;
        }
    }

    public void OnCollisionEnter(Collision oColl)
    {
        // The detonator sound plays only on the first downward contact.
        if (_rigidbody.velocity.y < 0)
            if(!bSndPlayed)
            {
                bSndPlayed = true;
                if (AudioManager.Instance)
                    AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_DETONATOR, Vector3.zero,AudioManager.SoundCategories.SFX_BG);
            }
    }
}

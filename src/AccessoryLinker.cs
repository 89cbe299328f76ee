/*
 * Shows a character's accessory meshes to match the items equipped in AccessoryManager.
 * OnActivate, run on enable when mActiveOnStart is set, copies the five equipped items, hides
 * every assigned part, then turns on and textures the parts for the equipped backpack, GOOGLE,
 * hat, pants and shirt slots. The hat step records which object counts as the head so ShowHead can
 * hide or show it later, with the bandana case toggling the brain instead.
 */
using UnityEngine;

public class AccessoryLinker : MonoBehaviour 
{
	#region INSTANCE VARIABLES
	//--------------------------------------------------
	// NAME AND DESCRIPTOR
	//--------------------------------------------------
	private string mName;
	
	//--------------------------------------------------
	// ITEM
	//--------------------------------------------------	
	private AccessoryItem mItem;
	
 	//--------------------------------------------------
	// PARTS
	//--------------------------------------------------
	
	//BACKPACK
	public GameObject mBackpack;
	
	//HATS
	public GameObject mBandana;
	public GameObject mBasketBall;
	public GameObject mBomb;
	public GameObject mBowlingball;
	public GameObject mPants;	
	public GameObject mGoogle;	
	public GameObject mRadish;
	
	//SHIRTS
	public GameObject mShirt_noArm;
	public GameObject mShirt_smallArm;
	public GameObject mShirt_longArm;
	
	//Brain
	public GameObject mBrain;
	public GameObject mSpark;
	
	public bool mActiveOnStart;
	
	/// <summary>
	/// Copies of the equipped items taken by GetActiveParts; they change only on the next
	/// OnActivate.
	/// </summary>
	private AccessoryItem mActiveBackpack;
	private AccessoryItem mActiveGoogle;
	private AccessoryItem mActiveHat;
	private AccessoryItem mActivePant;
	private AccessoryItem mActiveShirt;
	
	/// <summary>
	/// The object ShowHead toggles: the hat part, or the brain when no hat is equipped;
	/// mActiveHeadEffect is an extra object toggled with it, set only for the bomb's spark.
	/// </summary>
	private GameObject mActiveHead;
	private GameObject mActiveHeadEffect;
	
	bool bHeadShown = true;
	public bool HeadShown{ get{ return bHeadShown; } }
	#endregion	
	
	#region PUBLIC FUNCTIONS
	
	private void OnEnable()
	{
		if( mActiveOnStart )
		{
			OnActivate();
		}
	}
	
	/// <summary>
	/// Refreshes the visible parts from the equipped accessories.
	/// </summary>	
	public void OnActivate()
	{
		//Get active parts from AccessoryManager
		GetActiveParts();
		
		//Deactivate all parts
		DeactivateParts();
		
		//Activate parts
		ActivateParts();
	}	
	
	/// <summary>
	/// Reads through the AccessoryManager singleton, so that instance must be set before this runs.
	/// </summary>
	private void GetActiveParts()
	{
		mActiveBackpack = AccessoryManager.Instance.ActiveBackpack;
		mActiveGoogle = AccessoryManager.Instance.ActiveGoogle;
		mActiveHat = AccessoryManager.Instance.ActiveHat;
		mActivePant = AccessoryManager.Instance.ActivePant;
		mActiveShirt = AccessoryManager.Instance.ActiveShirt;
	}
	
	/// <summary>
	/// Every assigned part is hidden first so parts of a previously equipped item don't stay
	/// visible; the bomb uses SetActiveRecursively so its children are hidden too.
	/// </summary>
	private void DeactivateParts()
	{
		if( mBackpack )
		{
			mBackpack.active = false;
		}
		
		if( mBandana )
		{
			mBandana.active = false;	
		}
		
		if( mBasketBall )
		{
			mBasketBall.active = false;
		}
		
		if( mBomb )
		{
			mBomb.SetActiveRecursively(false);
		}
		
		if( mBowlingball )
		{
			mBowlingball.active = false;
		}
		
		if( mPants )
		{
			mPants.active = false;
		}
		
		if( mGoogle )
		{
			mGoogle.active = false;
		}
		
		if( mRadish )
		{
			mRadish.active = false;
		}
		
		if( mShirt_noArm )
		{
			mShirt_noArm.active = false;
		}
		
		if( mShirt_smallArm )
		{
			mShirt_smallArm.active = false;
		}
		if( mShirt_longArm )
		{
			mShirt_longArm.active = false;
		}
		if(mBrain)
		{
			mBrain.active = false;
		}
		if(mSpark)
		{
			mSpark.active = false;
		}
	}
	
	private void ActivateParts()
	{
		SetBackpack();
		
		SetGoogle();
		
		SetHats();
		
		SetPants();
		
		SetShirt();
	}
	
	
	/// <summary>
	/// Shows the head.
	/// </summary>
	/// <param name='lHeadShow'>
	/// If set to <c>true</c> l head show.
	/// </param>
	public void ShowHead( bool lHeadShow )
	{
		// The flag is kept even when nothing is toggled, and SetHats reapplies it after each
		// refresh.
		bHeadShown = lHeadShow;	
		
		if(mActiveHead != null)
		{
			//Checking if bandana is active
			if(mBandana != null && mActiveHead.name == mBandana.name )
			{
				mBrain.active = bHeadShown;
			}
			else
			{
				mActiveHead.active = bHeadShown;
				if(mActiveHeadEffect != null)
				{
					mActiveHeadEffect.active = bHeadShown;
				}
			}
		}
		else if(mBrain != null)
		{
		 	mBrain.active = bHeadShown;
		}
	}
	
	private void SetHats()
	{
		// Cleared each refresh so a spark from an earlier bomb hat isn't toggled by ShowHead for
		// another hat.
		mActiveHeadEffect = null;
		//Set Hat components		
		if( mActiveHat != null && mBrain != null)
		{
			switch( mActiveHat.mName )
			{
				case "HatBasket":
					mBasketBall.active = true;
					mActiveHead = mBasketBall;
					mBasketBall.renderer.material.mainTexture = mActiveHat.mAccessoryTexture;
				break;
					case "HatBomb":
					mBomb.active = true;
					mActiveHead = mBomb;
					if(mSpark)
					{
						mActiveHeadEffect = mSpark;
					}
					if(mSpark)
					{
						mSpark.active = true;
					}
					mBomb.renderer.material.mainTexture = mActiveHat.mAccessoryTexture;
					break;
					case "HatBownling":
					mBowlingball.active = true;
					mActiveHead = mBowlingball;
					mBowlingball.renderer.material.mainTexture = mActiveHat.mAccessoryTexture;
					break;
					case "HatJapanBandana":
					if(mBandana != null)
					{
						mBandana.active = true;
						mActiveHead = mBandana;
						mBandana.renderer.material.mainTexture = mActiveHat.mAccessoryTexture;
					}
					// The bandana is worn with the brain, so the brain is turned on as well.
					mBrain.active = true;
					break;
					case "HatRadish":
					mRadish.active = true;
					mActiveHead = mRadish;
					mRadish.renderer.material.mainTexture = mActiveHat.mAccessoryTexture;
					break;
			}
		}
		else if(mBrain != null)
		{
		 	mBrain.active = true;
			mActiveHead = mBrain;
		}
		
		// Reapplies the stored head visibility, since the parts above were just switched on.
		ShowHead( bHeadShown );	
	}
	
	private void SetBackpack()
	{
		//Setting Backpack
		if( mActiveBackpack != null && mBackpack != null )
		{
			mBackpack.active = true;
			mBackpack.renderer.material.mainTexture = mActiveBackpack.mAccessoryTexture;
		}		
	}
	
	private void SetGoogle()
	{
		//Setting Google
		if( mActiveGoogle != null && mGoogle != null )
		{
			mGoogle.active = true;
			mGoogle.renderer.material.mainTexture = mActiveGoogle.mAccessoryTexture;
		}	
	}
	
	private void SetPants()
	{
		if( mActivePant != null && mPants != null )
		{
			mPants.active = true;
			mPants.renderer.material.mainTexture = mActivePant.mAccessoryTexture;
		}
	}
	
	private void SetShirt()
	{	
		//Setting Shirt
		if( mActiveShirt != null && mShirt_noArm != null)
		{
			switch(mActiveShirt.mShirtSize)
			{
				case AccessoryItem.mSHIRT_SIZE.NO_ARM:	
					mShirt_noArm.active = true;
					mShirt_noArm.renderer.material.mainTexture = mActiveShirt.mAccessoryTexture;
				break;
				case AccessoryItem.mSHIRT_SIZE.SMALL_ARM:
					mShirt_smallArm.active = true;
					mShirt_smallArm.renderer.material.mainTexture = mActiveShirt.mAccessoryTexture;
				break;
				case AccessoryItem.mSHIRT_SIZE.LONG_ARM:
					mShirt_longArm.active = true;
					mShirt_longArm.renderer.material.mainTexture = mActiveShirt.mAccessoryTexture;
				break;
			}
		}
	}	
	#endregion
}

/*
 * Shop preview of accessories that shows one item picked by name rather than the equipped set.
 * SetActiveParts clears the five slots, scans AccessoryManager's item list for the name, stores
 * the match in the slot for its type and refreshes; OnActivate, also run on every enable, hides
 * all assigned parts and then turns on and textures those for the filled slots. Awake stores the
 * instance in a static so other code can reach the preview, and the head toggling follows
 * AccessoryLinker except that no separate head effect is tracked.
 */
using UnityEngine;

public class AccessoryLinkerShop : MonoBehaviour 
{
	#region INSTANCE VARIABLES
	//--------------------------------------------------
	// INSTANCE
	//--------------------------------------------------
	private static AccessoryLinkerShop instance;
	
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
	/// Slots filled by SetActiveParts; each call clears all five first, so only items with the name
	/// given in that call show.
	/// </summary>
	private AccessoryItem mActiveBackpack;
	private AccessoryItem mActiveGoogle;
	private AccessoryItem mActiveHat;
	private AccessoryItem mActivePant;
	private AccessoryItem mActiveShirt;
	
	/// <summary>
	/// Head object that ShowHead toggles, set by SetHats; there is no effect field here, so the
	/// spark isn't hidden along with the head.
	/// </summary>
	private GameObject mActiveHead;
	
	bool bHeadShown = true;
	public bool HeadShown{ get{ return bHeadShown; } }
	#endregion	
	
	#region PROPERTIES
	//--------------------------------------------------
	// INSTANCE
	//--------------------------------------------------
	public static AccessoryLinkerShop Instance
	{
		get{ return instance; }
	}
	#endregion	
	
	#region CONSTRUCTOR
	/// <summary>
	/// Registers the static instance and starts with no item selected, so the first enable shows
	/// only the default brain head.
	/// </summary>
	void Awake()
	{
		instance = this;
		
		mActiveBackpack = null;
		mActiveGoogle = null;
		mActiveHat = null;
		mActivePant = null;
		mActiveShirt = null;
	}
	#endregion
	
	#region PUBLIC FUNCTIONS
	/// <summary>
	/// Refreshes on every enable, so the preview shows the last selected item again after being
	/// reactivated.
	/// </summary>
	private void OnEnable()
	{	
		OnActivate();
	}
	
	/// <summary>
	/// Refreshes the visible parts from the selected accessories.
	/// </summary>	
	public void OnActivate()
	{
		//Activate parts
		DeactivateParts();
		ActivateParts();
	}	
	
	/// <summary>
	/// Name matching is exact and case-sensitive; a name not in the list leaves every slot empty,
	/// so only the brain head shows after the refresh.
	/// </summary>
	public void SetActiveParts(string mAccessoryName)
	{
		//Get active parts from list items
		mActiveBackpack = null;
		mActiveGoogle = null;
		mActiveHat = null;
		mActivePant = null;
		mActiveShirt = null;

		
		// AccessoryList is built only by AccessoryManager's Init, which Load, Delete and Reset
		// run, so one of those must have run first. The loop doesn't stop at a match, so a later
		// item with the same name replaces an earlier one in its slot.
		for( int i = 0; i < AccessoryManager.Instance.AccessoryList.Count; ++i )
		{
			if( mAccessoryName == AccessoryManager.Instance.AccessoryList[i].mName )
			{
				switch( AccessoryManager.Instance.AccessoryList[i].mType )
				{
					case AccessoryManager.mTYPE.BACKPACK:
						mActiveBackpack = AccessoryManager.Instance.AccessoryList[i];
					break;
					case AccessoryManager.mTYPE.HAT:
						mActiveHat = AccessoryManager.Instance.AccessoryList[i];
					break;
					case AccessoryManager.mTYPE.PANT:
						mActivePant = AccessoryManager.Instance.AccessoryList[i];
					break;
					case AccessoryManager.mTYPE.GOOGLE:
						mActiveGoogle = AccessoryManager.Instance.AccessoryList[i];
					break;
					case AccessoryManager.mTYPE.SHIRT:
						mActiveShirt = AccessoryManager.Instance.AccessoryList[i];
					break;
				}
			}
		}
		
		//Activate parts
		OnActivate();
	}
	
	/// <summary>
	/// Hides every assigned part, the spark included, before the selected parts are switched on.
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
			mBomb.active = false;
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
			}
		}
		else if(mBrain != null)
		{
		 	mBrain.active = bHeadShown;
		}
	}
	
	private void SetHats()
	{
		//Set Hat components		
		if( mActiveHat != null && mBrain != null )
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
					// mSpark must be assigned for any bomb hat preview, since it is used here
					// without a check.
					mSpark.active = true;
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
		
		// Reapplies the stored head visibility after the parts above were switched on.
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

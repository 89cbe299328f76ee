/*
 * Keeps the catalogue of accessory items and one equipped item per slot (hat, shirt, pants,
 * GOOGLE, backpack), and saves them per profile. Init rebuilds the catalogue from the inspector
 * array, expanding each shirt entry into three sleeve variants, and clears all slots; Load, Delete
 * and Reset each run it first, so the list exists only after one of them. Load then equips the
 * saved names and restores each item's bought flag, Save writes the names and bought flags, and
 * the display components read the equipped slots through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccessoryManager : MonoBehaviour
{	
	#region INSTANCE VARIABLES
	//--------------------------------------------------
	// INSTANCE
	//--------------------------------------------------
	private static AccessoryManager instance;
	
	//--------------------------------------------------
	// ITEMS
	//--------------------------------------------------
	private List<AccessoryItem> mAccessoryItem;
	/// <summary>
	/// Prefix placed after the profile key in every key this class writes, so profile "P1" and the
	/// hat slot give "P1AC_HAT".
	/// </summary>
	private static  string LEVEL_ACCESSORY = "AC_";
	
	/// <summary>
	/// Equipped item per slot; null means nothing equipped, and after Init only EquipAccessory and
	/// RemoveAccessory change them.
	/// </summary>
	private AccessoryItem mActiveGoogle;
	private AccessoryItem mActiveHat;
	private AccessoryItem mActivePant;
	private AccessoryItem mActiveShirt;
	private AccessoryItem mActiveBackpack;
	
	/// <summary>
	/// Inspector-set entries that Init turns into AccessoryItem objects.
	/// </summary>
	public Accessory[] mAccessory;
	#endregion	
	
	#region PROPERTIES
	public List<AccessoryItem> AccessoryList
	{
		get{ return mAccessoryItem; }
	}	
		
	public AccessoryItem ActiveGoogle
	{
		get{ return mActiveGoogle; }
	}
	
	public AccessoryItem ActiveHat
	{
		get{ return mActiveHat; }
	}
	
	public AccessoryItem ActivePant
	{
		get{ return mActivePant; }
	}
	
	public AccessoryItem ActiveShirt
	{
		get{ return mActiveShirt; }
	}
	
	public AccessoryItem ActiveBackpack
	{
		get{ return mActiveBackpack; }
	}
	
	public static AccessoryManager Instance
	{
		get{ return instance; }
	}
	#endregion
	
	#region CONSTRUCTORS	
	/// <summary>
	/// Stores the last awakened instance for static access; Instance is null before any Awake.
	/// </summary>
	void Awake()
	{
		instance = this;
	}
	#endregion
	
	#region PUBLIC FUNCTIONS
	//-----------------------------------------
	// INIT
	//-----------------------------------------	
	private void Init()
	{
		mActiveGoogle = null;
		mActiveHat = null;
		mActivePant = null;
		mActiveShirt = null;
		mActiveBackpack = null;
		
		//------------------------------------
		// ACCESSORIES (CREATE FROM INSPECTOR)
		//------------------------------------
		mAccessoryItem = new List<AccessoryItem>();
		// Non-shirt entries become one item; each shirt entry becomes three with the same cost and
		// texture, suffixes _N, _S and _L, and the no-arm, small-arm and long-arm sizes. An
		// inspector shirt "Red" gives "Red_N", "Red_S" and "Red_L", all starting unbought.
		AccessoryItem mItem = null;
		//Adding items from editor to the list
		for( int i = 0; i < mAccessory.Length; ++i )
		{
			if(mAccessory[i].mType != mTYPE.SHIRT )
			{
				mItem = new AccessoryItem();
				
				mItem.mType = mAccessory[i].mType;
				mItem.mName = mAccessory[i].mName;
				mItem.mMoneyCost = mAccessory[i].mMoneyCost;
				mItem.mBought = false;
				mItem.mAccessoryTexture = mAccessory[i].mAccessoryTexture;
				mItem.mShopCategory = AccessoryItem.mSHOP_CATEGORY.ACCESSORY;
				mAccessoryItem.Add(mItem);
			}
			else
			{
				mItem = new AccessoryItem();
				mItem.mType = mAccessory[i].mType;
				mItem.mName = mAccessory[i].mName + "_N";
				mItem.mMoneyCost = mAccessory[i].mMoneyCost;
				mItem.mBought = false;
				mItem.mAccessoryTexture = mAccessory[i].mAccessoryTexture;
				mItem.mShirtSize = AccessoryItem.mSHIRT_SIZE.NO_ARM;
				mItem.mShopCategory = AccessoryItem.mSHOP_CATEGORY.SHIRT;
				mAccessoryItem.Add(mItem);
				
				mItem = new AccessoryItem();
				mItem.mType = mAccessory[i].mType;
				mItem.mName = mAccessory[i].mName + "_S";
				mItem.mMoneyCost = mAccessory[i].mMoneyCost;
				mItem.mBought = false;
				mItem.mAccessoryTexture = mAccessory[i].mAccessoryTexture;
				mItem.mShirtSize = AccessoryItem.mSHIRT_SIZE.SMALL_ARM;
				mItem.mShopCategory = AccessoryItem.mSHOP_CATEGORY.SHIRT;
				mAccessoryItem.Add(mItem);
			
				mItem = new AccessoryItem();
				mItem.mType = mAccessory[i].mType;
				mItem.mName = mAccessory[i].mName + "_L";
				mItem.mMoneyCost = mAccessory[i].mMoneyCost;
				mItem.mBought = false;
				mItem.mAccessoryTexture = mAccessory[i].mAccessoryTexture;
				mItem.mShirtSize = AccessoryItem.mSHIRT_SIZE.LONG_ARM;
				mItem.mShopCategory = AccessoryItem.mSHOP_CATEGORY.SHIRT;
				mAccessoryItem.Add(mItem);	
			}
		}
	}
	
	/// <summary>
	/// Raises the FASHION_MODE achievement event only when both a hat and a shirt are equipped;
	/// pants, GOOGLE and backpack don't count here.
	/// </summary>
	public void CheckFullCustom()
	{
		bool valid = true;
		
		if( mActiveHat == null ) 
			valid = false;
	
		if( mActiveShirt == null ) 
			valid = false;
		
		if( valid )
		{
			AchievementManager.Instance.ValidateEvent( Achievement.Type.FASHION_MODE );
		}
	}
	
	/// <summary>
	/// Counts filled slots, from 0 to 5.
	/// </summary>
	public int GetFashionCount()
	{
		int valitedItems = 0;
		if( mActiveHat != null ) valitedItems++;
		if( mActivePant != null ) valitedItems++;
		if( mActiveShirt != null ) valitedItems++;
		if( mActiveGoogle != null ) valitedItems++;
		if( mActiveBackpack != null ) valitedItems++;
		
		return valitedItems;
	}
	
	public void Save( string baseProfileKey )
	{
		// Empty slots are saved as the text "null"; Load then finds no item with that name, so the
		// slot stays empty unless an item is actually named that.
		string activeHat 		= "null";
		string activePant 		= "null";
		string activeShirt 		= "null";
		string activeGoogle 	= "null";
		string activeBackpack 	= "null";
		
		if( mActiveHat != null ) 
			activeHat = mActiveHat.mName;
		
		if( mActivePant != null ) 
			activePant = mActivePant.mName;
		
		if( mActiveShirt != null ) 
			activeShirt = mActiveShirt.mName;
		
		if( mActiveGoogle != null ) 
			activeGoogle = mActiveGoogle.mName;
		
		if( mActiveBackpack != null ) 
			activeBackpack = mActiveBackpack.mName;
		
		PreviewLabs.PlayerPrefs.SetString( baseProfileKey + LEVEL_ACCESSORY + "HAT", activeHat );
		PreviewLabs.PlayerPrefs.SetString( baseProfileKey + LEVEL_ACCESSORY + "PANT", activePant );
		PreviewLabs.PlayerPrefs.SetString( baseProfileKey + LEVEL_ACCESSORY + "SHIRT", activeShirt );
		PreviewLabs.PlayerPrefs.SetString( baseProfileKey + LEVEL_ACCESSORY + "GOOGLE", activeGoogle );
		PreviewLabs.PlayerPrefs.SetString( baseProfileKey + LEVEL_ACCESSORY + "BACKPACK", activeBackpack );
		
		// Bought flags use one key per item name, so each shirt variant is bought separately.
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			PreviewLabs.PlayerPrefs.SetBool( baseProfileKey + LEVEL_ACCESSORY + mAccessoryItem[i].mName + "_BOUGHT", mAccessoryItem[i].mBought  );
		}
	}
	
	/// <summary>
	/// Rebuilds the list first, which clears every slot and bought flag, so state from an earlier
	/// profile can't carry over.
	/// </summary>
	public void Load( string baseProfileKey )
	{
		Init();
		
		//HATS
		EquipAccessory( PreviewLabs.PlayerPrefs.GetString( baseProfileKey + LEVEL_ACCESSORY + "HAT" ) );
		
		//PANTS
		EquipAccessory( PreviewLabs.PlayerPrefs.GetString( baseProfileKey + LEVEL_ACCESSORY + "PANT" ));
		
		//SHIRT
		EquipAccessory( PreviewLabs.PlayerPrefs.GetString( baseProfileKey + LEVEL_ACCESSORY + "SHIRT" ) );
		
		//GOOGLE
		EquipAccessory( PreviewLabs.PlayerPrefs.GetString( baseProfileKey + LEVEL_ACCESSORY + "GOOGLE" )  );
		
		//BACKPACK
		EquipAccessory( PreviewLabs.PlayerPrefs.GetString( baseProfileKey + LEVEL_ACCESSORY + "BACKPACK" )  );
		
		//BOUGHT 
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			mAccessoryItem[i].mBought = PreviewLabs.PlayerPrefs.GetBool( baseProfileKey + LEVEL_ACCESSORY + mAccessoryItem[i].mName + "_BOUGHT" );
		}
	}
	
	/// <summary>
	/// Init runs first both to reset the in-memory state and to build the list whose names the
	/// bought-flag keys are made from.
	/// </summary>
	public void Delete( string baseProfileKey, bool autoFlush )
	{
		Init();
		
		//HATS
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + "HAT" );
		
		//PANTS
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + "PANT" );
		
		//SHIRT
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + "SHIRT" );
		
		//GOOGLE
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + "GOOGLE" );
		
		//BACKPACK
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + "BACKPACK" );
		
		//BOUGHT 
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + LEVEL_ACCESSORY + mAccessoryItem[i].mName + "_BOUGHT" );
		}

		// When autoFlush is false, the caller decides when PlayerPrefs.Flush runs.
		if( autoFlush ) Flush();
	}
	

	/// <summary>
	/// Marks an item as bought.
	/// </summary>
	/// <param name='mAccessoryName'>
	/// Accessory name.
	/// </param>
	public void BuyAccessory( string mAccessoryName )
	{
		//Set Accessory as Bought.
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			// Every item with a matching name is marked; an unknown name changes nothing, and
			// nothing is stored until Save runs.
			if( mAccessoryName == mAccessoryItem[i].mName )
			{
				mAccessoryItem[i].mBought = true;
			}
		}
	}
	
	/// <summary>
	/// Returns the first item with exactly this name, or null if none matches.
	/// </summary>
	public AccessoryItem GetAccessory( string mAccessoryName )
	{
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			if( mAccessoryName == mAccessoryItem[i].mName )
			{
				return mAccessoryItem[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Puts each matching item into the slot for its type, replacing what was there; an unknown
	/// name leaves all slots unchanged, and the bought flag isn't checked.
	/// </summary>
	public void EquipAccessory( string mAccessoryName )
	{
		for( int i = 0; i < mAccessoryItem.Count; ++i )
		{
			if( mAccessoryName == mAccessoryItem[i].mName )
			{
				switch( mAccessoryItem[i].mType )
				{
					case mTYPE.HAT:
						mActiveHat = mAccessoryItem[i];
					break;
					case mTYPE.PANT:
						mActivePant = mAccessoryItem[i];
					break;
					case mTYPE.GOOGLE:
						mActiveGoogle = mAccessoryItem[i];
					break;
					case mTYPE.SHIRT:
						mActiveShirt = mAccessoryItem[i];
					break;
					case mTYPE.BACKPACK:
						mActiveBackpack = mAccessoryItem[i];
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears only the in-memory slot; Save must run for the change to be stored.
	/// </summary>
	public void RemoveAccessory( mTYPE lType )
	{
		switch( lType )
		{
				case mTYPE.HAT:
					mActiveHat = null;
				break;
				case mTYPE.PANT:
					mActivePant = null;
				break;
				case mTYPE.GOOGLE:
					mActiveGoogle = null;
				break;
				case mTYPE.SHIRT:
					mActiveShirt = null;
				break;
				case mTYPE.BACKPACK:
					mActiveBackpack = null;
				break;
		}
	}

	/// <summary>
	/// Resets slots and bought flags in memory through Init; stored values change only when Save or
	/// Delete runs.
	/// </summary>
	public void Reset( string baseProfileKey, bool autoFlush )
	{
		Init();
		
		if( autoFlush ) Flush();
	}


	#endregion
	#region PRIVATE FUNCTIONS
	private void Flush()
	{
		PreviewLabs.PlayerPrefs.Flush();
	}
	#endregion
	
	/// <summary>
	/// An item's type picks which slot EquipAccessory fills and, for SHIRT, makes Init create three
	/// variants.
	/// </summary>
	public enum mTYPE
	{
		HAT			= 0,
		SHIRT		= 1,
		PANT		= 2,
		BACKPACK	= 3,
		GOOGLE		= 4
	}
}

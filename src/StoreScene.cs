/*
 * Runs the in-game store screen, which sells brain packs, two unlockable worlds, shirts in three
 * sleeve styles and other accessories. Awake builds one Shop per table by spawning panel prefabs,
 * and it routes them all through the shared tempGO, tempbtnPanel, tempVector and counter i, so
 * each panel must be created, placed and cleared before the next one starts. Taps reach ShowItem,
 * which opens a confirmation popup for brain-priced goods, starts a platform purchase for packs
 * and worlds, or toggles equipment. The popup and the store callbacks then call back into
 * ConfirmBuy or the purchase handlers. SetAmount changes the saved brain total at once, and Update
 * counts the displayed number toward that total frame by frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps a static reference to the live store, set in Awake and cleared in OnDestroy, so the popup
/// and the purchase callbacks can reach it through Instance.
/// </summary>
public class StoreScene : AbstractScreen {
	private const string DELIMITER = "x";
	static StoreScene instance = null;
	
	//camera used to render the whole scene
	public Camera oCamera = null;
	
	//button which allow player to come back to the previous screen
	public GameObject btnBack;
	
	/// <summary>
	/// The first three values are the top-level tabs. The last three are the sleeve-specific shirt
	/// lists reached from the TShirts chooser, and Back returns from them to TShirts instead of
	/// leaving the screen.
	/// </summary>
	public enum Tables
	{
		TShirts,
		Brains,
		Accessories,
		TShirtsSmall,
		TShirtsNormal,
		TShirtsLong,
	}
	
	public Tables currentTable = Tables.Brains;
	
	/// <summary>
	/// StyleSheet of the TShirts Panel
	/// </summary>
	public StyleSheet tShirtsCSS;
	
	/// <summary>
	/// StyleSheet of the Accessories Panel
	/// </summary>
	public StyleSheet accessoriesCSS;
	
	/// <summary>
	/// StyleSheet of the Brains Panel
	/// </summary>
	public StyleSheet brainsCSS;
	
	//Shop list
	Shop shopTShirts = null;
		/// <summary>
		/// Sleeve-specific shirt shops, built by FillPanelThirts in Awake. ShowTab and BlockPanel
		/// assume all three exist.
		/// </summary>
		Shop shopTShirtSmall = null;
		Shop shopTShirtNormal = null;
		Shop shopTShirtLong = null;
	Shop shopBrains = null;
	Shop shopAccessories = null;
	
	//Warning
	public WarningPopup popupBuy = null;
	
	//Temporary values
	Vector3 tempVector = new Vector3(0, 0, 0);
	/// <summary>
	/// Shared counter. The fill methods use it as their loop index, and SetPanelStore reads it to
	/// name each panel, so its value at the moment SetPanelStore runs decides the panel name.
	/// EquipItem and UnequipItem also overwrite it.
	/// </summary>
	int i = 0;
	
	//List of differente section object, use for TShirt 
	GameObject tabTShirts = null;
	//List of differente section object, use for Brains
	GameObject tabBrains = null;
	//List of differente section object, use for Accessories
	GameObject tabAccessories = null;
	
	//Tempory object for instantiation
	GameObject tempGO = null;
	/// <summary>
	/// The picture object inside the panel currently being built. SetPositionScale sets it, and the
	/// fill method sets its texture before clearing it.
	/// </summary>
	GameObject tempbtnPanel = null;
	
	/// <summary>
	/// PanelInfo of every shirt and accessory panel, filled by SetPanelInfo. EquipItem and
	/// UnequipItem search it by item name. Brain and world panels are never added.
	/// </summary>
	List<PanelInfo> allPanel = new List<PanelInfo>();

	public bool mb_forceTable = false;
	public Texture2D textureBrown = null;
	
	public GameObject loadingScreen;
		
	public SpriteText brainNumber = null;
	public GameObject scaleBrain;
	public ParticleEmitter FXBrain;
	
	/// <summary>
	/// True once a platform purchase has been requested. While it is set, ShowItem starts no new
	/// purchase and shows no store error. The success handlers grant goods only when it is set. It
	/// is cleared by a success handler, ConfirmAcceptation or ConfirmBrainPurchase.
	/// </summary>
	private bool mIsItemAsk = false;
	
	/// <summary>
	/// Becomes true once a tab has been shown. While it is true, InitToComplete and
	/// OnTransitionComplete keep the current tab. Init resets it.
	/// </summary>
	private	bool isLoad=false;
	
	/// <summary>
	/// Counting state. isDecompteBrain turns on CheckDecompte, and isBrainGoingDown picks the
	/// direction of the count.
	/// </summary>
	private bool isDecompteBrain=false;
	private bool isBrainGoingDown=false;
	
	/// <summary>
	/// The number currently displayed, which moves toward the saved BrainMoney by raisingValueBrain
	/// each frame.
	/// </summary>
	private int currentAmountBrain;
	private int raisingValueBrain;
	
	private float fCurrentTimerBrain;
	/// <summary>
	/// Divisor in SetAmount: the count step is the change divided by this and rounded away from
	/// zero, so changes of up to 1000 step by 1 per frame.
	/// </summary>
	private int globalRaisingSpeed=1000;
	
	Hashtable iTweenEffect= new Hashtable();
	Hashtable iTweenEffectFX= new Hashtable();
	/// <summary>
	/// Pulse scale for the counter and the brain icon. fTimerEmitBrain is how long, in seconds,
	/// particles keep emitting after SetAmount.
	/// </summary>
	Vector3 vEnlargeScale = new Vector3(1.2f, 1.2f, 1.2f);
	float fTimerEmitBrain = 0.5f;
	
	public Renderer mr_backPanel = null;
	public Color mc_normalColor;
	public Color mc_premiumColor;
	
	private GameObject btnTapjoyGood = null;
	
	/// <summary>
	/// Model names for the three sleeve styles, in the order No-arm, Normal, Long.
	/// FillPanelTShirtsType builds the item names OpenSection+name from these, and ShowItem matches
	/// those names.
	/// </summary>
	private string[] ms_defaultShirt = {"NoArm","Normal","Long"}; 
	
	void Awake()
	{
		// The children are looked up by fixed paths, and the shops are built here rather than in
		// Start so they exist before Init or ShowTab can run.
		instance = this;
		btnBack = transform.Find("btnBack").gameObject;
		tabTShirts = transform.Find("Tabs/Onglet_shirt").gameObject;
		tabBrains = transform.Find("Tabs/Onglet_brain").gameObject;
		tabAccessories = transform.Find("Tabs/Onglet_umbrella").gameObject;
		btnTapjoyGood = transform.Find("TempMove/StarBrain").gameObject;
							
		// The order fixes which Shop gets which panels. Each fill method leaves tempGO and
		// tempbtnPanel null when it returns.
		FillPanelTShirtsType();
		FillPanelBrains();
		FillPanelAccessories();
		
		// Arguments: panel suffix, name tag, picture. The small shop lists shirts tagged _N at
		// base cost. The normal shop lists _S at cost+25. The long shop lists _L at cost+50.
		shopTShirtSmall = FillPanelThirts(shopTShirtSmall,"s","n",RefAccessories.Instance.defaultTshirtNoArm);
		shopTShirtNormal = FillPanelThirts(shopTShirtNormal,"n","s",RefAccessories.Instance.defaultTshirtNormal);	
		shopTShirtLong= FillPanelThirts(shopTShirtLong,"l","l",RefAccessories.Instance.defaultTshirtLong);
			
	}
	
	void Start()
	{
		// Handlers are passed by method name, so these strings must keep matching Back, ShowTab
		// and TapjoyGood. The back button is tested with the store camera and the tabs with the
		// main camera.
		EventManager.Instance.AddEvent( btnBack, EventManager.InputType.ON_RELEASE, this, "Back",null ,this.oCamera );
		EventManager.Instance.AddEvent( tabTShirts, EventManager.InputType.ON_RELEASE, this, "ShowTab", Tables.TShirts, Camera.main );
		EventManager.Instance.AddEvent( tabBrains, EventManager.InputType.ON_RELEASE, this, "ShowTab", Tables.Brains, Camera.main );
		EventManager.Instance.AddEvent( tabAccessories, EventManager.InputType.ON_RELEASE, this, "ShowTab", Tables.Accessories, Camera.main );
		EventManager.Instance.AddEvent( btnTapjoyGood, EventManager.InputType.ON_RELEASE, this, "TapjoyGood", null, Camera.main );
	}

	/// <summary>
	/// Resets the screen each time it is entered. It stops any particles and any running count,
	/// hides the loading overlay, unblocks input, and shows the saved brain total directly.
	/// Clearing isLoad lets the next transition choose the tab, and CheckPanelBrain refreshes the
	/// world panels for unlocks made since they were built.
	/// </summary>
	public override void Init()
	{
		FXBrain.emit = false;
		
		TapjoyManagerStart.Instance.ShowBanner();
		
		StopCount(brainNumber.transform.parent,"brain");
		HideLoadingScreen();	
		
		BlockPanel(false);
		
		currentAmountBrain= ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
		isDecompteBrain=false;
		brainNumber.Text ="x"+ ProgressionManager.Instance.MoneyDataInfo.BrainMoney.ToString();
		
		Camera.main.orthographicSize=.5f;					
		popupBuy.Hide();
		
		isLoad=false;
		
		CheckPanelBrain();
	}
	
	void TapjoyGood()
	{
		// Ignored while a popup is open. Without internet it shows a one-button no-connection
		// message and blocks the panels.
		if( popupBuy.isShow == false)
		{
			if(InAppPurchaseManager.Instance.GotInternet)
			{
				TapjoyManagerStart.Instance.ShowPromo();				
			}
			else
			{
				BlockPanel(true);
				popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
				PlaySoundPopup();
				popupBuy.HideNo();
				popupBuy.Definition.Text = Language.Get("NO_CONNECTION");
			}
		}
	}
	
	public override void InitToComplete()
	{
		// Shows Brains unless another screen has asked for a specific table through
		// ProgressionManager. ShowTab then clears that request, so it is used only once.
		if( isLoad==false) // so it will not override if they just did come back 
		{
			if( ProgressionManager.Instance.mb_storeForceTable == false)
			{
				ShowTab(Tables.Brains);
			}
			else
			{
				ShowTab(ProgressionManager.Instance.storeCurrentTable);
			}
		}		
	}
	
	public override void OnScreenLeave()
	{
		TapjoyManagerStart.Instance.HideBanner();
	}
	
	
	public override void OnTransitionComplete()
	{
		// Resets the camera size and picks the starting tab, then repeats the same check through
		// InitToComplete. Once ShowTab has set isLoad, that repeat does nothing.
		Camera.main.orthographicSize=.5f;
		
		if(isLoad==false)
		{
			if( ProgressionManager.Instance.mb_storeForceTable == false)
			{
				ShowTab(Tables.Brains);
			}
			else
			{
				ShowTab(ProgressionManager.Instance.storeCurrentTable);
			}
		}
		InitToComplete();
	}
	
	void Update()
	{
		// Advances the brain count and ends particle bursts once per frame.
		CheckDecompte();
		CheckEmit();
	}
	
	//Destroy the instance once left
	void OnDestroy()
	{
		// Empties the tween tables and the panel list before dropping all references, and clears
		// the static Instance so no stale store is reached.
		iTweenEffect.Clear();
		iTweenEffectFX.Clear();
		allPanel.Clear();
		
		instance = null;
		this.oCamera = null;
		
		btnBack = null;
		
		tShirtsCSS = null;
		accessoriesCSS = null;
		brainsCSS = null;
		
		popupBuy = null;
		
		textureBrown = null;
		loadingScreen = null;
		
		brainNumber = null;
		scaleBrain = null;
		FXBrain = null;
		
		//List of shop
		shopTShirts = null;
			shopTShirtSmall = null;
			shopTShirtNormal = null;
			shopTShirtLong= null;
		 	
		shopBrains = null;
		shopAccessories = null;
		
		allPanel = null;
		
		//List of differente section object, use for TShirt 
		tabTShirts = null;
		//List of differente section object, use for Brains
		tabBrains = null;
		//List of differente section object, use for Accessories
		tabAccessories = null;

		//Tempory object for instantiation
		tempGO = null;
		tempbtnPanel = null;
		
		iTweenEffect = null;
		iTweenEffectFX = null;
	}
	
	
	//use to set dimention of the panel
	private void SetDimention()
	{
		// Adjusts layout for a few exact screen sizes, and 1280 covers any height. It works on
		// tempGO and its parent shop, so it runs only while a panel is being placed, from
		// SetPositionScale after tempGO has been parented. The background is resized on every
		// panel created. At other resolutions the prefab defaults stay.
		if(Screen.width == 480 && Screen.height == 320)
		{
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 450;
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 7000f;
			tempGO.transform.parent.GetComponent<PanelManager>().objectDistance = 250f;
		}
		else if(Screen.width == 800 && Screen.height == 480 || Screen.width == 854 && Screen.height == 480)
		{
			transform.Find("SouvenirBG").localScale =new Vector3(1.2f,0.9f,1.2f);
			transform.Find("SouvenirBG/ZombieFull").localScale =new Vector3(1f,0.9f,0.7f);
			transform.Find("SouvenirBG/ZombieFull").localPosition =new Vector3(1.35f,-1.1f,-3f);
			
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 500;
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 11000f;
			tempGO.transform.parent.GetComponent<PanelManager>().objectDistance = 300f;
		}
		else if(Screen.width == 960 && Screen.height == 640)
		{
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 500;
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 15000f;
			tempGO.transform.parent.GetComponent<PanelManager>().objectDistance = 300f;
		}
		else if(Screen.width == 1024 && Screen.height == 600)
		{
			transform.Find("SouvenirBG").localScale =new Vector3(1.2f,0.965f,1.2f);
			transform.Find("SouvenirBG/ZombieFull").localScale =new Vector3(1f,0.9f,0.7f);
			transform.Find("SouvenirBG/ZombieFull").localPosition =new Vector3(1.35f,-1.3f,-3f);
			
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 500;
			tempGO.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 15000f;
			tempGO.transform.parent.GetComponent<PanelManager>().objectDistance = 300f;
		}
		else if( Screen.width == 1280)
		{
			transform.Find("SouvenirBG").localScale =new Vector3(1.2f,0.9205f,1.2f);
			transform.Find("SouvenirBG/ZombieFull").localScale =new Vector3(1f,0.9f,0.7f);
			transform.Find("SouvenirBG/ZombieFull").localPosition =new Vector3(1.35f,-1.2f,-3f);
			
		}
	}
		
	private Shop SetShop(Shop oi_shopToSet,string si_whereToFind)
	{
		// The incoming value is replaced by a new Shop component added to the child
		// PanelManager/<name>, so callers must assign the return value. Each shop clicks and
		// renders through the store camera, with a fixed spacing of 450 and an offset of -40.
		oi_shopToSet = transform.Find("PanelManager/"+si_whereToFind).gameObject.AddComponent<Shop>();
		oi_shopToSet.clickCamera = this.oCamera;
		oi_shopToSet.oCamera = this.oCamera;
		oi_shopToSet.objectDistance = 450f;
		oi_shopToSet.distY = -40;
		oi_shopToSet.isFix = true;		
		return oi_shopToSet;
	}
	
	private void SetPanelStore(string panelType)
	{
		// Loads the prefab by name under Prefabs and names the instance from the shared counter so
		// it sorts and can be found by path. For example, i=1 gives Panel01 and i=12 gives
		// Panel12.
		tempGO = Instantiate(Resources.Load("Prefabs/" + panelType), Vector3.zero, Quaternion.identity) as GameObject;
		if( i<10)
		{
			tempGO.name = "Panel0" + i;
		}
		else
		{
			tempGO.name = "Panel" + i;
		}
		
		tempGO.GetComponent<StyleSheet>().oCamera = this.oCamera;
	}
	
	private void SetPositionScale(string si_type,float fi_scale,GameObject gi_toInstantiate,Shop gi_ToPutIn)
	{
		// Places the panel under its shop, then spawns the picture with uniform scale under the
		// panel's Polaroid child. The position comes from the type key.
		tempGO.transform.parent = gi_ToPutIn.transform;
		
		tempbtnPanel = Instantiate(gi_toInstantiate, Vector3.zero, Quaternion.identity) as GameObject;
		tempVector.x = fi_scale;
		tempVector.y = fi_scale;
		tempVector.z = fi_scale;
		
		tempbtnPanel.transform.localScale = tempVector;
		tempbtnPanel.transform.parent = tempGO.transform.Find("Polaroid");
		
		// A key with no case leaves tempVector at (scale, scale, scale) from the lines above, and
		// that becomes the local position. Accessories pass their item name, so new accessory
		// names may need a case here.
		switch(si_type)
		{
			case "tshirtType":
				tempVector.x = -0.2f;
				tempVector.y = 2.6f;
				tempVector.z = -1f;
				break;
			case "tshirt":
			case "HatJapanBandana":
			case "Google":
			case "HatBasket":
			case "HatBomb":
			case "HatBownling":
			case "HatRadish":
			case "PantBoxer":
			case "Backpack1":
				tempVector.x = 0;
				tempVector.y = 1.9f;
				tempVector.z = -1f;
				break;
			case "brain0":
				tempVector.x = 0.6f;
				tempVector.y = 1.9f;
				tempVector.z = -0.5f;
				break;
			case "brain1":
			case "brain3":
				tempVector.x = 0.35f;
				tempVector.y = 1.9f;
				tempVector.z = -1f;
				break;
			case "Mariachi":
				tempVector.x = -0.4f;
				tempVector.y = 1.3f;
				tempVector.z = -1f;
				break;			
			case "World Desert":
				tempVector.x = 0f;
				tempVector.y = 1.65f;
				tempVector.z = 0f;
				break;
			case "World Bayou":
				tempVector.x = 0f;
				tempVector.y = 1.9f;
				tempVector.z = 0f;
				break;
												
			
		}
		
		tempbtnPanel.transform.localPosition = tempVector;
		
		// Needs tempGO already parented to the shop, because SetDimention reads the PanelManager
		// on that parent.
		SetDimention();
	}
	
	
	private void CheckPanelBrain()
	{
		// Panel01 and Panel02 are the Desert and Bayou panels, named by FillPanelBrains when i was
		// 1 and 2. The BonusNumber check makes each update happen once, because the price label is
		// destroyed here or at build time.
		if(ProgressionManager.Instance.DesertUnlock && shopBrains.transform.Find("Panel01/Polaroid/BonusNumber") != null)
		{
			Destroy(shopBrains.transform.Find("Panel01/Polaroid/BonusNumber").gameObject);
			shopBrains.transform.Find("Panel01/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("CheckMarkDone");
			shopBrains.transform.Find("Panel02/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("Locked");
		}
		
		if(ProgressionManager.Instance.BayouUnlock && shopBrains.transform.Find("Panel02/Polaroid/BonusNumber") != null)
		{
			Destroy(shopBrains.transform.Find("Panel02/Polaroid/BonusNumber").gameObject);
			shopBrains.transform.Find("Panel02/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("CheckMarkDone");	
		}
	}
	
	
	private void FillPanelTShirtsType()
	{
		// Builds the chooser shown on the TShirts tab: three panels priced 0 whose items open the
		// matching sleeve table through ShowItem.
		shopTShirts = SetShop(shopTShirts,"PanelTShirt");

		for (i = 1; i <= 3; i++)
		{
			// i runs 1 to 3 so the panels are named Panel01 to Panel03 and ms_defaultShirt[i-1]
			// picks the style.
			SetPanelStore("PanelSection");
			
			//Position and scale of the images
			SetPositionScale("tshirtType",50f,RefAccessories.Instance.GetObjectByName(ms_defaultShirt[i-1]),shopTShirts);
			//Add the item Name
			shopTShirts.AddItems("OpenSection"+ms_defaultShirt[i-1],0);		
			
			//Add the texture
			tempbtnPanel.renderer.material.mainTexture =textureBrown;
			
			// Cleared so the next iteration cannot touch the panel just finished.
			tempGO = null;
			tempbtnPanel = null;
		}
	}	
	

	
	private Shop FillPanelThirts(Shop io_panelShopToFill,string is_extantionPanel,string is_extantionCategory,GameObject io_toPutIn)
	{
		// The shop lives under PanelManager/panelTshirt_<suffix>. It holds every SHIRT accessory
		// whose name contains an underscore followed by the uppercased tag. For example, tag n
		// keeps names containing _N.
		io_panelShopToFill= SetShop(io_panelShopToFill,"panelTshirt_"+is_extantionPanel.ToLower());
		
		List <AccessoryItem> io_shopTShirts = new List <AccessoryItem>();
		List <AccessoryItem> io_shopList = AccessoryManager.Instance.AccessoryList;
		
		for (i = 0 ; i < io_shopList.Count; ++i)
		{
			if(io_shopList[i].mShopCategory == AccessoryItem.mSHOP_CATEGORY.SHIRT && io_shopList[i].mName.IndexOf("_"+is_extantionCategory.ToUpper()) != -1)
			{
				io_shopTShirts.Add(io_shopList[i]);
			}
		}
	
		// Reset because the filter loop above used i. Incrementing before SetPanelStore makes the
		// names start at Panel01.
		i = 0;
		
		foreach(AccessoryItem accessory in io_shopTShirts)
		{
			i++;
			SetPanelStore("PanelStore");
			
			//Set text
			switch(is_extantionCategory)
			{
				case "n":
					tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="x"+ accessory.mMoneyCost.ToString();
					break;
				case "s":
					tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="x"+ (accessory.mMoneyCost + 25).ToString();
					break;
				case "l":
					tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="x"+ (accessory.mMoneyCost + 50).ToString();
					break;
			}
			
			// Records ownership and equip state. The PanelInfo cost keeps the unadjusted
			// mMoneyCost.
			SetPanelInfo(accessory,tempGO);
			
			//Position and scale of the images
			SetPositionScale("tshirt",50f,io_toPutIn,io_panelShopToFill);
			
			//Add the texture
			tempbtnPanel.renderer.material.mainTexture =accessory.mAccessoryTexture;
			
			switch(is_extantionCategory)
			{
				case "n":
					io_panelShopToFill.AddItems(accessory.mName,accessory.mMoneyCost);				
					break;
				case "s":
					io_panelShopToFill.AddItems(accessory.mName,accessory.mMoneyCost + 25);
					break;
				case "l":
					io_panelShopToFill.AddItems(accessory.mName,accessory.mMoneyCost + 50);		
					break;
			}

			tempGO = null;
			tempbtnPanel = null;
		}
		
		return io_panelShopToFill;
	}
	
	private void FillPanelBrains()
	{
		// Six fixed panels: 1 is Desert, 2 is Bayou, 3 to 6 are brain packs. The names Panel01 and
		// Panel02 are relied on by CheckPanelBrain and WorldIsBought.
		shopBrains = SetShop(shopBrains,"PanelBrains");
	
		for (i = 1; i <= 6; i++)
		{
			SetPanelStore("PanelStore");
			
			// Brain panels have no bonus logo, and they are not registered with SetPanelInfo or
			// allPanel.
			Destroy(tempGO.transform.Find("Polaroid/Bonus").gameObject);
			
			switch(i)
			{
				//World Desert
			case 1:
				SetPositionScale("World Desert",12f,RefAccessories.Instance.mo_worldDesert,shopBrains);
				
				if(!ProgressionManager.Instance.DesertUnlock)
				{
					tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");
					tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$0.99";
				}
				else
				{
					tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("CheckMarkDone");
					Destroy(tempGO.transform.Find("Polaroid/BonusNumber").gameObject);
				}
				
				// Worlds are added with cost 1. ShowItem routes them by name to the platform
				// store, not to the brain balance.
				shopBrains.AddItems("World Desert",1);
				break;
				//World Bayou
			case 2:
				SetPositionScale("World Bayou",13f,RefAccessories.Instance.mo_worldBayou,shopBrains);
				
				if(!ProgressionManager.Instance.BayouUnlock)
				{
					// Bayou shows cantbuy until Desert is owned. ShowItem enforces the same order
					// with ShowPopupBuyPrevious.
					if(ProgressionManager.Instance.DesertUnlock)
						tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");
					else
						tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("cantbuy");
					
					tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$0.99";
				}
				else
				{
					tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("CheckMarkDone");
					Destroy(tempGO.transform.Find("Polaroid/BonusNumber").gameObject);
				}
				
				shopBrains.AddItems("World Bayou",1);
				break;
				//200 Brains
			case 3:
				SetPositionScale("brain1",50,RefAccessories.Instance.brain,shopBrains);
				tempbtnPanel.transform.Find("BonusNumber").GetComponent<SpriteText>().Text = "x200";
				tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$1.99";
				// The item name is Brain plus i, giving Brain 3 to Brain 6. The cost is the pack
				// size, and ShowItem sends it as text to Purchase. For example, Brain 4 is
				// requested as 600.
				shopBrains.AddItems("Brain "+i, 200);
				tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");		
				break;
				//600 Brains
			case 4:
				SetPositionScale("brain1",50,RefAccessories.Instance.brain,shopBrains);
				tempbtnPanel.transform.Find("BonusNumber").GetComponent<SpriteText>().Text = "x600";
				tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$4.99";
				shopBrains.AddItems("Brain "+i, 600);
				tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");	
				break;
				//950 Brains
			case 5:
				SetPositionScale("brain1",50,RefAccessories.Instance.brain,shopBrains);
				tempbtnPanel.transform.Find("BonusNumber").GetComponent<SpriteText>().Text = "x950";
				tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$6.99";
				shopBrains.AddItems("Brain "+i, 950);
				tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");	
				break;
				//1500 Brains
			case 6:
				SetPositionScale("brain3",50,RefAccessories.Instance.brain,shopBrains);
				tempbtnPanel.transform.Find("BonusNumber").GetComponent<SpriteText>().Text = "x1500";
				tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="$9.99";
				shopBrains.AddItems("Brain "+i, 1500);
				tempGO.GetComponent<PanelInfo>().m_EquipLock.PlayAnim("Locked");							
				break;
			}
			
			tempGO = null;
			tempbtnPanel = null;
		}
	}
	
	private void FillPanelAccessories()
	{
		//Find the shop
		shopAccessories = SetShop(shopAccessories,"PanelAccessories");
		
		// Everything that is not a shirt goes on the Accessories tab, after a fixed Mariachi
		// power-up panel.
		List <AccessoryItem> io_shopAccessories = new List <AccessoryItem>();
		List <AccessoryItem> io_shopList = AccessoryManager.Instance.AccessoryList;
		
		for (i = 0 ; i < io_shopList.Count; ++i)
		{
			if(io_shopList[i].mShopCategory != AccessoryItem.mSHOP_CATEGORY.SHIRT)
			{
				io_shopAccessories.Add(io_shopList[i]);
			}
		}
	
		// Mariachi takes Panel01, so the accessories are named from Panel02 on.
		i = 1;
		
		SetPanelStore("PanelStore");
		tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text = "x100";
		
		// Mariachi has a fixed cost of 100 and no SetPanelInfo record. ShowItem handles it by name
		// and ConfirmBuy adds to the power-up stock.
		shopAccessories.AddItems("Mariachi", 100);
		tempGO.transform.Find("Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("Locked");
		
		SetPositionScale("Mariachi",0.3f,RefAccessories.Instance.mariachi,shopAccessories);
		
		tempGO = null;
		tempbtnPanel = null;

		foreach(AccessoryItem accessory in io_shopAccessories)
		{			
			i++;
			SetPanelStore("PanelStore");
			tempGO.transform.Find("Polaroid/BonusNumber").GetComponent<SpriteText>().Text ="x"+ accessory.mMoneyCost.ToString();
			
			SetPanelInfo(accessory,tempGO);
						
			
			//Position and scale of the images
			SetPositionScale(accessory.mName,50f,RefAccessories.Instance.GetObjectByName(accessory.mName),shopAccessories);
			shopAccessories.AddItems(accessory.mName,accessory.mMoneyCost);

			tempGO = null;
			tempbtnPanel = null;			
		}
	}
	
	private void SetPanelInfo(AccessoryItem _item,GameObject _panel)
	{
		// Fills the panel's PanelInfo from the accessory and sets its lock icon to Locked,
		// CheckMarkDone or Unequip. Owned items lose their price graphics.
		PanelInfo io_tempPanelInfo = _panel.GetComponent<PanelInfo>();
		
		io_tempPanelInfo.bonusLogo = _panel.transform.Find("Polaroid/Bonus").gameObject;
		io_tempPanelInfo.bonusNumber = _panel.transform.Find("Polaroid/BonusNumber").gameObject;
		io_tempPanelInfo.m_EquipLock.PlayAnim("Locked");
		
		if(_item.mBought == false)
		{
			io_tempPanelInfo.m_EquipLock.PlayAnim("Locked");
			io_tempPanelInfo.isBuy = false;
		}
		else
		{
			// Destroyed Unity objects compare equal to null, so later calls on the same panel skip
			// this block.
			if(io_tempPanelInfo.bonusLogo != null)
			{
				Destroy(io_tempPanelInfo.bonusLogo);
				Destroy(io_tempPanelInfo.bonusNumber);
			}
			
			// An owned item counts as equipped when it is the active item in any of the five
			// slots.
			if( (AccessoryManager.Instance.ActiveShirt == _item) || (AccessoryManager.Instance.ActivePant == _item)  || (AccessoryManager.Instance.ActiveHat == _item)  || (AccessoryManager.Instance.ActiveGoogle == _item) || (AccessoryManager.Instance.ActiveBackpack == _item) )
			{
				io_tempPanelInfo.isEquip = true;
				io_tempPanelInfo.m_EquipLock.PlayAnim("CheckMarkDone");
			}
			else
			{
				io_tempPanelInfo.m_EquipLock.PlayAnim("Unequip");
				io_tempPanelInfo.isEquip = false;
			}
			
			io_tempPanelInfo.isBuy = true;
		}
		
		io_tempPanelInfo.accessoryType = _item.mType;
		io_tempPanelInfo.ms_name = _item.mName;
		io_tempPanelInfo.cost = _item.mMoneyCost;
		
		allPanel.Add(io_tempPanelInfo);
	}
	
	//Manage the shop
	public void ShowItem(string itemToShow,int itemCost)
	{
		// Routes by substring, so the order of tests matters. Any name containing Brain takes the
		// purchase path before any other check. A name matching none of the special cases is
		// looked up as an accessory.
		if(itemToShow.IndexOf("Brain") != -1) //if we ask for a new brain
		{
			// Starts a platform purchase only when none is pending, the store is available and
			// there is internet. Otherwise it shows a one-button error, unless a request is
			// already pending.
			if(mIsItemAsk == false && InAppPurchaseManager.Instance.ShopAvailable && InAppPurchaseManager.Instance.GotInternet)
			{
				// In the editor the panels stay unblocked and no loading overlay appears, but the
				// purchase request still starts.
				if(SystemInfo.deviceModel != "UnityEditor")
				{
					BlockPanel(true);
					popupBuy.isShow = true;
					ShowLoadingScreen();
				}
				
				StartCoroutine((OpenShop(itemCost.ToString())));
			}
			else if(mIsItemAsk == false)
			{
								
				BlockPanel(true);
				popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
				
				PlaySoundPopup();
				
				popupBuy.HideNo();
				if(!InAppPurchaseManager.Instance.GotInternet)
				{
					popupBuy.Definition.Text = Language.Get("NO_CONNECTION");
				}
				else
				{
					popupBuy.Definition.Text = Language.Get("STORE_UNREACH_ANDROID");
				}
			}
		}
		
		else if(itemToShow.IndexOf("OpenSection") != -1)
		{
			switch(itemToShow)
			{
				// Section names come from ms_defaultShirt and open the matching sleeve table.
				case "OpenSectionNoArm" :
					ShowTab(StoreScene.Tables.TShirtsSmall);
					break;
				case "OpenSectionNormal" :
					ShowTab(StoreScene.Tables.TShirtsNormal);
					break;
				case "OpenSectionLong" :
					ShowTab(StoreScene.Tables.TShirtsLong);
					break;
					
			}
				
				
		}		
		else if(itemToShow.IndexOf("Mariachi") != -1)
		{
			// Blocks the panels before the balance check, so both the buy popup and the
			// not-enough-brains popup open over blocked panels.
			BlockPanel(true);
			
			if(ProgressionManager.Instance.MoneyDataInfo.BrainMoney >= itemCost)
			{
				if(popupBuy.isShow == false)
				{
					popupBuy.Show(WarningPopup.PopupType.BUYMARIACHI);
					PlaySoundPopup();
					popupBuy.costItem = itemCost;
					popupBuy.itemName = itemToShow;
					popupBuy.Definition.Text = Language.Get("BUY_CONFIRM") +" "+ itemCost.ToString() +" Brains";
				}
			}
			else //if the user doesnt have enough brains
			{
				popupBuy.Show(WarningPopup.PopupType.GOBUYBRAIN);
				PlaySoundPopup();
				popupBuy.Definition.Text = Language.Get("NO_BRAIN");
			}
		}

			
		else if(itemToShow.IndexOf("World Desert") != -1)
		{
			// Once Desert is owned, tapping it does nothing.
			if(!ProgressionManager.Instance.DesertUnlock)
			{
				if( mIsItemAsk == false && InAppPurchaseManager.Instance.ShopAvailable && InAppPurchaseManager.Instance.GotInternet)
				{
					if(SystemInfo.deviceModel != "UnityEditor")
					{
						BlockPanel(true);
						popupBuy.isShow = true;
						ShowLoadingScreen();
					}
					
					StartCoroutine(OpenShop("Desert"));
				}
				else if(mIsItemAsk == false)
				{
					BlockPanel(true);
					popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
					
					PlaySoundPopup();
					
					popupBuy.HideNo();
					
					if(!InAppPurchaseManager.Instance.GotInternet)
					{
						popupBuy.Definition.Text = Language.Get("NO_CONNECTION");
					}
					else
					{
						popupBuy.Definition.Text = Language.Get("STORE_UNREACH_ANDROID");
					}
				}
			}
		}
		
		else if(itemToShow.IndexOf("World Bayou") != -1)
		{
			
			if(!ProgressionManager.Instance.BayouUnlock)
			{				
				if( mIsItemAsk == false && InAppPurchaseManager.Instance.ShopAvailable && InAppPurchaseManager.Instance.GotInternet)
				{
					// Bayou can be bought only after Desert. Otherwise a notice about buying the
					// previous world is shown.
					if(ProgressionManager.Instance.DesertUnlock)
					{
						if(SystemInfo.deviceModel != "UnityEditor")
						{
							BlockPanel(true);
							popupBuy.isShow = true;
							ShowLoadingScreen();
						}
						
						StartCoroutine(OpenShop("Bayou"));
					}
					else
					{
						ShowPopupBuyPrevious();
					}
				}
				else if(mIsItemAsk == false)
				{
					BlockPanel(true);
					popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
					
					PlaySoundPopup();
					
					popupBuy.HideNo();
					
					if(!InAppPurchaseManager.Instance.GotInternet)
					{
						popupBuy.Definition.Text = Language.Get("NO_CONNECTION");
					}
					else
					{
						popupBuy.Definition.Text = Language.Get("STORE_UNREACH_ANDROID");
					}
				}
			}
		}

		else if(!AccessoryManager.Instance.GetAccessory(itemToShow).mBought) //if its not bought show appropriate popup else equip it
		{
			BlockPanel(true);
			
			if(ProgressionManager.Instance.MoneyDataInfo.BrainMoney >= itemCost)
			{
				if(popupBuy.isShow == false)
				{
					popupBuy.Show(WarningPopup.PopupType.BUY);
					PlaySoundPopup();
					popupBuy.costItem = itemCost;
					popupBuy.itemName = itemToShow;
					popupBuy.Definition.Text = Language.Get("BUY_CONFIRM") +" "+ itemCost.ToString() +" Brains";
				}
			}
			else //if the user doesnt have enough brains
			{
				popupBuy.Show(WarningPopup.PopupType.GOBUYBRAIN);
				popupBuy.Definition.Text = Language.Get("NO_BRAIN");
				PlaySoundPopup();
			}
		}
		else //else equip the thing
		{
			if(AudioManager.Instance)
			{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER,Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}

			// Tapping the item active in any slot unequips it from that slot. Any other owned item
			// is equipped.
			if(AccessoryManager.Instance.ActiveGoogle == AccessoryManager.Instance.GetAccessory(itemToShow))
			{
				AccessoryManager.Instance.RemoveAccessory(AccessoryManager.mTYPE.GOOGLE);
				UnequipItem(itemToShow);
			}
			else if(AccessoryManager.Instance.ActiveHat == AccessoryManager.Instance.GetAccessory(itemToShow))
			{
				AccessoryManager.Instance.RemoveAccessory(AccessoryManager.mTYPE.HAT);
				UnequipItem(itemToShow);
			}
			else if(AccessoryManager.Instance.ActivePant == AccessoryManager.Instance.GetAccessory(itemToShow))
			{
				AccessoryManager.Instance.RemoveAccessory(AccessoryManager.mTYPE.PANT);
				UnequipItem(itemToShow);
			}
			else if(AccessoryManager.Instance.ActiveShirt == AccessoryManager.Instance.GetAccessory(itemToShow))
			{
				AccessoryManager.Instance.RemoveAccessory(AccessoryManager.mTYPE.SHIRT);
				UnequipItem(itemToShow);
			}
			else if(AccessoryManager.Instance.ActiveBackpack == AccessoryManager.Instance.GetAccessory(itemToShow))
			{
				AccessoryManager.Instance.RemoveAccessory(AccessoryManager.mTYPE.BACKPACK);
				UnequipItem(itemToShow);
			}
			else
			{			
				EquipItem(itemToShow);
			}
		}
		
	}

	/// <summary>
	/// The short wait lets the loading overlay appear before the purchase request. mIsItemAsk is
	/// set only after Purchase returns, so the success handlers grant goods only after that point.
	/// </summary>
	private IEnumerator OpenShop(string is_itemCost)
	{
		yield return new WaitForSeconds (0.1f);
		
		InAppPurchaseManager.Instance.Purchase(is_itemCost);
		
		mIsItemAsk = true;
	}
	
	private void PlaySoundPopup()
	{
		if(AudioManager.Instance != null)
		{
			//play sound bouton
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_HUD_IN,Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
	}
	
	private void ShowPopupBuyPrevious()
	{
		// One-button notice with no purchase attempt. The panels stay blocked and popupBuy.isShow
		// stays true until ConfirmAcceptation runs.
		popupBuy.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		popupBuy.definition.Text = Language.Get("SHOP_PREVIUS");		
		popupBuy.HideNo();
	}
	
	/// <summary>
	/// Clears the pending purchase, unblocks the current table and marks the popup closed.
	/// </summary>
	public void ConfirmAcceptation()
	{
		mIsItemAsk = false;
		BlockPanel(false);
		popupBuy.isShow = false;
	}
	
	public  void ConfirmBuy(BuyType buyType,int _itemCost,string item,int fuelQte)
	{		
		// The popup is hidden and the panels unblocked first, so ShowTab's guard accepts the
		// Brains case below.
		popupBuy.Hide();
		BlockPanel(false);
		
		switch(buyType)
		{
			case BuyType.Items:
				
				// Marks the item owned, equips it and counts the balance down by the cost. For
				// example, a 40-brain item takes 300 to 260.
				AccessoryManager.Instance.BuyAccessory(item);
				EquipItem(item);

				SetAmount(-_itemCost, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");

				break;
				
			case BuyType.Brain:
				ShowTab(Tables.Brains);
				break;
				
			case BuyType.Jerrican:			
				SetAmount(-_itemCost, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");	
					
				// Runs after the cost has already been taken from BrainMoney by SetAmount.
				ProgressionManager.Instance.CheckCollectable();
						
				break;
				
			case BuyType.Mariachi:
				ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock++;
			
				SetAmount(-_itemCost, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				break;
				
		}
		
		
		// Saves after every outcome, including the Brain case.
		ProfileManager.Instance.SaveGame();
	}
	
	public void UnConfirm()
	{
		BlockPanel(false);
	}
	
	public void ShowTab(Tables tabToShow)
	{
		// Ignored while a popup is open, before the shops exist, or while the Accessories, Brains
		// or TShirts shop has input blocked.
		if(popupBuy.isShow == false && shopTShirts != null && shopAccessories.BlockInput == false && shopBrains.BlockInput == false && shopTShirts.BlockInput == false)
		{
			// Marks that a tab has been chosen, so OnTransitionComplete and InitToComplete keep
			// it.
			isLoad=true;
		//put to Hide all panel
		shopTShirts.Hide();
			// Every shop is hidden first, and each tab style sheet is set back to zIndex 1. The
			// chosen shop is shown and reset with ForceZero, and its tab gets zIndex -1. The
			// sleeve tables raise the t-shirt tab.
			shopTShirtSmall.Hide();
			shopTShirtNormal.Hide();
			shopTShirtLong.Hide();
		shopBrains.Hide();
		shopAccessories.Hide();
		
		tShirtsCSS.zIndex = 1;
		brainsCSS.zIndex = 1;
		accessoriesCSS.zIndex = 1;
				
		switch(tabToShow)
		{
		// Top-level tabs pass null to SetActiveParts, and the sleeve tables do not. Only Brains
		// uses the premium background color.
		case Tables.TShirts:
			shopTShirts.Show();
			shopTShirts.ForceZero();
			tShirtsCSS.zIndex = -1;
			AccessoryLinkerShop.Instance.SetActiveParts(null);
			mr_backPanel.material.SetColor("_Color",mc_normalColor);
			break;
		case Tables.TShirtsSmall:
			shopTShirtSmall.Show();
			shopTShirtSmall.ForceZero();
			tShirtsCSS.zIndex = -1;
			mr_backPanel.material.SetColor("_Color",mc_normalColor);
			break;
		case Tables.TShirtsNormal:
			shopTShirtNormal.Show();
			shopTShirtNormal.ForceZero();
			tShirtsCSS.zIndex = -1;
			mr_backPanel.material.SetColor("_Color",mc_normalColor);
			break;
		case Tables.TShirtsLong:
			shopTShirtLong.Show();
			shopTShirtLong.ForceZero();
			tShirtsCSS.zIndex = -1;
			mr_backPanel.material.SetColor("_Color",mc_normalColor);
			break;
		case Tables.Brains:
			shopBrains.Show();
			shopBrains.ForceZero();
			brainsCSS.zIndex = -1;
			AccessoryLinkerShop.Instance.SetActiveParts(null);
			mr_backPanel.material.SetColor("_Color",mc_premiumColor);
			break;
		case Tables.Accessories:
			shopAccessories.Show();
			shopAccessories.ForceZero();
			accessoriesCSS.zIndex = -1;
			AccessoryLinkerShop.Instance.SetActiveParts(null);
			mr_backPanel.material.SetColor("_Color",mc_normalColor);
			break;
		}
		
		currentTable = tabToShow;
		
		PlayBtnSnd();
	
		// Clears any forced table so it applies to one visit only.
		ProgressionManager.Instance.mb_storeForceTable = false;
		ProgressionManager.Instance.storeCurrentTable = Tables.Brains;
		}
	}
	
	public void Back()
	{
		// Ignored while a popup is open or a screen transition is running.
		if(popupBuy.isShow == false && ScreenManager.Instance.IsTransit == false)
		{
			if( currentTable == Tables.TShirtsLong || currentTable == Tables.TShirtsNormal ||currentTable == Tables.TShirtsSmall)
			{
				ShowTab(Tables.TShirts);
			}
			else
			{
				PlayBtnSnd();
			
				ScreenManager.Instance.PreviousPage();
			} 
		}
	}
	
	public static StoreScene Instance
	{
		get
		{
			return instance;
		}
	}
	
	//Block every panel for scroll
	void BlockPanel(bool ib_active)
	{
		// Only the shop of the current table is blocked, along with the back button. Switching
		// tables while blocked leaves the old shop's flag as it was.
		switch(currentTable)
		{
		case Tables.Accessories:
			shopAccessories.BlockInput = ib_active;
			break;
		case Tables.Brains:
			shopBrains.BlockInput = ib_active;
			break;
		case Tables.TShirts:
			shopTShirts.BlockInput = ib_active;
			break;
		case Tables.TShirtsLong:
			shopTShirtLong.BlockInput = ib_active;
			break;
		case Tables.TShirtsNormal:
			shopTShirtNormal.BlockInput = ib_active;
			break;
		case Tables.TShirtsSmall:
			shopTShirtSmall.BlockInput = ib_active;
			break;
		}
		btnBack.GetComponent<ScaleOnPress>().IsBlock = ib_active;
	}
	
	/// <summary>
	/// Key words the item name in order to equip it
	/// </summary>
	/// <param name="_itemName"></param>
	private void EquipItem(string _itemName)
	{
		// GOOGLE is the default when no panel has this name.
		AccessoryManager.mTYPE currentType = AccessoryManager.mTYPE.GOOGLE;
		
		for(i = 0; i < allPanel.Count; i++)
		{
			if(allPanel[i].ms_name == _itemName)
			{
				currentType = allPanel[i].accessoryType;
				break;
			}
		}
			
		// Among panels of the same slot type, the chosen item gets a check mark and is marked
		// owned. Other owned items of that type show Unequip. Unowned ones keep Locked. The
		// AccessoryManager is updated last.
		for(i = 0; i < allPanel.Count; i++)
		{
			if(allPanel[i].accessoryType == currentType)
			{
				if(allPanel[i].ms_name == _itemName)
				{
					if(allPanel[i].bonusLogo != null)
					{
						Destroy(allPanel[i].bonusLogo);
						Destroy(allPanel[i].bonusNumber);
					}
					
					allPanel[i].m_EquipLock.PlayAnim("CheckMarkDone");
					allPanel[i].isEquip = true;
					allPanel[i].isBuy = true;
				}
				else if(allPanel[i].isBuy == true)
				{
					if(allPanel[i].bonusLogo != null)
					{
						Destroy(allPanel[i].bonusLogo);
						Destroy(allPanel[i].bonusNumber);
					}
					
					allPanel[i].m_EquipLock.PlayAnim("Unequip");
					allPanel[i].isEquip = false;
				}
			}
		}
		
		AccessoryManager.Instance.EquipAccessory(_itemName);
	}
	
	/// <summary>
	/// Same as EquipItem but it's for unequip, > SURPRISE <
	/// </summary>
	/// <param name="_itemName"></param>
	private void UnequipItem(string _itemName)
	{
		// Changes only the icon of the first panel with this name. Its isEquip flag is left as it
		// was.
		for(i = 0;i < allPanel.Count; i++)
		{
			if(allPanel[i].ms_name == _itemName)
			{
				allPanel[i].m_EquipLock.PlayAnim("Unequip");
				break;
			}
		}
		
	}
	
	private void WorldIsBought(string _itemName)
	{
		// Same panel changes as CheckPanelBrain, called after a world purchase succeeds.
		switch(_itemName)
		{
		case "World Desert":
			Destroy(shopBrains.transform.Find("Panel01/Polaroid/BonusNumber").gameObject);
			shopBrains.transform.Find("Panel01/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("CheckMarkDone");
			shopBrains.transform.Find("Panel02/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("Locked");
			break;
			
		case "World Bayou":
			Destroy(shopBrains.transform.Find("Panel02/Polaroid/BonusNumber").gameObject);
			shopBrains.transform.Find("Panel02/Polaroid/logoLvl").GetComponent<PackedSprite>().PlayAnim("CheckMarkDone");
			break;
		}
	}
	
	/*------------------------------------------------------------------------------------------
	------------------------------------GUI-----------------------------------------------------
	------------------------------------------------------------------------------------------*/
	
	private void PlayBtnSnd()
	{
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER,Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	
	private bool gotInternetConnection()
	{
		return true;
	}
	
	/*
	- When billing is done in IOS
	*/
	public void purchaseSuccessfulIOS(string lProductID, string lReceip, int lQuantity)
	{
		// Grants goods only when this screen requested the purchase. Each known product ID maps
		// either to a brain amount counted up through SetAmount or to a world unlock. An unknown
		// ID leaves the popup text unchanged.
		HideLoadingScreen();
		
		Debug.Log(" ***** Purchase Successful IOS ");
		
		if(mIsItemAsk == true)
		{
			mIsItemAsk = false;
			popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
			
			switch(lProductID)
			{
			case "com.lanritra.zombro200":
				SetAmount(200, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro600":
				SetAmount(600, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro950":
				SetAmount(950, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro1500":
				SetAmount(1500, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro.desert":
				WorldIsBought("World Desert");
				popupBuy.Definition.Text = Language.Get("SHOP_DESERT_IN");
				ProgressionManager.Instance.DesertUnlock = true;
				break;
			case "com.lanritra.zombro.bayou":
				popupBuy.Definition.Text = Language.Get("SHOP_BAYOU_IN");
				WorldIsBought("World Bayou");
				ProgressionManager.Instance.BayouUnlock = true;
				break;
			}
		}
		
		// Every branch ends with the result popup, a save, and the panels blocked until
		// ConfirmBrainPurchase or ConfirmAcceptation unblocks them.
		PlaySoundPopup();
		
		popupBuy.HideNo();
		
		if(AudioManager.Instance != null)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_BUYITEM,Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		
		ProfileManager.Instance.SaveGame();
		
		BlockPanel(true);
	}
	
	public void purchaseSuccessfulANDROID(string lProductID)
	{
		Debug.Log(" ***** Purchase Successful ANDROID " + mIsItemAsk);
		
		HideLoadingScreen();
		
		// Same flow as the iOS handler, with this platform's product IDs.
		if(mIsItemAsk == true)
		{
			mIsItemAsk = false;
			popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
			
			switch(lProductID)
			{
			case "com.lanritra.zombro200":
				SetAmount(200, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro600":
				SetAmount(600, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro950":
				SetAmount(950, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.brains1500":
				SetAmount(1500, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
				popupBuy.Definition.Text = Language.Get("STORE_SUCCESS");
				break;
			case "com.lanritra.zombro.desert":
				WorldIsBought("World Desert");
				popupBuy.Definition.Text = Language.Get("SHOP_DESERT_IN");
				ProgressionManager.Instance.DesertUnlock = true;
				break;
			case "com.lanritra.zombro.bayou":
				popupBuy.Definition.Text = Language.Get("SHOP_BAYOU_IN");
				WorldIsBought("World Bayou");
				ProgressionManager.Instance.BayouUnlock = true;
				break;
			}
		}
		
		PlaySoundPopup();
		
		popupBuy.HideNo();
		
		if(AudioManager.Instance != null)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_BUYITEM,Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		
		ProfileManager.Instance.SaveGame();
		
		BlockPanel(true);
	}
	
	public void purchaseFailed(string lMessage)
	{
		// Shows the failure message and keeps the panels blocked. mIsItemAsk is not cleared here,
		// so ShowItem will not start another purchase until ConfirmBrainPurchase or
		// ConfirmAcceptation runs.
		HideLoadingScreen();
		
		Debug.Log(" ***** Purchase failed : " + lMessage);
		
		popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
		
		PlaySoundPopup();
		
		popupBuy.Definition.Text = Language.Get("STORE_FAILED");
		
		popupBuy.HideNo();
		
		BlockPanel(true);
	}
	
	public void purchaseCancelled(string lMessage)
	{
		// Same flow as purchaseFailed, with the cancel message.
		HideLoadingScreen();
		
		Debug.Log(" ***** Purchase cancels : " + lMessage);
		
		popupBuy.Show(WarningPopup.PopupType.CONFIRM_APP_PURCHASE);
		
		PlaySoundPopup();
		
		popupBuy.Definition.Text = Language.Get("STORE_CANCELD");
		
		popupBuy.HideNo();
		
		BlockPanel(true);
	}
	
	
	public void ConfirmBrainPurchase()
	{
		mIsItemAsk = false;
		BlockPanel(false);
		popupBuy.isShow = false;
	}
		
	
	public void ShowLoadingScreen()
	{		
		// Showing the overlay also blocks the current table, and hiding it does not unblock it.
		loadingScreen.SetActiveRecursively(true);
		BlockPanel(true);
	}
	
	
	public void HideLoadingScreen()
	{
		loadingScreen.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Moves the displayed number one step toward the saved BrainMoney. When the next step would
	/// reach or pass the target, StopCount puts the exact total on screen. For example, shown 299,
	/// step 1 and target 300 give tempo 300, which is not below 300, so the count stops at 300.
	/// </summary>
	private void CheckDecompte()
	{
		int tempo = 0;
		
		if(isDecompteBrain)
		{		
			if(Input.GetMouseButton(0)) //ug...use for brain => when u want to avoid brain animation... 
			{
				// Holding the mouse button or a touch jumps to the target, and the comparison
				// below then ends the count.
				currentAmountBrain= ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
			}
			
			
			if((currentAmountBrain<ProgressionManager.Instance.MoneyDataInfo.BrainMoney && isBrainGoingDown==false) || (currentAmountBrain>ProgressionManager.Instance.MoneyDataInfo.BrainMoney && isBrainGoingDown==true))
			{
				tempo= currentAmountBrain;
				tempo+= raisingValueBrain;
					
				if((tempo<ProgressionManager.Instance.MoneyDataInfo.BrainMoney && isBrainGoingDown==false) || (tempo>ProgressionManager.Instance.MoneyDataInfo.BrainMoney && isBrainGoingDown==true))
				{
					currentAmountBrain= tempo;
				}
				else
				{
					StopCount(brainNumber.transform.parent,"brain");
				}
			}
			else
			{	
				StopCount(brainNumber.transform.parent,"brain");	
			}
			
			brainNumber.Text ="x"+ currentAmountBrain.ToString();
		}
	}
	
	void CheckEmit()
	{
		// The timer is reset only when a burst ends, so each SetAmount burst lasts about
		// fTimerEmitBrain, 0.5 seconds.
		if(FXBrain.emit)
		{
			fCurrentTimerBrain+=Time.deltaTime;
			
			if( fCurrentTimerBrain >= fTimerEmitBrain )
			{
				fCurrentTimerBrain=0;
				Emit(false,FXBrain, scaleBrain);
			}
		}
	}
	
	public enum BuyType
	{
		Items,
		Jerrican,
		Brain,
		Mariachi
	}
	
	void StopCount(Transform toTweenParent, string sType)
	{
		// Puts the displayed brain count at the saved total and ends counting, then eases the
		// counter back to normal scale over 0.2 seconds.
		if(sType=="brain")
		{
			currentAmountBrain=ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
			isDecompteBrain=false;
		}
		
		iTween.Stop(toTweenParent.gameObject);
		
		iTweenEffect.Clear();
		iTweenEffect.Add("scale", Vector3.one);
		iTweenEffect.Add("time", 0.2f);
		iTween.ScaleTo(toTweenParent.gameObject,iTweenEffect);
	}
	
	void Emit( bool shouldEmit , ParticleEmitter FXParticle, GameObject objectScale)
    {	
       // Turning on starts particles and a fast ping-pong pulse from 1.2 scale. Turning off stops
       // particles and eases back to unit scale.
       if(shouldEmit)
		{
			FXParticle.emit = true;
			iTween.Stop(objectScale);
			
			iTweenEffectFX.Clear();
			iTweenEffectFX.Add("scale", vEnlargeScale);
			iTweenEffectFX.Add("time", 0.05f);
			iTweenEffectFX.Add("easetype", iTween.EaseType.linear);
			iTweenEffectFX.Add("looptype", iTween.LoopType.pingPong);
			
			iTween.ScaleFrom(objectScale, iTweenEffectFX);
		}
		else
		{	
			FXParticle.emit = false;
			iTween.Stop(objectScale);
			
			iTweenEffectFX.Clear();
			iTweenEffectFX.Add("scale", Vector3.one);
			iTweenEffectFX.Add("time", 0.2f);
		
			iTween.ScaleTo(objectScale,iTweenEffectFX);
		}
    }	
	
	public void brainGift(int nAdded)
	{
		// Adds brains with the same animation and counting as a purchase.
		SetAmount(nAdded, FXBrain, scaleBrain,brainNumber.transform.parent,"brain");
	}
	
	void SetAmount( int qte, ParticleEmitter FXEmit, GameObject scaleObject, Transform toAnimeParent, string sType=null)
	{		
		//Emit
		Emit(true,FXEmit,scaleObject);
		
		//AUGMENTATION
		iTween.Stop(toAnimeParent.gameObject);
		
		// Pulses the counter's parent while the number changes. StopCount later stops the pulse
		// and restores its scale.
		iTweenEffect.Clear();
		iTweenEffect.Add("scale", vEnlargeScale);
		iTweenEffect.Add("time", 0.05f);
		iTweenEffect.Add("easetype", iTween.EaseType.linear);
		iTweenEffect.Add("looptype", iTween.LoopType.pingPong);
		
		iTween.ScaleFrom(toAnimeParent.gameObject, iTweenEffect);
		
		
		if(sType=="brain") //calcul de la progression
		{	
			if(qte<0)
			{
				isBrainGoingDown=true;
			}
			else
			{
				isBrainGoingDown=false;
			}
			

			isDecompteBrain=true;
	
			// BrainMoney changes at once and the display then catches up. For example, 100 plus
			// 200 gives a step of ceil(200/1000) = 1 per frame. 300 minus 50 gives floor(-50/1000)
			// = -1.
			currentAmountBrain=ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
			ProgressionManager.Instance.MoneyDataInfo.BrainMoney+=qte;
			
			// Rounding away from zero makes the step never 0 for a nonzero change, so the count
			// always moves.
			if(isBrainGoingDown==false)
			{
				raisingValueBrain= ((int) (Mathf.Ceil((float)(ProgressionManager.Instance.MoneyDataInfo.BrainMoney - currentAmountBrain) / (float)globalRaisingSpeed)));	
			}
			else
			{
				raisingValueBrain= ((int) (Mathf.Floor((float)(ProgressionManager.Instance.MoneyDataInfo.BrainMoney - currentAmountBrain) / (float)globalRaisingSpeed)));	
			}
		}
	}
	
}

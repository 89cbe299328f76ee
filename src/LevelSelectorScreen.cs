/*
 * Drives a world-map level selector. It shows each world with its section buttons and paints
 * section and world badges from saved progression. It also counts the displayed score up toward
 * the total and handles buying locked worlds. Input is wired in Start through EventManager
 * callbacks bound by method name. Init lays out the map and PresetState paints the saved states
 * without animation; OnTransitionComplete then starts the score count and runs CheckWorldLock and
 * CheckIfWorldComplete, which can unlock and animate sections and worlds. Purchase callbacks
 * unlock a world, save, and arm AcceptCondition to reload the scene. The fields i and j are loop
 * counters shared by several methods.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectorScreen : AbstractScreen
{
#region SINGLETON
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after
	/// destruction.
	/// </summary>
	private static LevelSelectorScreen instance;
	public static LevelSelectorScreen Instance { get { return instance; } }
#endregion
	public Camera		oCamera;
	public GameObject	btnBack;
	public GameObject	btnStore;
	public GameObject	BG;
	public GameObject	btnStart;

	public GameObject	fxFullCompletedLevel;

	public GameObject	FX_gainpositiveSection;
	public GameObject	FX_gainpositiveWorld;

	/// <summary>
	/// Sections store their State as one of these names as a string; CheckSectionState writes it
	/// and PresetState compares against it.
	/// </summary>
	public enum STATE{
		LOCK,
		UNLOCK,
		COMPLETE,
		FULL_COMPLETE,
		PERFECT
	}
	
	public WorldMapData[]		worldMapData;
	/// <summary>
	/// Index k holds the name of world number k+1; Scenes.currentWorld holds one of these names,
	/// and LoadWorld builds a screen name from it.
	/// </summary>
	string[]					worlds		= {"Beach","Desert","Bayou"};
	/// <summary>
	/// True at index k means world k+1 is locked on the map, so ViewWorld offers a purchase instead
	/// of showing it. Index 0 is never set to true by the shown code, so world 1 always opens.
	/// </summary>
	bool[]						mbWorldLock	= new bool[Scenes.totalWorld];
	
	Vector3						mvEnlargeScale	= new Vector3(1.2f,1.2f,1.2f);
	/// <summary>
	/// One table is reused for every iTween call, and each user clears it before adding its own
	/// keys.
	/// </summary>
	Hashtable					mTweenEffect	= new Hashtable();
	
	public	WarningPopup	popupJerrican;
	public	SpriteText		jerricanText;
	public SpriteText		totalScore;
	
	/// <summary>
	/// Indexed by world number minus one; a null slot makes Emit create an emitter there on demand.
	/// </summary>
	public ParticleEmitter[]	worldsEmitter;
	/// <summary>
	/// Indexed by ProgressionManager.GetSectionArrayPosition; Emit fills empty slots and also
	/// stores each new emitter in the section's fxGainPositive.
	/// </summary>
	public ParticleEmitter[]	sectionsEmitter;
	
	public GameObject	loadingScreen;

	private	bool				bInit			= false;
	/// <summary>
	/// Gates the map-select sound in ViewWorld: false during Init so the first world display is
	/// silent, true once the transition has finished.
	/// </summary>
	private	bool				bPlayMapSnd		= false; 
	/// <summary>
	/// When false, the next PlayLockSnd call plays nothing and sets it back to true; Back and Store
	/// clear it.
	/// </summary>
	private	bool				bPlayLockSnd	= true; 
	
	/// <summary>
	/// Switches OnTransitionComplete between its delay pass and its work pass.
	/// </summary>
	bool						bTransitionCompleted	= false;
	
	private int 				currentAmountScore;
	/// <summary>
	/// Divisor for the per-frame step, so the gap between old and total score is spread over about
	/// this many frames.
	/// </summary>
	private	int					globalRaisingSpeed 	= 1000;
	private	int					raisingValueScore 	= 0;
	/// <summary>
	/// True while the displayed score is still counting up; CheckDecompte does nothing while it is
	/// false.
	/// </summary>
	private	bool				isDecompteScore		= false;

	/// <summary>
	/// Product name passed to the purchase call in ConfirmGoFuel; ViewWorld sets it before starting
	/// a purchase.
	/// </summary>
	string						msWillPurchase		= "Desert";
	
	/// <summary>
	/// Shared loop counters: CheckWorldState reads i as the world number set by the CheckWorldLock
	/// loop, so a method called from inside these loops must not change them.
	/// </summary>
	private	int					i=1;
	private	int					j=1;
	
	/// <summary>
	/// Set by a successful purchase; AcceptCondition reloads the scene once and clears it.
	/// </summary>
	bool						mbReloadScene = false;

	void Awake ()
	{
		instance = this;
		
		// Looked up by child name, so these children must exist under this transform, or Find
		// returns null and .gameObject throws.
		btnBack		= transform.Find("btnBack").gameObject;
		btnStore	= transform.Find("btnStore").gameObject;
		BG			= transform.Find("BG").gameObject;
		
		// Adds 0.3 to the z scale of the back button's transform, which also deepens its collider.
		btnBack.collider.transform.localScale += new Vector3(0,0,0.3f);
	}

	// Use this for initialization
	void Start ()
	{
		// Handlers are bound by method name, so renaming ShowIntro, ViewWorld, LoadWorld, Back or
		// Store breaks the wiring.
		EventManager.Instance.AddEvent(btnStart, EventManager.InputType.ON_RELEASE, this, "ShowIntro", null, Camera.main);
		
		for(i=1 ; i<=Scenes.totalWorld ; i++){
		
			// Each world button passes its 1-based world number to ViewWorld.
			EventManager.Instance.AddEvent(worldMapData[i-1].btnWorld, EventManager.InputType.ON_RELEASE, this, "ViewWorld", i, Camera.mainCamera);
			
			// World 2 has four section buttons and the others three; ViewWorld uses the same
			// counts, so both places must change together.
			int numSectionNeeded = 3;
			if(i == 2)
				numSectionNeeded = 4;
			for(j=1 ; j<=numSectionNeeded ; j++){
				// Only the 1-based section number is passed; LoadWorld pairs it with
				// Scenes.mi_currentWorld, so a section button acts on whichever world is current.
				EventManager.Instance.AddEvent(worldMapData[i-1].sectionData[j-1].btnSection, EventManager.InputType.ON_RELEASE, this, "LoadWorld", j, Camera.main);
			}	
		}	
		EventManager.Instance.AddEvent(btnBack, EventManager.InputType.ON_RELEASE, this, "Back", null, oCamera);	
		EventManager.Instance.AddEvent(btnStore, EventManager.InputType.ON_RELEASE, this, "Store", null, oCamera);	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Advances the score count-up by one step per frame while it is running.
		CheckDecompte();
	}
	
	void OnDestroy()
	{
		instance = null;
		
		oCamera = null;
		
		btnBack			= null;
		btnStore		= null;
		BG				= null;
		btnStart 		= null;
		
		fxFullCompletedLevel 	= null;
		FX_gainpositiveSection	= null;
		FX_gainpositiveWorld	= null;
		
		popupJerrican 	= null;
		jerricanText	= null;
		totalScore		= null;
		
		// These loops declare a local i, which hides the shared field.
		for(int i=0 ; i<worldsEmitter.Length ; i++)
			worldsEmitter[i]	= null;
			
		for(int i=0 ; i<sectionsEmitter.Length ; i++)
			sectionsEmitter[i]	= null;
		
		for(int i=0 ; i<worldMapData.Length ; i++)
			worldMapData[i]	= null;
		
		// Replaces the shared tween table with a fresh one instead of clearing it.
		mTweenEffect	= new Hashtable();
	}
	
	public override void Init()
	{
		// Hides the loading overlay first, because ViewWorld, LoadWorld and the buttons ignore
		// input while it is active.
		HideLoadingScreen();
		
		ProgressionManager.Instance.CheckCollectable();
		
		//sections perfect
		for(i=1 ; i<=Scenes.totalWorld ; i++){
			// Runs the perfect check for every section of every world before PresetState reads
			// their states.
			int numSection = ProgressionManager.Instance.SectionCount(i);
			for(j=1 ; j<=numSection ; j++){
				ProgressionManager.Instance.CheckSectionPerfect(i, j);
			}
		}
		
		TapjoyManagerStart.Instance.ShowBanner();

		Camera.mainCamera.orthographicSize = 10;
		// The popup must also be hidden, or every input handler's guard rejects taps.
		popupJerrican.Hide();

		// Stops world emitters left running from an earlier visit; OnScreenLeave stops both
		// emitter arrays.
		StopAllEmit(worldsEmitter);
		
		jerricanText.Text		= "x" + ProgressionManager.Instance.GetCollectableCount().ToString();
		// Shows the previous score; SetAmount later counts it up toward the new total.
		totalScore.Text			= ScoreManager.Instance.OldScore.ToString();
		bPlayMapSnd				= false;
		bInit					= false;
		bTransitionCompleted 	= false;
		// Index 1 is the Desert and index 2 the Bayou; each stays locked until its unlock flag is
		// set.
		mbWorldLock[1]			= !ProgressionManager.Instance.DesertUnlock;
		mbWorldLock[2]			= !ProgressionManager.Instance.BayouUnlock;
		
		//call change world
		switch(Scenes.currentWorld){
			
			// Each case first sets currentWorld to a different world name, so ViewWorld sees a
			// change and runs its show/hide pass. For example, "Beach" becomes "Desert", then
			// ViewWorld(1) sets it back to "Beach" and refreshes the buttons. A name matching no
			// case shows nothing.
			case "Beach":	Scenes.currentWorld 	= worlds[1];
						Scenes.mi_currentWorld	= 1;
						ViewWorld(1);
			break;
			
			case "Desert":	Scenes.currentWorld 	= worlds[0];
						Scenes.mi_currentWorld	= 2;
						ViewWorld(2);
			break;
			
			case "Bayou":	Scenes.currentWorld 	= worlds[0];
						Scenes.mi_currentWorld	= 3;
						ViewWorld(3);
			break;
		}
		// Paints saved states without animation; the animated updates come later from
		// OnTransitionComplete.
		PresetState();
	}
	
	public override void OnTransitionComplete()
	{
		// The first call only schedules a second call 0.5 s later; the second call does the work
		// and resets the flag, so each transition takes two passes.
		if(!bTransitionCompleted)
		{
			bTransitionCompleted	= true;
				
			Invoke("OnTransitionComplete", 0.5f);
		}
		else
		{
			bTransitionCompleted	= false;
			// With bInit now true, the ViewWorld call below also runs SetBtn for every section,
			// which can unlock and animate them.
			bInit 					= true;
			bPlayMapSnd 			= true;
			SetAmount();

			// Marks each unlocked level as checked; the loop runs from level 1 up to LEVEL_COUNT
			// minus one.
			for(i=1 ; i<ProgressionManager.LEVEL_COUNT ; i++){
				LevelData	levelData = ProgressionManager.Instance.GetLevel(i);
				if(!levelData.mb_IsLock && !levelData.mb_IsCheckUnlock){
					levelData.mb_IsCheckUnlock = true;
				}
			}

			//call change world
			switch(Scenes.currentWorld){
			
				// Same renaming step as in Init, forcing ViewWorld to run its full pass now that
				// bInit lets it call SetBtn.
				case "Beach":	Scenes.currentWorld 	= worlds[1];
							Scenes.mi_currentWorld	= 1;
							ViewWorld(1);
				break;
				
				case "Desert":	Scenes.currentWorld 	= worlds[0];
							Scenes.mi_currentWorld	= 2;
							ViewWorld(2);
				break;
				
				case "Bayou":	Scenes.currentWorld 	= worlds[0];
							Scenes.mi_currentWorld	= 3;
							ViewWorld(3);
				break;
			}
			// Updates world locks and badges after the section pass above.
			CheckWorldLock();
			
			// May then open the next-world popup, once per world.
			CheckIfWorldComplete();
		}
	}
	
	public override void OnScreenLeave()
	{
		TapjoyManagerStart.Instance.HideBanner();
		StopAllEmit(sectionsEmitter);
		StopAllEmit(worldsEmitter);
	}
	
	public	void ViewWorld(int SceneToView)
	{
		// Taps are ignored while a popup or the loading screen is up; LoadWorld, ShowIntro, Back
		// and Store use the same guard.
		if(!popupJerrican.isShow && !loadingScreen.active){

			// SceneToView is 1-based; a value of 0 or one above the world count indexes out of
			// range.
			if(!mbWorldLock[SceneToView-1])
			{
				string sPrevCurrentWorld = Scenes.currentWorld;
			
				Scenes.currentWorld 	= worlds[SceneToView-1];
				Scenes.mi_currentWorld	= SceneToView;
				
				// The show/hide pass runs only when the world actually changes; tapping the
				// current world only redraws its roads.
				if(sPrevCurrentWorld != worlds[SceneToView-1])
				{		
					for(int j=0 ; j<worlds.Length ; j++)
					{
						int numSectionNeeded = 3;
						if(j == 1)
							numSectionNeeded = 4;
						GameObject tmp;
						bool b = false;
						// b is true only for the world being shown; every other world has its
						// section buttons, colliders, emitters and fuel numbers hidden.
						if(j == SceneToView-1){				
							b = true;
						}
						else{
							b = false;
						}
						for(i=1 ; i<=numSectionNeeded ; i++){
							//hide section btn
							tmp = worldMapData[j].sectionData[i-1].btnSection;
							tmp.GetComponent<MeshRenderer>().enabled = b;
							tmp.GetComponent<BoxCollider>().enabled = b;
							
							//emitter
							if(worldMapData[j].sectionData[i-1].fxGainPositive != null)
								worldMapData[j].sectionData[i-1].fxGainPositive.gameObject.active = b;
						
							//hide section number
							worldMapData[j].sectionData[i-1].fuelNeed.gameObject.active = b;
							// Before bInit is set, SetBtn is skipped, so Init neither unlocks nor
							// animates sections.
							if(bInit)
								SetBtn(j+1,i);
						}
						//hide world btn
						tmp = worldMapData[j].btnWorld;
						tmp.GetComponent<MeshRenderer>().enabled = b;
					}
		
					if(AudioManager.Instance && bPlayMapSnd){
						AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_MAPSELECT, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
					}
				}
				// Roads are redrawn on every view of an unlocked world, whether it changed or not.
				SetRoad(SceneToView);
				
				//detroy particle
				if(worldsEmitter[SceneToView-1] != null)
					Destroy(worldsEmitter[SceneToView-1].gameObject);
			}else{
				// The Desert is offered for purchase directly. The Bayou is offered only when the
				// Desert is already owned; otherwise a popup with a single accept button asks for
				// the previous world first.
				if(SceneToView == 2 && !ProgressionManager.Instance.DesertUnlock)
				{
					msWillPurchase	= "Desert";
					ConfirmGoFuel();
				}
				else if(SceneToView == 3 && !ProgressionManager.Instance.BayouUnlock)
				{
					if(ProgressionManager.Instance.DesertUnlock)
					{	
						msWillPurchase	= "Bayou";
						ConfirmGoFuel();
					}
					else
					{
						popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
						popupJerrican.HideNo();
						popupJerrican.Definition.Text = Language.Get("SHOP_PREVIUS");	
					}
				}
					
				// The lock sound plays in every locked case, including when a purchase has just
				// started.
				PlayLockSnd();
			}
		}
	}
	
	/// <summary>
	/// Offers the next world at most once per call. If world 1 is complete and the Desert is
	/// neither owned nor already offered, it sets the offered flag and shows the popup. Otherwise
	/// it does the same for world 2 and the Bayou.
	/// </summary>
	void CheckIfWorldComplete()
	{
		if(ProgressionManager.Instance.CheckWorldComplete(1) && !ProgressionManager.Instance.IsAskBuyDesert
		&& !ProgressionManager.Instance.DesertUnlock)
		{
			ProgressionManager.Instance.IsAskBuyDesert 	= true;
			ShowPopupNexWorld();
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_HUD_IN, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		else if(ProgressionManager.Instance.CheckWorldComplete(2) && !ProgressionManager.Instance.IsAskBuyBayou
		&& !ProgressionManager.Instance.BayouUnlock)
		{
			ProgressionManager.Instance.IsAskBuyBayou	= true;
			ShowPopupNexWorld();
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_HUD_IN, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		
		// An owned world is also marked as offered, so its popup can never appear later.
		if(ProgressionManager.Instance.DesertUnlock)
		{	
			ProgressionManager.Instance.IsAskBuyDesert	= true;
		}
				
		if(ProgressionManager.Instance.BayouUnlock)
		{	
			ProgressionManager.Instance.IsAskBuyBayou	= true;
		}
	}
	
	public void ShowPopupNexWorld()
	{
		popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		popupJerrican.Definition.Text = Language.Get("LITE_COMPLETE");
		popupJerrican.HideNo();
	}
	
	/// <summary>
	/// Called when the popup is accepted; it reloads the scene only after a successful purchase, so
	/// the map is rebuilt with the new world.
	/// </summary>
	public void AcceptCondition()
	{
		if(mbReloadScene)
		{	
			mbReloadScene	= false;
			ScreenManager.Instance.ReloadScene();
		}
	}
	
	//  ########################################################################
	//  					Check
	//  ########################################################################
	void CheckWorldLock()
	{
		// isLock stays true for world 1 and holds the unlock flag for worlds 2 and 3. A true value
		// sends the world to CheckWorldState; false marks it locked, plays "Locked" and shows the
		// price.
		for(i=1;i<=Scenes.totalWorld;i++)
		{
			bool isLock	= true;
			if(i == 2)
				isLock	= ProgressionManager.Instance.DesertUnlock;
			else if(i == 3)
				isLock	= ProgressionManager.Instance.BayouUnlock;
		
			if(!isLock)
			{
				mbWorldLock[i-1]=true;
				worldMapData[i-1].mlock.PlayAnim("Locked");
				if(!isLock)
				{	
					worldMapData[i-1].fuelNeed.Text	= "$0.99";
				}
				else
				{	
					worldMapData[i-1].fuelNeed.Text	= worldMapData[i-1].sectionData[0].fuelNeed.Text;
				}
			}
			else
			{
				CheckWorldState(i);	
			}
		}
	}
	
	GameObject	SetBtn(int iWorld, int iSection)
	{
		// The call also sets the first section's State and can animate it the first time,
		// whichever button is being set.
		CheckSectionState(1,1);	//set first section to activate
		
		GameObject		btnSection	= worldMapData[iWorld-1].sectionData[iSection-1].btnSection;
		SpriteText		lfuelNeed	= worldMapData[iWorld-1].sectionData[iSection-1].fuelNeed;
		
		// The fuel need is stored as text here and parsed back from that text below.
		lfuelNeed.Text		= ""+ProgressionManager.Instance.GetFuelNeedSection(iWorld, iSection);
		
		// A fuel need of 0 unlocks the section whatever world is current.
		if(lfuelNeed.Text == "0")	//first door
		{
			ProgressionManager.Instance.GetSection(iWorld, iSection).IsLock	= false;
		}else if(iWorld == Scenes.mi_currentWorld)
		{
			// Only in the current world is the need compared with collectables. For example, with
			// a need of 15 and 12 held, the section locks; with 15 held, CheckSectionState unlocks
			// it. Other worlds keep their IsLock as it is.
			if(ProgressionManager.Instance.GetCollectableCount() < int.Parse(lfuelNeed.Text))
			{
				btnSection.GetComponent<PackedSprite>().PlayAnim("locked");
				ProgressionManager.Instance.GetSection(iWorld, iSection).IsLock	= true;
			}
			else
			{
				CheckSectionState(iWorld, iSection);
			}
		}
		
		// Completed sections hide their fuel number.
		if(ProgressionManager.Instance.IsSectionComplete(iWorld,iSection))
		{
			lfuelNeed.GetComponent<MeshRenderer>().enabled = false;
		}
		return	btnSection;
	}
	
	/// <summary>
	/// Shows the start button and first road only for world 1. For sections 2 and up of the viewed
	/// world, each child ray1…rayN is activated and plays "close" if the section is locked, else
	/// "open". The roads of other worlds are deactivated. The children must be named ray1 to rayN
	/// to match childCount.
	/// </summary>
	void SetRoad(int iWorld){
		//default state
		if(iWorld == 1){
			btnStart.active								 = true;
			worldMapData[0].sectionData[0].mRoad.SetActiveRecursively(true);
		}
		else{
			btnStart.active								 = false;
			worldMapData[0].sectionData[0].mRoad.SetActiveRecursively(false);
		}
		Transform mTransRoad;
		for(int j=1 ; j<=Scenes.totalWorld ; j++){
			if(j == iWorld){
				for(i=2 ; i<=ProgressionManager.Instance.SectionNumberInWorld(j) ; i++){
					mTransRoad = worldMapData[j-1].sectionData[i-1].mRoad.transform;
					for(int ii=1 ; ii<=mTransRoad.childCount ; ii++){	
						if(ProgressionManager.Instance.GetSection(j,i).IsLock){
							mTransRoad.Find("ray"+ii.ToString()).gameObject.active			= true;
							mTransRoad.Find("ray"+ii.ToString()).GetComponent<PackedSprite>().PlayAnim("close");
						}
						else{
							mTransRoad.Find("ray"+ii.ToString()).gameObject.active			= true;
							mTransRoad.Find("ray"+ii.ToString()).GetComponent<PackedSprite>().PlayAnim("open");
						}
					}
				}
			}
			else{
				for(i=2 ; i<=ProgressionManager.Instance.SectionNumberInWorld(j) ; i++){
					mTransRoad = worldMapData[j-1].sectionData[i-1].mRoad.transform;
					mTransRoad.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}

	//  ########################################################################
	//  					Load
	//  ########################################################################
	public	void LoadWorld(int newSection)
	{
		if(!popupJerrican.isShow && !loadingScreen.active)
		{
			// The lock is checked for the current world; a locked section plays the lock sound and
			// shows a popup with a single accept button.
			if(!ProgressionManager.Instance.GetSection(Scenes.mi_currentWorld,newSection).IsLock)
			{
				Scenes.mi_currentSection	= newSection;	
				
				// The screen name is "LevelSelector" followed by the world name, for example
				// "LevelSelectorDesert".
				ScreenManager.Instance.Activate("LevelSelector" + Scenes.currentWorld);
			
						
				if(AudioManager.Instance)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_GASPUMP, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
				}
 			}else
			{
				PlayLockSnd();
				popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
				popupJerrican.definition.Text	= Language.Get("MORE_GAS");	
				popupJerrican.HideNo();
			}
		}
	}
	
	public void ConfirmGoFuel()
	{
		// The loading screen blocks input until a purchase callback hides it; if the shop or
		// connection is unavailable, purchaseFailed runs at once and hides it.
		ShowLoadingScreen();
		
		if(InAppPurchaseManager.Instance.ShopAvailable && InAppPurchaseManager.Instance.GotInternet)
			InAppPurchaseManager.Instance.Purchase(msWillPurchase);
		else
			purchaseFailed("msg");
	}

	public void ShowIntro()
	{
		if(!popupJerrican.isShow && !loadingScreen.active)
		{
			if(AudioManager.Instance){
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
		
			// Clears the level and world indices before loading scene "Beach00" after a 0.5 s
			// delay.
			Scenes.currentLevel		= 0;
			Scenes.mi_currentWorld	= 0;
			ApplicationManager.Instance.LoadScene("Beach00", 0.5f);
		}
	}
	
	public	void Back()
	{
		if(!popupJerrican.isShow && !loadingScreen.active)
		{
			// Silences the lock sound on the next PlayLockSnd call.
			bPlayLockSnd	= false;
			if(AudioManager.Instance){
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
			ScreenManager.Instance.Activate(ScreenManager.Screens.MainMenu.ToString());	
		}
	}
	public	void Store()
	{
		if(!popupJerrican.isShow && !loadingScreen.active)
		{
			bPlayLockSnd	= false;
			if(AudioManager.Instance){
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
			ScreenManager.Instance.Activate(ScreenManager.Screens.Store.ToString());	
		}
	}
	
	public void UnconfirmGoFuel()
	{
		
	}

	//  ########################################################################
	//  					SGX FONCTION
	//  ########################################################################
	//simple function to play sound
	public	void PlayLockSnd()
	{
		// A silenced call plays nothing but turns the sound back on for the next call.
		if(AudioManager.Instance && bPlayLockSnd)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_CLICKLOCK, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		else
			bPlayLockSnd	= true;
	}
	
	/// <summary>
	/// If the slot already holds an emitter, only its emit flag changes. Otherwise a new one is
	/// made from the prefab chosen by comparing array references: the world prefab goes under the
	/// world's lock, the section prefab under the section button, both at local z 1. ii_idWorld and
	/// ii_section are 0-based and used only for sections.
	/// </summary>
	public void Emit(int ii_idEmitter, bool ib_emit, ParticleEmitter[] emitterArray, int ii_idWorld, int ii_section)
	{
		GameObject tmpEmitter	= null;
		if(emitterArray[ii_idEmitter] != null)
			emitterArray[ii_idEmitter].emit	= ib_emit;
		else
		{
			if(emitterArray == worldsEmitter)
			{
				// No emitter is created for the world currently shown, matching ViewWorld removing
				// it on view.
				if(ii_idEmitter != (Scenes.mi_currentWorld-1))
				{
					tmpEmitter	= Instantiate(FX_gainpositiveWorld) as GameObject;
					tmpEmitter.transform.parent						= worldMapData[ii_idEmitter].mlock.transform;
					tmpEmitter.transform.localPosition = new Vector3(0,0,1);
					worldsEmitter[ii_idEmitter]						= tmpEmitter.GetComponent<ParticleEmitter>();
					worldsEmitter[ii_idEmitter].emit				= ib_emit;
				}
			}
			else if(emitterArray == sectionsEmitter)
			{
				tmpEmitter	= Instantiate(FX_gainpositiveSection) as GameObject;
				tmpEmitter.transform.parent						= worldMapData[ii_idWorld].sectionData[ii_section].btnSection.transform;
				tmpEmitter.transform.localPosition = new Vector3(0,0,1);
				sectionsEmitter[ii_idEmitter]					= tmpEmitter.GetComponent<ParticleEmitter>();
				worldMapData[ii_idWorld].sectionData[ii_section].fxGainPositive	= sectionsEmitter[ii_idEmitter];
				sectionsEmitter[ii_idEmitter].emit				= ib_emit;
			}
		}
	}
	
	public	void StopAllEmit(ParticleEmitter[] emitterArray)
	{
		// Null slots are skipped.
		for(int i=0 ; i<emitterArray.Length ; i++){
			if(emitterArray[i] != null)
				emitterArray[i].emit	= false;
		}
	}
	
	/// <summary>
	/// Unlocks the section, then picks its look. A section that is not fully completed gets
	/// "Fuel_Station" and UNLOCK; a perfect one gets "perfect" and PERFECT; otherwise it gets
	/// "fullcompleted" and FULL_COMPLETE. Each branch plays the emitter and animation only the
	/// first time, recorded by the section's VisualyShow flag; later calls just set the sprite and
	/// hide the fuel number.
	/// </summary>
	void CheckSectionState(int ii_world, int ii_section)
	{
		//unlock section if no locked
		ProgressionManager.Instance.GetSection(ii_world, ii_section).IsLock	= false;
							
		if(!ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionFullCompleted)
		{
			//fx_gain_btn emitter	
			if(!ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionUnlockVisualySHow)
			{
				//set as active
				ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionUnlockVisualySHow	= true;
				
				Emit(	ProgressionManager.Instance.GetSectionArrayPosition(ii_world, ii_section),
						true,
						sectionsEmitter,
						ii_world-1,
						ii_section-1);	
				
				// The path is "Country/State0<world>/State0<world>_btn0<section>"; for example,
				// world 2 section 3 gives "Country/State02/State02_btn03".
				StartCoroutine(PlayAnimeState(	"Country/State0"+ii_world.ToString()+"/State0"+ii_world.ToString()+"_btn0"+ii_section,
												"Fuel_Station"));
			}
			else
			{
				worldMapData[ii_world-1].sectionData[ii_section-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				worldMapData[ii_world-1].sectionData[ii_section-1].btnSection.GetComponent<PackedSprite>().PlayAnim("Fuel_Station");
			}
			ProgressionManager.Instance.GetSection(ii_world, ii_section).State	= STATE.UNLOCK.ToString();
		}
		else if(ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionPerfect)
		{
			//fx_gain_btn emitter	
			if(!ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionPerfectVisualyShow)
			{
				//set as active
				ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionPerfectVisualyShow	= true;
				
				Emit(	ProgressionManager.Instance.GetSectionArrayPosition(ii_world, ii_section),
						true,
						sectionsEmitter,
						ii_world-1,
						ii_section-1);	
				
				StartCoroutine(PlayAnimeState(	"Country/State0"+ii_world.ToString()+"/State0"+ii_world.ToString()+"_btn0"+ii_section,
												"perfect"));
			}
			else
			{
				worldMapData[ii_world-1].sectionData[ii_section-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				worldMapData[ii_world-1].sectionData[ii_section-1].btnSection.GetComponent<PackedSprite>().PlayAnim("perfect");
			}
			ProgressionManager.Instance.GetSection(ii_world, ii_section).State	= STATE.PERFECT.ToString();
		}
		else
		{
			//fx_gain_btn emitter	
			if(!ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionFullCompletedVisualyShow)
			{
				//set as active
				ProgressionManager.Instance.GetSection(ii_world, ii_section).SectionFullCompletedVisualyShow	= true;
				
				Emit(	ProgressionManager.Instance.GetSectionArrayPosition(ii_world, ii_section),
						true,
						sectionsEmitter,
						ii_world-1,
						ii_section-1);	
				
				StartCoroutine(PlayAnimeState(	"Country/State0"+ii_world.ToString()+"/State0"+ii_world.ToString()+"_btn0"+ii_section,
												"fullcompleted"));
			}
			else
			{
				worldMapData[ii_world-1].sectionData[ii_section-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				worldMapData[ii_world-1].sectionData[ii_section-1].btnSection.GetComponent<PackedSprite>().PlayAnim("fullcompleted");
			}
			ProgressionManager.Instance.GetSection(ii_world, ii_section).State	= STATE.FULL_COMPLETE.ToString();
		}	
	}
	
	/// <summary>
	/// Waits 0.75 s, snaps the object at path to double scale in 0.01 s, then hands over to
	/// ChangeState. The path must exist under this transform.
	/// </summary>
	IEnumerator PlayAnimeState(string path, string state)
	{
		yield return new WaitForSeconds(0.75f);
		//shake effect
		mTweenEffect.Clear();						
		iTween.Stop(transform.Find(path).gameObject);		
		mTweenEffect.Add("scale", new Vector3(2,2,2));
		mTweenEffect.Add("time", 0.01f);
		mTweenEffect.Add("easetype", iTween.EaseType.linear);	
		iTween.ScaleTo(transform.Find(path).gameObject, mTweenEffect);	
		
		StartCoroutine(ChangeState(path, state));
	}
	
	IEnumerator ChangeState(string path, string state)
	{
		// After 0.01 s, tweens the object back to scale 1 over 1 s with an elastic ease, hides its
		// FuelNeed child and switches the sprite animation. Every path passed in, including world
		// Lock paths, needs a FuelNeed child.
		yield return new WaitForSeconds(0.01f);
		iTween.Stop(transform.Find(path).gameObject);		
		mTweenEffect.Clear();						
		mTweenEffect.Add("scale", Vector3.one);
		mTweenEffect.Add("time", 1f);
		mTweenEffect.Add("easetype", iTween.EaseType.elastic);	
		iTween.ScaleTo(transform.Find(path).gameObject, mTweenEffect);	
		//update state	
		transform.Find(path+"/FuelNeed").GetComponent<MeshRenderer>().enabled = false;
		transform.Find(path).GetComponent<PackedSprite>().PlayAnim(state);
	}
	
	/// <summary>
	/// For each unlocked world, scans SectionDataList for names containing "&lt;world&gt;-" and
	/// parses the text after the first two characters as the section number. For example, "2-3"
	/// gives section 3, at index 2.
	/// </summary>
	void PresetState()
	{
		for(i=1 ; i<=Scenes.totalWorld ; i++){	
			bool bAllUnlock = false;
			bool bAllComplete = true;
			bool bAllPerfect = true;
			bool bLock = false;	
			
			if(i == 2 && !ProgressionManager.Instance.DesertUnlock)
				bLock = true;
			else if(i == 3 && !ProgressionManager.Instance.BayouUnlock)
				bLock = true;
			
			if(!bLock)
			{
				for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
					if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1){
						// PERFECT keeps both flags. FULL_COMPLETE clears bAllPerfect. COMPLETE and
						// UNLOCK clear both flags, and LOCK clears both and writes the fuel need
						// onto the button.
						if(ProgressionManager.Instance.SectionDataList[j].State == STATE.PERFECT.ToString()){
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].btnSection.GetComponent<PackedSprite>().PlayAnim("perfect");
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
						}
						else if(ProgressionManager.Instance.SectionDataList[j].State == STATE.FULL_COMPLETE.ToString()){
							bAllPerfect = false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].btnSection.GetComponent<PackedSprite>().PlayAnim("fullcompleted");
						}
						else if(ProgressionManager.Instance.SectionDataList[j].State == STATE.COMPLETE.ToString()){
							bAllPerfect = false;
							bAllComplete= false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].btnSection.GetComponent<PackedSprite>().PlayAnim("Fuel_Station");
						}
						else if(ProgressionManager.Instance.SectionDataList[j].State == STATE.UNLOCK.ToString()){
							bAllPerfect = false;
							bAllComplete= false;
							bAllUnlock	= true;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].btnSection.GetComponent<PackedSprite>().PlayAnim("Fuel_Station");
						}
						else if(ProgressionManager.Instance.SectionDataList[j].State == STATE.LOCK.ToString()){
							bAllPerfect = false;
							bAllComplete= false;
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].fuelNeed.GetComponent<SpriteText>().Text = ProgressionManager.Instance.GetFuelNeedSection(i,int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))).ToString();
							worldMapData[i-1].sectionData[int.Parse(ProgressionManager.Instance.SectionDataList[j].Name.Substring(2))-1].btnSection.GetComponent<PackedSprite>().PlayAnim("locked");
						}
					}
				}
				//all full completed
				for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
					// A section that is not fully completed still leaves bAllComplete set if its
					// world-complete flag was already shown.
					if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].SectionFullCompleted
					&& !ProgressionManager.Instance.SectionDataList[j].WorldFullCompletedVisualyShow){
						bAllComplete = false;
					}
				}
			
				//all perfect
				for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
					if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].SectionPerfect 
					&& !ProgressionManager.Instance.SectionDataList[j].WorldPerfectVisualyShow){
						bAllPerfect = false;
					}				
				}
				
				//all Unlock
				for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
					// Any section of the world with the world-unlock flag set selects the
					// ZombieCover badge below.
					if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && ProgressionManager.Instance.SectionDataList[j].WorldUnlockVisualyShow){
						bAllUnlock	= true;
					}
				}
			}
			
			Debug.Log(bAllPerfect + " et " + bAllComplete + " et " + bAllUnlock + " et " + bLock);
			if(!bLock)
			{
				// Badge priority: perfect, then the check mark, then ZombieCover, else Locked with
				// the world's fuel cost; a world that is still locked only shows the price.
				if(bAllPerfect)
				{
	   				worldMapData[i-1].mlock.PlayAnim("perfect");
					worldMapData[i-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				}
				else if(bAllComplete)
				{
	   				worldMapData[i-1].mlock.PlayAnim("CheckMarkDone");
					worldMapData[i-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				}
				else if(bAllUnlock)
				{
	   				worldMapData[i-1].mlock.PlayAnim("ZombieCover");
					worldMapData[i-1].fuelNeed.GetComponent<MeshRenderer>().enabled = false;
				}
				else
				{
	   				worldMapData[i-1].mlock.PlayAnim("Locked");
					if(bLock)
					{	
						worldMapData[i-1].fuelNeed.Text	= "$0.99";
					}
					else
					{	
						worldMapData[i-1].fuelNeed.Text	= ""+ProgressionManager.Instance.GetFuelWorld(i);
					}
				}
			}
			else
			{
				worldMapData[i-1].fuelNeed.Text	= "$0.99";
			}
		}	
	}
	
	/// <summary>
	/// The world is read from the shared field i rather than index, so the caller must pass index
	/// equal to i, as the CheckWorldLock loop does. The first time a world reads as all perfect,
	/// all complete or unlocked, the VisualyShow flags are set and the badge animates with an
	/// emitter; on later calls the badge is set directly.
	/// </summary>
	void CheckWorldState(int index)
	{
		bool bAllComplete = true;
		bool bAllPerfect = true;
		
		//check if all section complete
		bool bShow	= false;
		for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
			// Complete sections that have not been flagged yet are flagged here, so bShow is true
			// when at least one section is newly counted.
			if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].SectionFullCompleted)
			{
				bAllComplete = false;
			}
			else if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].WorldFullCompletedVisualyShow)
			{
				ProgressionManager.Instance.SectionDataList[j].WorldFullCompletedVisualyShow = true;
				bShow	= true;
			}					
		}
		
		//check if all section perfect
		bool bShowPerfect = false;
		for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
			if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].SectionPerfect)
			{
				bAllPerfect = false;
			}
			else if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].WorldPerfectVisualyShow)
			{
				ProgressionManager.Instance.SectionDataList[j].WorldPerfectVisualyShow = true;
				bShowPerfect	= true;
			}					
		}
		
		//check if all section unlock
		bool bShowUnlock = false;
		for(j=0 ; j<ProgressionManager.Instance.SectionDataList.Length ; j++){
			if(ProgressionManager.Instance.SectionDataList[j].Name.IndexOf(i+"-") != -1 && !ProgressionManager.Instance.SectionDataList[j].WorldUnlockVisualyShow)
			{
				ProgressionManager.Instance.SectionDataList[j].WorldUnlockVisualyShow = true;
				bShowUnlock	= true;
			}					
		}
		
		if(bAllPerfect){
			if(bShowPerfect)
			{
				Emit(index-1, true, worldsEmitter, 0, 0);
				StartCoroutine(PlayAnimeState("Country/State0"+index.ToString()+"/Lock", "perfect"));
			}
			else{
				worldMapData[index-1].mlock.PlayAnim("perfect");
				worldMapData[index-1].fuelNeed.gameObject.SetActiveRecursively(false);
			}
		}
		else if(bAllComplete){
			if(bShow)
			{	
				Emit(index-1, true, worldsEmitter, 0, 0);
				StartCoroutine(PlayAnimeState("Country/State0"+index.ToString()+"/Lock", "CheckMarkDone"));
			}
			else{
				worldMapData[index-1].mlock.PlayAnim("CheckMarkDone");
				worldMapData[index-1].fuelNeed.gameObject.SetActiveRecursively(false);
			}
		}
		else if(bShowUnlock){
			Emit(index-1, true, worldsEmitter, 0, 0);
			StartCoroutine(PlayAnimeState("Country/State0"+index.ToString()+"/Lock", "ZombieCover"));
		}
		else{
			worldMapData[index-1].fuelNeed.gameObject.SetActiveRecursively(false);
			worldMapData[index-1].mlock.PlayAnim("ZombieCover");
		}
 		// A world that passes through here can be viewed.
 		mbWorldLock[index-1]	= false;
	}
	
	//method to handle incrementation of score. Visual is better
	void CheckDecompte()
	{
		// Holding the mouse button skips straight to the total. Otherwise each frame adds
		// raisingValueScore, for example 2500, 2505, 2510 toward 7000. When the next step would
		// reach or pass the total, StopCount snaps to it. OldScore is saved each frame, so a later
		// visit resumes from the shown value.
		int iCurrent	= 0;
		if(isDecompteScore)
		{
			if(Input.GetMouseButton(0))
			{
				ScoreManager.Instance.OldScore	= ScoreManager.Instance.CheckTotalScore();
				currentAmountScore				= ScoreManager.Instance.CheckTotalScore();
				totalScore.Text					= currentAmountScore.ToString();
				StopCount();
			}
			else
			{
				//increment amount
				if(currentAmountScore < ScoreManager.Instance.CheckTotalScore())
				{
					iCurrent 	= currentAmountScore;
					iCurrent	+= raisingValueScore;
					
					if(iCurrent < ScoreManager.Instance.CheckTotalScore())
					{
						currentAmountScore = iCurrent;
					}
					else
					{
						StopCount();
					}
				} 
				else 
				{
 					StopCount ();
				}
				
				// A sound is queued 0.5 s later on every frame; PlayScoreSnd plays it only if
				// counting is still running.
				Invoke("PlayScoreSnd", 0.5f);
				
				ScoreManager.Instance.OldScore	= currentAmountScore;
				totalScore.Text = currentAmountScore.ToString();
			}
		}
	}
	
	//method used to stop the counting..
	void StopCount()
	{
		// Snaps to the total, ends counting and tweens the score label back to scale 1 over 0.2 s.
		currentAmountScore = ScoreManager.Instance.CheckTotalScore();
		isDecompteScore = false;
		iTween.Stop(totalScore.gameObject);
		mTweenEffect.Clear();
		mTweenEffect.Add("scale", Vector3.one);
		mTweenEffect.Add("time", 0.2f);
		iTween.ScaleTo(totalScore.gameObject, mTweenEffect);	
	}
	
	/// <summary>
	/// Counting starts only when OldScore is below the total, with a ping-pong pulse from 1.2
	/// scale. The step is ceil(gap/1000): a gap of 4500 gives 5 per frame, about 900 frames, and a
	/// gap of 300 gives 1. Any positive gap gets a step of at least 1.
	/// </summary>
	void SetAmount()
	{
		currentAmountScore = ScoreManager.Instance.OldScore;

		if(currentAmountScore < ScoreManager.Instance.CheckTotalScore())
		{
			iTween.Stop(totalScore.gameObject);		
			mTweenEffect.Clear();						
			mTweenEffect.Add("scale", mvEnlargeScale);
			mTweenEffect.Add("time", 0.05f);
			mTweenEffect.Add("easetype", iTween.EaseType.linear);			
			mTweenEffect.Add("looptype", iTween.LoopType.pingPong);
			iTween.ScaleFrom(totalScore.gameObject, mTweenEffect);	
			isDecompteScore = true;
			PlayScoreSnd();
			Invoke("PlayScoreSnd", 0.5f);
			raisingValueScore	= (int)Mathf.Ceil((float)(ScoreManager.Instance.CheckTotalScore()-currentAmountScore)/(float)globalRaisingSpeed);
		}
	}
	
	void PlayScoreSnd()
	{
		if(AudioManager.Instance && isDecompteScore)
		{
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_UI_SCORE, AudioManager.SoundCategories.SFX_UI, false, 0f);	
		}
	}
	
	//	------------------------------------------------	BILLING ----------------------------------------------------------
	public void purchaseSuccessfulIOS(string lProductID, string lReceip, int lQuantity)
	{  
		// The product ID picks the unlock flag and message; an ID matching neither case leaves the
		// popup text unchanged but still saves and arms the reload. The Android handler does the
		// same.
		HideLoadingScreen();               
		               
		popupJerrican.Hide();                          
		popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		PlaySoundPopup();
		popupJerrican.HideNo();
		switch(lProductID)
		{
			case "com.lanritra.zombro.desert":
				popupJerrican.Definition.Text = Language.Get("SHOP_DESERT_IN");	 
				ProgressionManager.Instance.DesertUnlock	= true;
			break;
			
			case "com.lanritra.zombro.bayou":			
				popupJerrican.Definition.Text = Language.Get("SHOP_BAYOU_IN");	 
				ProgressionManager.Instance.BayouUnlock	= true;
			break;
		}
		// Saves progress and arms AcceptCondition to reload the scene when the popup is accepted.
		ProfileManager.Instance.SaveGame();
		mbReloadScene	= true;
	}
	
    public void purchaseSuccessfulANDROID(string lProductID)
	{  
		HideLoadingScreen();             
		             
		popupJerrican.Hide();                          
		popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		PlaySoundPopup();
		popupJerrican.HideNo();
		switch(lProductID)
		{
			case "com.lanritra.zombro.desert":
				popupJerrican.Definition.Text = Language.Get("SHOP_DESERT_IN");	 
				ProgressionManager.Instance.DesertUnlock	= true;
			break;
			
			case "com.lanritra.zombro.bayou":			
				popupJerrican.Definition.Text = Language.Get("SHOP_BAYOU_IN");	 
				ProgressionManager.Instance.BayouUnlock	= true;
			break;
		}
		ProfileManager.Instance.SaveGame();
		mbReloadScene	= true;
	}
		
	public void purchaseCancelled(string lMessage)
	{
		HideLoadingScreen();
		
		popupJerrican.Hide();
		popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		PlaySoundPopup();
		popupJerrican.Definition.Text = Language.Get("STORE_CANCELD");
		popupJerrican.HideNo();
	}
	
	public void purchaseFailed(string lMessage)
	{
		HideLoadingScreen();
		
		popupJerrican.Hide();
		popupJerrican.Show(WarningPopup.PopupType.ACCEPTCONDITION);
		PlaySoundPopup();
		
		// The message is chosen from connectivity at the time of the failure.
		if(!InAppPurchaseManager.Instance.GotInternet)
			popupJerrican.Definition.Text = Language.Get("NO_CONNECTION");
		else
			popupJerrican.Definition.Text = Language.Get("STORE_FAILED");
		
		popupJerrican.HideNo();
	}
	
	public	void ShowLoadingScreen()
	{
		// The loading screen's active state is the input guard used by the tap handlers.
		loadingScreen.SetActiveRecursively(true);	
	}
	public	void HideLoadingScreen()
	{
		loadingScreen.SetActiveRecursively(false);	
	}
	
	private	void PlaySoundPopup()
	{
		if(AudioManager.Instance != null)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_HUD_IN, Vector3.zero, AudioManager.SoundCategories.SFX_UI);	
		}
	}
}

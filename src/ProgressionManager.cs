/*
 * Keeps a player's game progress in memory and moves it to and from key-value storage under a
 * per-profile key prefix. LoadWorld reads a world XML asset into one LevelData per level ID and
 * one SectionData per run of levels that share a section number. Init builds on that and adds
 * fresh option, money and power-up objects. Save, Load and Delete each walk the same key set,
 * built as profile key + prefix + index, so the three must stay in step when a field is added.
 * Levels unlock from collected items plus fuel money, and section queries match levels by world
 * and section numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using XmlTool;

/// <summary>
/// Other code reaches this component through the static Instance set in Awake. A second Awake
/// overwrites that reference, and any OnDestroy clears it to null.
/// </summary>
public class ProgressionManager:MonoBehaviour
{
		#region constante
		/// <summary>
		/// The three world counts below add up to this total: 15 + 20 + 15 = 50. Level arrays hold
		/// LEVEL_COUNT + 1 slots so that level IDs can be used directly as indexes.
		/// </summary>
		public static int LEVEL_COUNT = 50;
		public static int LEVEL_COUNT_BEACH = 15;
		public static int LEVEL_COUNT_DESERT = 20;
		public static int LEVEL_COUNT_BAYOU = 15;
		/// <summary>
		/// Nothing sets this here. LoadWorld resets it to zero and adds one per section run found
		/// in the XML, and Init sizes sectionDataList from it.
		/// </summary>
		public static int SECTION_COUNT;
		
		/// <summary>
		/// A stored key is the profile key, then a prefix, then an index where there is one:
		/// profile "P1_" and level 3 give "P1_LL_3" for the lock flag. Prefixes must stay distinct
		/// so that no two fields share a key.
		/// </summary>
		private static string LEVEL_COLLECTABLE = "LC_";
		private static string LEVEL_LOCK = "LL_";
		private static string LEVEL_COMPLETED = "LCOMP_";
		private static string LEVEL_CHECK_LOCK = "LCL_";
		private static string LEVEL_PERFECT = "LP_";
		private static string LEVEL_STATE = "LSTATE_";
		
		/// <summary>
		/// Option, money and flag keys take no index. The power-up key instead appends the power-up
		/// type.
		/// </summary>
		private static string OPTION_MUSIC = "OM_";
		private static string OPTION_FX = "OFX_";
		
		private static string MONEY_FUEL = "MF_";
		private static string MONEY_BRAIN = "MB_";
		
		private static string SECTION_COMPLETED = "SC_";
		private static string SECTION_FULL_COMPLETED = "SFC_";
		private static string SECTION_LOCK = "SL_";
		private static string SECTION_FULL_COMPLETED_VISUALY_SHOW = "SFCVS_";
		private static string SECTION_PERFECT_VISUALY_SHOW = "SPVS_";
		private static string SECTION_UNLOCK_VISUALY_SHOW = "SUVS_";
		private static string SECTION_PERFECT = "SP_";
		private static string SECTION_WORLD_UNLOCK_VISUALY_SHOW = "SWUVS_";
		private static string SECTION_WORLD_FULL_COMPLETED_VISUALY_SHOW = "SWFCVS_";
		private static string SECTION_WORLD_PERFECT_VISUALY_SHOW = "SWPVS_";
		private static string SECTION_STATE = "SSTATE_";
		
		private static string INTRO_PLAYED = "IP_";
		private static string FREE_MARIACHI_GET = "FMG_";
		private static string WANT_POPUP_TIME = "WPT_";
		private static string WORLD_DESERT_UNLOCK = "WDU_";
		private static string WORLD_BAYOU_UNLOCK = "WBU_";
		private static string ASK_BUY_WORLD_DESERT = "ABWD_";
		private static string ASK_BUY_WORLD_BAYOU = "ABWB_";
		
		private static string POWER_UP_QTE = "PUQ_";
	
		#endregion
	
		#region instance
    		/// <summary>
    		/// Stays null before Awake and after OnDestroy, so callers of Instance see null outside
    		/// that window.
    		/// </summary>
    		private static ProgressionManager instance;
	
		public static ProgressionManager Instance {
		    get {
		        return instance;
		    }
		}
	
		void Awake ()
		{
		    instance = this;
			
			// Cleared on every Awake. Save and Load never write or read this field.
			mb_isFirstBoot = false;
		}
		
	//-------------------------------------------------------------------------------debug
	void reportScoreFailed(string error) {
		Debug.Log("**** GameCenter REPORT SCORE: Score Post Failed... " + error);
	}
	
	void reportScoreFinished(string categoryID) {
		Debug.Log("**** GameCenter REPORT SCORE: Score Successfully post in : "+categoryID);	
	
		// Each report to a board other than "Total" is followed by a report of the overall score
		// to "Total". The "Total" report does not trigger another one, so the chain stops after
		// one step.
		if(categoryID != "Total")
			GameCenterBinding.reportScore(ScoreManager.Instance.CheckTotalScore(),"Total");
	}
	//-------------------------------------------------------------------------------end debug

		void Start(){
			// optionData is created only in Init, and Awake doesn't call Init. Init must therefore
			// have run, directly or through Load, Reset or Delete, before this Start, or this line
			// hits a null object.
			Instance.OptionDataInfo.CheckVolume();
		}	
	
		void OnDestroy ()
		{	
		    instance = null;
		}
	#endregion
	
	#region baseLogique
		/// <summary>
		/// Searches the power-up array in order and returns the first entry whose type matches.
		/// When no entry matches it returns null, so callers must check the result.
		/// </summary>
		public PowerUpData GetPowerUpData(PowerUpData.Type ie_powerType){
			for(int i = 0; i < powerUpData.Length; i++){
				if(powerUpData[i].PowerType == ie_powerType){
					return	powerUpData[i];
				}
			}
			return null;
		}
	
	    /// <summary>
	    /// Rebuilds all in-memory data from scratch and drops whatever was there. LoadWorld has to
	    /// run first because it sets SECTION_COUNT and fills the name list that the section loop
	    /// reads by index.
	    /// </summary>
	    public void Init ()
	    {
			LoadWorld();
			
		
		sectionDataList = new SectionData[SECTION_COUNT];
		for (int a = 0; a <SECTION_COUNT; a++) {
	            sectionDataList [a] = ScriptableObject.CreateInstance ("SectionData") as SectionData;
				// Section i takes the i-th name in XML order. The list is then emptied, because
				// its names now live in the SectionData objects.
				sectionDataList[a].Init(sectionDataListName[a]);
		}
		sectionDataListName.Clear();
			
	        // Each Init creates new ScriptableObject instances, and this class keeps no reference
	        // to the earlier ones.
	        optionData = ScriptableObject.CreateInstance ("OptionData") as OptionData;
	        optionData.Init ();
			
	        moneyData = ScriptableObject.CreateInstance ("MoneyData") as MoneyData;
	        moneyData.Init ();
			
			// The power-up array has exactly one slot, so only type 0 from PowerUpData.GetType is
			// created. Save, Load and Delete loop over this array's length and follow whatever
			// size it has.
			powerUpData = new PowerUpData[1];
			for (int a = 0; a < 1; a++) {
				powerUpData[a] = ScriptableObject.CreateInstance("PowerUpData") as PowerUpData;
				powerUpData[a].Init( PowerUpData.GetType( a ) );
			}
	    }
	    
		/// <summary>
		/// index is 1-based, and the level comes from Scenes.CurrentLevel, also shifted down by
		/// one. A repeat call for an item already set changes nothing, so the unlock check runs
		/// only on a real change.
		/// </summary>
		public void SetCollectable (int index)
		{
		   if(!levelDataList [Scenes.CurrentLevel-1].collectableList [index-1]){
				levelDataList [Scenes.CurrentLevel-1].collectableList [index-1] = true;
				levelDataList [Scenes.CurrentLevel-1].modified = true;
				// count is a shared field. CheckCollectable recomputes it from zero through
				// GetCollectableCount.
				count++;
				CheckCollectable ();		   
			}
		}
		
	    /// <summary>
	    /// Uses currentLevel as the array index as given, without the minus one that SetCollectable
	    /// applies. It returns the stored array itself, so writes through the result change the
	    /// level data.
	    /// </summary>
	    public bool[] GetCollectableList (int currentLevel)
	    {
	        return levelDataList [currentLevel].collectableList;
	    }
	
	    /// <summary>
	    /// Gives the total gathered so far: Count summed over level slots 0 to LEVEL_COUNT - 1,
	    /// plus bought fuel money. Example: levels holding 4, 3 and 5 items with FuelMoney 2 give
	    /// 14. Overwrites the shared i and count fields.
	    /// </summary>
	    public int GetCollectableCount ()
	    {
	        count = 0;
	        for (i = 0; i < LEVEL_COUNT; i++) {
	            count += levelDataList [i].Count ();
	        }
			count += moneyData.FuelMoney;
	        return count;
	    }
		
		/// <summary>
		/// Same sum as GetCollectableCount but without the FuelMoney term, so only items picked up
		/// in levels are counted.
		/// </summary>
		public int GetCollectableCountWithoutBought ()
		{
	        count = 0;
	        for (i = 0; i < LEVEL_COUNT; i++) {
	            count += levelDataList [i].Count ();
	        }
	        return count;
	    }
	
	    public int GetLevelCollectableCount (int iLevel)
	    {
	        return levelDataList [iLevel].Count ();
	    }
	
	    /// <summary>
	    /// Uses Scenes.currentLevel directly as the index, unlike SetCollectable, which subtracts
	    /// one.
	    /// </summary>
	    public int GetLevelCollectableCount ()
	    {
	         return levelDataList [Scenes.currentLevel].Count ();
	    }
	
	    public bool GetCollectable (int index)
	    {
			// Returns false until LoadWorld has built the level array.
			if(levelDataList == null){
				return false;
			}
	        return levelDataList [Scenes.currentLevel].collectableList [index-1];
	    }
		
		// debloque les niveaux, by les étoiles
		public void CheckCollectable ()
		{
			// Level j unlocks when it is locked, its fuel need is within the current total, and
			// level j - 1 is either complete or has a different section number. The first level of
			// a section therefore needs only fuel. Example: total 12, level 6 needs 10, level 5 is
			// in section 1 and level 6 in section 2, so level 6 unlocks even if level 5 is
			// unfinished. The total is recomputed on every pass, and the section test ignores the
			// world number.
			for(int j = 1; j <= LEVEL_COUNT; j++){
				if(levelDataList[j].mb_IsLock && levelDataList[j].mi_GazNeeded <= GetCollectableCount()){
					if(levelDataList[j-1].mbComplete || levelDataList[j-1].mi_section != levelDataList[j].mi_section){
						levelDataList[j].mb_IsLock = false;
						levelDataList[j].modified = true;
					}
				}
			}
		}
	
	    /// <summary>
	    /// Both arguments are 1-based here: level 3, item 2 reads slot 2, element 1.
	    /// </summary>
	    public bool GetCollectable (int index, int currentLevel)
	    {
			if(levelDataList == null){
				return false;
			}
	        return levelDataList [currentLevel-1].collectableList [index-1];
	    }
		
		private ScreenManager.Screens screenToLoad = ScreenManager.Screens.MainMenu;
		public ScreenManager.Screens ScreenToLoad{
			set{ screenToLoad = value; }
			get{ return screenToLoad; }
		}
	
	    /// <summary>
	    /// Reset never reads baseProfileKey. It only rebuilds in-memory defaults through Init and
	    /// optionally flushes, and nothing is written under the profile until Save runs.
	    /// </summary>
	    public void Reset (string baseProfileKey, bool autoFlush)
	    {
	        Init ();
	
	        if (autoFlush) {
	            Flush ();
	        }
	    }
	    #endregion
	
	    /// <summary>
	    /// Save never reads forceSave. Every call writes the whole key set and then flushes. The
	    /// level loop covers slots 0 through LEVEL_COUNT inclusive, which matches the LEVEL_COUNT +
	    /// 1 array that LoadWorld allocates.
	    /// </summary>
	    public void Save (string baseProfileKey, bool forceSave)
	    {

		for(i = 0 ; i <=LEVEL_COUNT ; i ++){
	            PlayerPrefs.SetString (baseProfileKey + LEVEL_COLLECTABLE + i.ToString(), levelDataList [i].GetCollectableString ());
	            PlayerPrefs.SetBool (baseProfileKey + LEVEL_LOCK + i.ToString (), levelDataList [i].mb_IsLock);
	            PlayerPrefs.SetBool (baseProfileKey + LEVEL_COMPLETED + i.ToString (), levelDataList [i].mbComplete);
	            PlayerPrefs.SetBool (baseProfileKey + LEVEL_CHECK_LOCK + i.ToString (), levelDataList [i].mb_IsCheckUnlock);
	            PlayerPrefs.SetBool (baseProfileKey + LEVEL_PERFECT + i.ToString (), levelDataList [i].mb_perfect);
	            PlayerPrefs.SetString (baseProfileKey + LEVEL_STATE + i.ToString (), levelDataList [i].State);
	         }

		for(i = 0 ; i < SECTION_COUNT ; i++){
				PlayerPrefs.SetBool(baseProfileKey + SECTION_COMPLETED + i.ToString() , sectionDataList[i].SectionCompleted );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_FULL_COMPLETED + i.ToString() , sectionDataList[i].SectionFullCompleted );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_LOCK + i.ToString() , sectionDataList[i].IsLock );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_FULL_COMPLETED_VISUALY_SHOW + i.ToString() , sectionDataList[i].SectionFullCompletedVisualyShow );				
				PlayerPrefs.SetBool(baseProfileKey + SECTION_PERFECT + i.ToString() , sectionDataList[i].SectionPerfect );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_PERFECT_VISUALY_SHOW + i.ToString() , sectionDataList[i].SectionPerfectVisualyShow );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_UNLOCK_VISUALY_SHOW + i.ToString() , sectionDataList[i].SectionUnlockVisualySHow );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_WORLD_UNLOCK_VISUALY_SHOW + i.ToString() , sectionDataList[i].WorldUnlockVisualyShow );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_WORLD_FULL_COMPLETED_VISUALY_SHOW + i.ToString() , sectionDataList[i].WorldFullCompletedVisualyShow );
				PlayerPrefs.SetBool(baseProfileKey + SECTION_WORLD_PERFECT_VISUALY_SHOW + i.ToString() , sectionDataList[i].WorldPerfectVisualyShow );
				PlayerPrefs.SetString(baseProfileKey + SECTION_STATE + i.ToString() , sectionDataList[i].State );
			}


	
		// Options, money and flags are stored once per profile, with no index.
		PlayerPrefs.SetBool (baseProfileKey + OPTION_FX, optionData.FX_isMute);
	        PlayerPrefs.SetBool (baseProfileKey + OPTION_MUSIC, optionData.Mus_isMute);
	
		PlayerPrefs.SetInt (baseProfileKey + MONEY_BRAIN, moneyData.BrainMoney);
		PlayerPrefs.SetInt (baseProfileKey + MONEY_FUEL, moneyData.FuelMoney);

		PlayerPrefs.SetBool(baseProfileKey + INTRO_PLAYED , mb_isIntroPlayed);
		PlayerPrefs.SetBool(baseProfileKey + FREE_MARIACHI_GET , mb_isFreeMariachiGet);
		PlayerPrefs.SetBool(baseProfileKey + WANT_POPUP_TIME, mb_wantPopupTime);
		PlayerPrefs.SetBool(baseProfileKey + WORLD_DESERT_UNLOCK, mb_isDesertUnlock);
		PlayerPrefs.SetBool(baseProfileKey + WORLD_BAYOU_UNLOCK, mb_isBayouUnlock);
		PlayerPrefs.SetBool(baseProfileKey + ASK_BUY_WORLD_DESERT, mb_isAskBuyWorldDesert);
		PlayerPrefs.SetBool(baseProfileKey + ASK_BUY_WORLD_BAYOU, mb_isAskBuyWorldBayou);
		
		// Power-up stock is keyed by type rather than by index: the profile key, then "PUQ_", then
		// the string form of the type.
		for(i = 0 ; i < powerUpData.Length ; i++){
			PlayerPrefs.SetInt(baseProfileKey + POWER_UP_QTE + PowerUpData.GetType(i), powerUpData[i].InStock);
		}
		
	        Flush ();
	}

    /// <summary>
    /// Init runs first so that every slot holds a fresh object before stored values are applied.
    /// The loops then read the same keys Save writes, slot for slot. Whatever the storage returns
    /// for a key that was never saved is passed on as is.
    /// </summary>
    public void Load (string baseProfileKey)
    {	
	Init();

	string collectableListStr = string.Empty;	
	
	bool levelIslock = false;
	bool levelComplete = false;
	bool levelCheckLock = false;
	bool levelPerfect = false;
	string levelState = LevelData.STATE.LOCK.ToString();
	
	for(i = 0 ; i <=LEVEL_COUNT ; i ++){
	    collectableListStr = PlayerPrefs.GetString (baseProfileKey + LEVEL_COLLECTABLE + i.ToString());
	    levelIslock = PlayerPrefs.GetBool (baseProfileKey + LEVEL_LOCK + i.ToString());
	    levelComplete = PlayerPrefs.GetBool (baseProfileKey + LEVEL_COMPLETED + i.ToString ());
	    levelCheckLock = PlayerPrefs.GetBool (baseProfileKey + LEVEL_CHECK_LOCK + i.ToString ());
	    levelPerfect = PlayerPrefs.GetBool (baseProfileKey + LEVEL_PERFECT + i.ToString ());
	    levelState = PlayerPrefs.GetString (baseProfileKey + LEVEL_STATE + i.ToString ());
	    
	    // LevelData.Load receives the raw string that GetCollectableString produced in Save, so
	    // those two methods must agree on its format.
	    levelDataList [i].Load (collectableListStr,levelIslock,levelComplete,levelCheckLock,levelPerfect,levelState);
	}

	bool sectionCompleted = false;
	bool sectionFullCompleted = false;
	bool sectionIsLock = false;
	bool sectionFullCompletedVisualyShow = false;
	bool sectionPerfect = false;
	bool sectionPerfectVisualyShow = false;
	bool sectionUnlockVisualyShow = false;
	bool worldUnlockVisualyShow = false;
	bool worldPerfectVisualyShow = false;
	bool worldFullCompletedVisualyShow = false;
	string sectionState = SectionData.STATE.LOCK.ToString();
	for(i = 0 ; i < SECTION_COUNT ; i++){
		sectionCompleted = PlayerPrefs.GetBool(baseProfileKey + SECTION_COMPLETED + i.ToString());
		sectionFullCompleted = PlayerPrefs.GetBool(baseProfileKey + SECTION_FULL_COMPLETED + i.ToString());
		sectionIsLock = PlayerPrefs.GetBool(baseProfileKey + SECTION_LOCK + i.ToString());
		sectionFullCompletedVisualyShow = PlayerPrefs.GetBool(baseProfileKey + SECTION_FULL_COMPLETED_VISUALY_SHOW + i.ToString());
		sectionPerfect = PlayerPrefs.GetBool(baseProfileKey + SECTION_PERFECT + i.ToString());
		sectionPerfectVisualyShow = PlayerPrefs.GetBool(baseProfileKey +SECTION_PERFECT_VISUALY_SHOW + i.ToString());
		sectionUnlockVisualyShow = PlayerPrefs.GetBool(baseProfileKey + SECTION_UNLOCK_VISUALY_SHOW + i.ToString());
		worldUnlockVisualyShow = PlayerPrefs.GetBool(baseProfileKey + SECTION_WORLD_UNLOCK_VISUALY_SHOW + i.ToString());
		worldFullCompletedVisualyShow = PlayerPrefs.GetBool(baseProfileKey + SECTION_WORLD_FULL_COMPLETED_VISUALY_SHOW + i.ToString());
		worldPerfectVisualyShow = PlayerPrefs.GetBool(baseProfileKey + SECTION_WORLD_PERFECT_VISUALY_SHOW + i.ToString());
		sectionState = PlayerPrefs.GetString(baseProfileKey + SECTION_STATE + i.ToString());
		
		// The arguments are passed in a different order from the one the values were read in, with
		// the lock flag first. SectionData.Load's parameter list sets that order.
		sectionDataList [i].Load (sectionIsLock, sectionCompleted, sectionFullCompleted, sectionFullCompletedVisualyShow,sectionPerfect,sectionPerfectVisualyShow,sectionUnlockVisualyShow,worldUnlockVisualyShow,worldFullCompletedVisualyShow,worldPerfectVisualyShow,sectionState);
	}

	bool fxIsMute = false;
	bool musIsMute = false;

	fxIsMute = PlayerPrefs.GetBool (baseProfileKey + OPTION_FX);
	musIsMute = PlayerPrefs.GetBool (baseProfileKey + OPTION_MUSIC);
	optionData.Load (fxIsMute, musIsMute);

	int fuelMoney = 0;
	int brainMoney = 0;
	
	fuelMoney = PlayerPrefs.GetInt (baseProfileKey + MONEY_FUEL);
	brainMoney = PlayerPrefs.GetInt (baseProfileKey + MONEY_BRAIN);
        // MoneyData.Load takes brain money first and fuel second, the reverse of the read order
        // above.
        moneyData.Load (brainMoney, fuelMoney);
	
	mb_isIntroPlayed = PlayerPrefs.GetBool (baseProfileKey + INTRO_PLAYED );
	mb_isFreeMariachiGet = PlayerPrefs.GetBool (baseProfileKey + FREE_MARIACHI_GET);
	mb_wantPopupTime = PlayerPrefs.GetBool (baseProfileKey + WANT_POPUP_TIME);
	
	mb_isDesertUnlock = PlayerPrefs.GetBool (baseProfileKey + WORLD_DESERT_UNLOCK);
	mb_isBayouUnlock = PlayerPrefs.GetBool (baseProfileKey + WORLD_BAYOU_UNLOCK);
	mb_isAskBuyWorldDesert = PlayerPrefs.GetBool (baseProfileKey + ASK_BUY_WORLD_DESERT);
	mb_isAskBuyWorldBayou = PlayerPrefs.GetBool (baseProfileKey + ASK_BUY_WORLD_BAYOU);
	
	for(i = 0 ; i < powerUpData.Length ; i++){
		int value = PlayerPrefs.GetInt(baseProfileKey + POWER_UP_QTE + PowerUpData.GetType(i));
		powerUpData[i].Load(value);
	}
		
}

	/// <summary>
	/// This wipes every key of the profile, then re-creates fresh data with Reset and writes it
	/// back with Save. The profile therefore exists again with default values afterwards. Init
	/// runs first: ProfileManager calls this before any Load, and the key loops need its data.
	/// </summary>
	public void Delete (string baseProfileKey, bool autoFlush)
    {		
	Init();
	    	for(i = 0 ; i <=LEVEL_COUNT ; i ++){
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_COLLECTABLE + i.ToString());
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_LOCK + i.ToString ());
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_COMPLETED + i.ToString ());
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_CHECK_LOCK + i.ToString ());
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_PERFECT + i.ToString ());
		PlayerPrefs.DeleteKey (baseProfileKey + LEVEL_STATE + i.ToString ());
	     }

	for(i = 0 ; i < SECTION_COUNT ; i++){
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_COMPLETED + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_FULL_COMPLETED + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_LOCK + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_FULL_COMPLETED_VISUALY_SHOW + i.ToString() );				
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_PERFECT_VISUALY_SHOW + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_UNLOCK_VISUALY_SHOW + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_WORLD_UNLOCK_VISUALY_SHOW + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_WORLD_FULL_COMPLETED_VISUALY_SHOW + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_WORLD_PERFECT_VISUALY_SHOW + i.ToString() );
		PlayerPrefs.DeleteKey(baseProfileKey + SECTION_STATE + i.ToString() );
	}
	
	// This key is a literal name with no prefix constant. Save never writes it, and only this
	// method removes it.
	PlayerPrefs.DeleteKey (baseProfileKey + "isFirstBoot");
	PlayerPrefs.DeleteKey (baseProfileKey + OPTION_FX);
	PlayerPrefs.DeleteKey (baseProfileKey + OPTION_MUSIC);
	PlayerPrefs.DeleteKey (baseProfileKey + MONEY_BRAIN);
	PlayerPrefs.DeleteKey (baseProfileKey + MONEY_FUEL);
	PlayerPrefs.DeleteKey (baseProfileKey + INTRO_PLAYED);
	PlayerPrefs.DeleteKey (baseProfileKey + FREE_MARIACHI_GET);
	PlayerPrefs.DeleteKey (baseProfileKey + WANT_POPUP_TIME);
	PlayerPrefs.DeleteKey (baseProfileKey + WORLD_DESERT_UNLOCK);
	PlayerPrefs.DeleteKey (baseProfileKey + WORLD_BAYOU_UNLOCK);
	PlayerPrefs.DeleteKey (baseProfileKey + ASK_BUY_WORLD_DESERT);
	PlayerPrefs.DeleteKey (baseProfileKey + ASK_BUY_WORLD_BAYOU);
	
	for(i = 0 ; i < powerUpData.Length ; i++){
		PlayerPrefs.DeleteKey(baseProfileKey + POWER_UP_QTE + PowerUpData.GetType(i));
	}
	
	
	    // The steps must run in this order: keys are removed first, then Reset runs Init again,
	    // then Save writes the defaults. Save flushes on every call, so the profile ends up stored
	    // even when autoFlush is false.
	    if (autoFlush) {
	         Flush ();
	    }

	    Reset (baseProfileKey, autoFlush);
	    Save (baseProfileKey,true);

	}

    /// <summary>
    /// Save, Reset and Delete all send their flush through this one method.
    /// </summary>
    void Flush ()
    {
        PlayerPrefs.Flush ();
    }
    


	

	#region XML
	/// <summary>
	/// Treats each child node of mWorldXml as a level with ID, world, section and gazNeeded
	/// attributes, parsed with int.Parse, which throws on text that is not an integer. Each level
	/// is stored at its ID, so IDs must lie between 0 and LEVEL_COUNT. Any slot with no matching
	/// node stays null.
	/// </summary>
	public void LoadWorld(){
		
		int section = 0;
		SECTION_COUNT = 0;
		
		XmlParser parser = new XmlParser();
		XmlNode world = parser.Parse(mWorldXml.text);
		levelDataList = new LevelData[LEVEL_COUNT+1];
		foreach(XmlNode level in world.GetChildList()){
			int i_currentLevel = int.Parse(level.GetAttribute("ID"));
			int i_currentWorld = int.Parse(level.GetAttribute("world"));
			int i_currentSection = int.Parse(level.GetAttribute("section"));
			int i_gazNeeded = int.Parse(level.GetAttribute("gazNeeded"));
			
			// A new section starts only when a level's section number differs from the previous
			// level's, so XML order decides the grouping. Sections 1, 1, 2 give two sections,
			// while world 1 section 2 followed by world 2 section 2 stays one section. The name
			// records the world and section of the first level, such as "2-3". A first level with
			// section 0 opens no section, since section starts at 0.
			if(i_currentSection!=section){
				section = i_currentSection;
				sectionDataListName.Add(i_currentWorld.ToString()+"-"+i_currentSection.ToString());
				// SECTION_COUNT is static and counts up here from the 0 set above. Init sizes
				// sectionDataList from it.
				SECTION_COUNT++;
			}
				
			levelDataList[i_currentLevel] = ScriptableObject.CreateInstance ("LevelData") as LevelData;			
			levelDataList[i_currentLevel].Init(i_currentWorld, i_currentSection, i_gazNeeded);
		}
	}
	#endregion
	
	#region getLevel
	
	/// <summary>
	/// Starts at slot 1, so slot 0 is never included. Levels must match both world and section, and
	/// the result keeps array order.
	/// </summary>
	public List<LevelData> GetAllLevelInSection(int iWorld, int iSection){
		List<LevelData> resultList = new List<LevelData>();
		for(int i = 1 ; i < levelDataList.Length; i++){
			if(levelDataList[i].mi_section == iSection && levelDataList[i].mi_world==iWorld){
				resultList.Add(levelDataList[i]);
			}
		}
		return resultList;
	}
	
	public LevelData GetLevel(int levelToGet){
		return levelDataList[levelToGet];
	}
	
	
	/// <summary>
	/// Any index at or past the array end returns 120 instead of raising an index error. Negative
	/// indexes are not checked.
	/// </summary>
	public int GetLevelSection(int _currentLevel)
	{
		Debug.Log("_currentLevel : "+_currentLevel);
		if(_currentLevel >= levelDataList.Length){
			return 120;
		}
		return levelDataList[_currentLevel].mi_section;		
	}
	
	/// <summary>
	/// Returns the largest fuel need among the section's levels, or 0 if it has none. Example:
	/// needs of 0, 5 and 8 give 8.
	/// </summary>
	public int GetFuelNeedSection(int iWorld, int iSection)
	{
		int cpt = 0;
		for(int i = 0 ; i < levelDataList.Length; i++){
			if(levelDataList[i].mi_section == iSection && levelDataList[i].mi_world == iWorld && levelDataList[i].mi_GazNeeded > cpt ){
				cpt = levelDataList[i].mi_GazNeeded ;
			}
		}
		return cpt;
	}
	
	/// <summary>
	/// Scans from slot 0 and returns the fuel need of the first level that belongs to the world.
	/// Returns 0 when the world has no level.
	/// </summary>
	public int GetFuelWorld(int ii_world)
	{
		for(i = 0 ; i < levelDataList.Length; i++){
			if( levelDataList[i].mi_world == ii_world ){
				return levelDataList[i].mi_GazNeeded ;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Stops at the first unfinished level. A section with no levels counts as complete.
	/// </summary>
	public bool IsSectionComplete(int iWorld, int iSection)
	{
		bool returnValue = true;
		for(int i = 0 ; i < levelDataList.Length; i++){
			if(levelDataList[i].mi_section == iSection && levelDataList[i].mi_world == iWorld && !levelDataList[i].mbComplete){
				returnValue = false;
				break;
			}
		}
		return returnValue;
	}
	
	public bool GetLevelLock(int iLevel){
		return levelDataList[iLevel].mb_IsLock;
	}
	
	public bool GetLevelComplete(int iLevel){
		return levelDataList[iLevel].mbComplete;
	}
	
	/// <summary>
	/// The slot comes from Scenes.GetCurrentLevel for the current world and level. The completion
	/// is held in memory until Save runs.
	/// </summary>
	public void CompleteLevel(){
		levelDataList[Scenes.GetCurrentLevel(Scenes.currentWorld, Scenes.currentLevel)].mbComplete = true;
	}
	#endregion

	#region getSection
	
	/// <summary>
	/// Section names have the form "world-section", so world 1, section 2 looks for "1-2". When
	/// nothing matches, the first section is returned instead of null.
	/// </summary>
	public SectionData GetSection(int is_currentWorld, int ii_currentSection)
	{
		for(i = 0 ; i < SECTION_COUNT ; i ++){
			if( sectionDataList[i].Name == is_currentWorld.ToString()+"-"+ii_currentSection.ToString()){
				return sectionDataList[i];
			}
		}
		
		return sectionDataList [0];
	}
	
	/// <summary>
	/// Returns the array position of the match, or 0 when nothing matches, which is the same value
	/// as a match at the first position.
	/// </summary>
	public int GetSectionArrayPosition(int is_currentWorld, int ii_currentSection)
	{
		for(i = 0 ; i < SECTION_COUNT ; i ++){
			if( sectionDataList[i].Name == is_currentWorld.ToString()+"-"+ii_currentSection.ToString()){
				return i;
			}
		}
		return 0;
	}
	public SectionData[] SectionDataList{
		get{ return sectionDataList; }
	}
	
	/// <summary>
	/// Counts section names that contain the world number followed by a dash. SectionCount below
	/// does the same over the array length, which Init makes equal to SECTION_COUNT.
	/// </summary>
	public int SectionNumberInWorld(int ii_world)
	{
		count = 0;
		for(i = 0 ; i < SECTION_COUNT ; i ++){
			if( sectionDataList[i].Name.IndexOf(ii_world.ToString()+"-") != -1){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Scans every level without stopping early. Returns true when the world has no unfinished
	/// level, including a world with no levels at all.
	/// </summary>
	public bool CheckWorldComplete(int is_currentWorld)
	{
		bool returnValue = true;
		for(i = 1 ; i < levelDataList.Length; i++){
			if(levelDataList[i].mi_world == is_currentWorld && !levelDataList[i].mbComplete){
				returnValue = false ;
			}
		}
		
		Debug.Log("CheckWorldComplete : "+returnValue);
		return returnValue ;
	}
	
	/// <summary>
	/// Same test as IsSectionComplete, but over slots 1 to LEVEL_COUNT and with no early exit.
	/// </summary>
	public bool CheckSectionCompleted(int is_currentWorld, int ii_currentSection)
	{
		bool returnValue = true;
		for(i = 1 ; i <=LEVEL_COUNT ; i ++){
			
			if(levelDataList[i].mi_section == ii_currentSection && levelDataList[i].mi_world == is_currentWorld && !levelDataList[i].mbComplete){
				returnValue = false ;
			}
		}
		return returnValue ;
	}
	
	/// <summary>
	/// A level counts only if its item count is exactly 3 and it is complete. Item counts come from
	/// GetLevelCollectableCount(i - 1), while completion comes from slot i. ii_currentLevel is
	/// never read.
	/// </summary>
	public bool CheckSectionFullCompleted(int is_currentWorld, int ii_currentSection, int ii_currentLevel)
	{
		bool returnValue = true;
		
		for(i = 1 ; i <=LEVEL_COUNT ; i ++){
			
			if(levelDataList[i].mi_section == ii_currentSection && levelDataList[i].mi_world == is_currentWorld){
				if( GetLevelCollectableCount(i-1) != 3 ){
					returnValue = false;
				}else if(!levelDataList[i].mbComplete){
					returnValue = false;
				}
			}
		
		}
		
		return returnValue ;
	}
	
	/// <summary>
	/// Stores the result instead of returning it: each call sets SectionPerfect on the matched
	/// SectionData to true or false, so a section can also lose the flag. Because GetSection falls
	/// back to the first section, an unknown world and section write to that first section.
	/// </summary>
	public void CheckSectionPerfect(int is_currentWorld, int ii_currentSection)
	{
		bool returnValue = true;
		
		for(i = 1 ; i <= LEVEL_COUNT ; i ++){
			if(levelDataList[i].mi_section == ii_currentSection && levelDataList[i].mi_world == is_currentWorld && !levelDataList[i].mb_perfect){
				returnValue = false;
			}
		}
		
		if(returnValue){
			GetSection(is_currentWorld,ii_currentSection).SectionPerfect = true;
		}else{
			GetSection(is_currentWorld,ii_currentSection).SectionPerfect = false;
		}
	}
	
	public int SectionCount(int ii_world)
	{
		count = 0;
		for(i = 0 ; i < sectionDataList.Length ; i++){
			if(sectionDataList[i].Name.IndexOf(ii_world.ToString()+"-")!=-1){
				count++;
			}
		}
		return count ;
	}
	#endregion
	
	#region money
	public OptionData OptionDataInfo{
		get{ return optionData; }
	}
	
	public MoneyData MoneyDataInfo{
		get{ return moneyData; }
	}
	#endregion
	
	#region IntroPopUpPlayer
	
	public bool IsIntroPlayed{
		get{ return mb_isIntroPlayed; }
		set{ mb_isIntroPlayed = value; }
	}
	
	public bool IsFreeMariachiGet{
		get{ return mb_isFreeMariachiGet; }
		set{ mb_isFreeMariachiGet = value; }
	}
	
	public bool WantPopupTime{
		get{ return mb_wantPopupTime; }
		set{mb_wantPopupTime = value;}
	}

	public bool DesertUnlock{
		get{ return mb_isDesertUnlock; }
		set{ mb_isDesertUnlock = value; }
	}
	
	public bool BayouUnlock{
		get{ return mb_isBayouUnlock; }
		set{ mb_isBayouUnlock = value; }
	}
	
	public bool IsAskBuyDesert{
		get{ return mb_isAskBuyWorldDesert; }
		set{ mb_isAskBuyWorldDesert = value; }
	}
	
	public bool IsAskBuyBayou{
		get{ return mb_isAskBuyWorldBayou; }
		set{ mb_isAskBuyWorldBayou = value; }
	}
	#endregion

	#region GameCenter
	/// <summary>
	/// pos is the section's 1-based array position, so positions 1 to 10 select a board ID. Any
	/// other position leaves the ID empty, and the score is still reported with it. The score is
	/// the section total from GetSectionScore, not ii_score. The two helpers take world and section
	/// in opposite argument orders.
	/// </summary>
	public void SaveScoreGameCenter(int ii_sectionScore ,int ii_worldScore, int ii_score)
	{
		int pos = GetSectionArrayPosition(ii_worldScore,ii_sectionScore);
		pos++;
		int score = GetSectionScore(ii_sectionScore,ii_worldScore);
		Debug.Log("REGISTER "+score+" pts in Section "+ pos);
				
		string idLeaderBoard = string.Empty;
		
		switch(pos.ToString())
		{
		case "1":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_1>";
			break;
		case "2":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_2>";
			break;
		case "3":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_3>";
			break;
		case "4":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_4>";
			break;
		case "5":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_5>";
			break;
		case "6":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_6>";
			break;
		case "7":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_7>";
			break;
		case "8":
     			idLeaderBoard = "<LEADERBOARD_ID_SECTION_8>";
			break;
		case "9":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_9>";
			break;
		case "10":
	     		idLeaderBoard = "<LEADERBOARD_ID_SECTION_10>";
			break;
		}

		OpenFeintController.ReportScore(score , idLeaderBoard);
	}
	
	
	/// <summary>
	/// Sums ScoreManager scores for the section's levels, passing the level slot minus one, so
	/// level 4 reads score index 3.
	/// </summary>
	public int GetSectionScore(int ii_sectionScore ,int ii_worldScore)
	{
		int totalScore = 0;
		for(i = 1 ; i < levelDataList.Length ; i++){
			if( levelDataList[i].mi_world == ii_worldScore && levelDataList[i].mi_section == ii_sectionScore){
				totalScore += ScoreManager.Instance.GetScore(i-1);
			}
		}
		return totalScore;
	}
	#endregion

	public bool CreditsComingFromGame{
		get{ return mb_creditsComingFromGame; }
		set{mb_creditsComingFromGame = value;}
	}
	
	//-------------- variable
	    LevelData[] levelDataList;
	    /// <summary>
	    /// Holds sections in XML order, built by Init from sectionDataListName. The name list only
	    /// carries names from LoadWorld to Init.
	    /// </summary>
	    SectionData[] sectionDataList;
	    List<string> sectionDataListName = new List<string>();	
	    OptionData optionData;
	    MoneyData moneyData;
		PowerUpData[] powerUpData;
		public int partID = 0 ;
			
	    bool mb_isIntroPlayed;
	    bool mb_creditsComingFromGame;
	    bool mb_isFreeMariachiGet;
	    bool mb_wantPopupTime;
	    bool mb_isDesertUnlock;
	    bool mb_isBayouUnlock;
	    bool mb_isAskBuyWorldDesert;
	    bool mb_isAskBuyWorldBayou;
	    /// <summary>
	    /// Public, and reset to false in Awake. Save and Load never touch it.
	    /// </summary>
	    public bool mb_isFirstBoot = false;
	
	    //-------------- helper
	   int i;
	   /// <summary>
	   /// i and count are shared loop index and counter fields used by many methods. A method that
	   /// calls another, such as CheckCollectable calling GetCollectableCount, must not expect them
	   /// to be unchanged afterwards.
	   /// </summary>
	   int count;
	   public StoreScene.Tables storeCurrentTable;
	public bool mb_storeForceTable = false;
		
		//-------------- file
		public TextAsset mWorldXml;
}

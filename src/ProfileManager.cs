/*
 * Persists the active profile in PreviewLabs.PlayerPrefs under keys made of APP_KEY plus the
 * profile id. Start first invalidates every stored profile whose version key differs from
 * APP_VERSION, then loads the active profile, which is reset if its version does not match.
 * SaveGame writes the four managers and then Flush stamps the current version. SaveGame runs on
 * pause, on quit and from ApplicationManager when the scene changes.
 */
using System;
using UnityEngine;

public class ProfileManager : MonoBehaviour
{
	// Keys
	private const string APP_KEY = "01335_";
    private const string APP_VERSION_STR = "AP_";

    private const int APP_VERSION = 1005;
	

    [HideInInspector]
    public string sceneToLoad;
    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public bool bTitleScreenVisited;

	private static ProfileManager instance;
	
	/// <summary>
	/// The field is public, so its value decides which profile Start loads.
	/// </summary>
	public int activeProfileID;
    private string baseProfileKey;
    public DeviceOrientation profileDeviceOri;
	
	public static ProfileManager Instance
    {
		get {
            return instance;
        }
    }
	
	//Initialization
	private void Awake () {
        instance = this;
        currentLevel = 0;
        bTitleScreenVisited = false;
        
	}
    	
	// Use this for initialization
	private void Start () {
		useGUILayout = false;
		
		// Check if the profile is older
		// If older delete the profile and load
		InvalidateOlderVersion();
		
		LoadGame(activeProfileID);        
	}
	
	// Invalide oldest version
	private void InvalidateOlderVersion () {
		int lTest = 0; 
		
		bool lOk = true;
		
		// The scan stops at the first id whose version key reads 0. If ids 0 and 1 are stored and
		// id 2 is not, ids 0 and 1 are checked and any id after the gap is skipped.
		while (lOk){
			baseProfileKey = APP_KEY + lTest;
			
			if(PreviewLabs.PlayerPrefs.GetInt(baseProfileKey + APP_VERSION_STR) != 0){
				
				if(PreviewLabs.PlayerPrefs.GetInt(baseProfileKey + APP_VERSION_STR) != APP_VERSION){
							
					PreviewLabs.PlayerPrefs.DeleteKey (baseProfileKey + APP_VERSION_STR);
					AccessoryManager.Instance.Delete(baseProfileKey, false);
					ProgressionManager.Instance.Delete(baseProfileKey, false);
					ScoreManager.Instance.Delete(baseProfileKey, false);
					AchievementManager.Instance.Delete(baseProfileKey, false);
                    // Flush writes APP_VERSION back under this profile's version key, so LoadGame
                    // later treats the cleared profile as current.
                    Flush();
				}
				
				lTest++;
			}
			else
				lOk = false;
		}				
	}

	private void OnApplicationPause(bool bPause )
	{
		// The game saves only when the app goes into pause, not when it resumes.
		if (bPause)
		{
			SaveGame();
		}
	}

	private void OnApplicationQuit()
	{
		SaveGame();
	}
	
	private void OnEnable()
	{	
		// This forces a garbage collection and an asset unload each time the component is enabled.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
    public void LoadGame (int profileID) {
		activeProfileID = profileID;
		
		// Key Baseline
		baseProfileKey = APP_KEY + activeProfileID;
		
		// Check if the profile is at the current version, reset it if not
		if(PreviewLabs.PlayerPrefs.GetInt(baseProfileKey + APP_VERSION_STR) != APP_VERSION)
			Reset();
		else
		{
			AchievementManager.Instance.Load(baseProfileKey);
			AccessoryManager.Instance.Load(baseProfileKey);
			ProgressionManager.Instance.Load(baseProfileKey);
			ScoreManager.Instance.Load(baseProfileKey);
        }
    }
    
    public void SaveGame () {
        // Check if the profile is created
		if (AchievementManager.Instance != null) {
			AchievementManager.Instance.Save(baseProfileKey, true);
			AccessoryManager.Instance.Save(baseProfileKey);
			ProgressionManager.Instance.Save(baseProfileKey, true);
			ScoreManager.Instance.Save(baseProfileKey);
			Flush();
		}
	}
	
	// Reset the profile
	private void Reset () {
	    
		AchievementManager.Instance.Reset(baseProfileKey, false);
		AccessoryManager.Instance.Reset(baseProfileKey, false);
		ProgressionManager.Instance.Reset(baseProfileKey, false);
		ScoreManager.Instance.Reset();

		// Through Flush, the save also stamps the version key, so the next LoadGame for this id
		// loads the reset data instead of resetting again.
		SaveGame();
	}
	
	public void Flush()
	{
		PreviewLabs.PlayerPrefs.SetInt(baseProfileKey + APP_VERSION_STR, APP_VERSION);
		PreviewLabs.PlayerPrefs.Flush();			
	}
	    
}

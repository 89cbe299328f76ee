/*
 * Builds the level panels for the current world section from saved progression and score data, and
 * starts a level when an unlocked panel is tapped. Init clears old children, gets the section's
 * level list, creates one panel per level from a resource prefab, and names each panel by level
 * number so that PanelSelect can find it again by name. CheckCollectable shares counters with
 * Init: it adds to the running fuel-tank totals and resets the per-level count that Init reads
 * next to pick the panel badge. Input stays blocked from the end of Init until
 * OnTransitionComplete.
 */
using System.Collections.Generic;
using UnityEngine;

// Level selection list panel
public class LevelSelectionPanel : PanelManager
{
	/// <summary>
	/// Chooses the currentWorld string and the offset of this world's levels in the global level
	/// index used for collectables and scores.
	/// </summary>
	public	Scenes.Worlds		world;
	public	BackBtn			btnBack;
	/// <summary>
	/// Mesh that CheckCollectable puts on the tank slot of every collectable whose flag is false.
	/// </summary>
	public 	Mesh			mm_collectableTaken;
	public 	Mesh			mm_collectableGet;
	
	
	// Level data of the current section
    private List<LevelData> ma_LevelData;
	
	// Variable for camera size detection
	private bool 			mb_isStart = false;
	
	// Camera size variable
	private float			mf_sizeCam;
	
	// Private gameObject variable
	private SpriteText 			totalFuelTxt;
	private SpriteText 			sectionTxt;
	private SpriteText			scoreTxt = null;
	private PackedSprite 		logoPanel;
	private List<PanelInfo> 	panelList			= new List<PanelInfo>( );
	
	// Panel variables
	private string 	panelToload	= string.Empty;
    private int     totalCollectable;
    private int     maxCollectable;
    private int     count           = 0;
	private int collectableCount;
	private string currentWorld = string.Empty;
	/// <summary>
	/// Set on the first accepted selection and never cleared in this class, so a panel instance can
	/// start only one scene load.
	/// </summary>
	private	bool 	isClick	= false;
	
	
	private void Start( )
	{		
		panelToload = "Prefabs/Panel";
		// Placeholder count; Init replaces it with the number of levels in the section.
		count = 5;

		ForceStart( true );
	}

    public override void Update()
    {
		// The first orthographic size other than 10 is stored once. Until that happens mf_sizeCam
		// stays 0, and Init then leaves the camera size unchanged.
		if( mb_isStart == false && Camera.mainCamera.orthographicSize != 10 )
		{
			mb_isStart	= true;
			mf_sizeCam = Camera.mainCamera.orthographicSize;
		}
		
		// Update base scrolling
		base.Update( );
    }
	
	void OnDestroy( )
	{
		// Empties the lists and drops references held by this component when it is destroyed.
		panelList.Clear( );
		if( ma_LevelData != null )
			ma_LevelData.Clear( );
		
		btnBack	= null;
		mm_collectableTaken = null;
		mm_collectableGet = null;
		panelList = null;
		ma_LevelData = null;
		totalFuelTxt = null;
		sectionTxt = null;
		scoreTxt = null;
		logoPanel = null;
	}
	
	/// <summary>
	/// _level is a zero-based index across all worlds. Each flag adds to maxCollectable, and each
	/// true flag adds to both collectableCount and totalCollectable. For example, flags
	/// {true,false,true} give collectableCount 2, add 3 to the max, and set the mesh of FuelTank2,
	/// because slot names start at 1.
	/// </summary>
	private void CheckCollectable(int _level, PanelInfo _infoPanel)
	{
		bool[] ab_collected	= ProgressionManager.Instance.GetCollectableList( _level );
			collectableCount = 0;
		for( int i = 0; i < ab_collected.Length; i++ )
        {
			maxCollectable++;
            if (ab_collected[i])
            {
				collectableCount++;
                totalCollectable++;
            }
            else
            {
                _infoPanel.transform.Find("Polaroid/FuelTank" + (i + 1) + "/HUD_Tank/Tank").GetComponent<MeshFilter>().mesh = mm_collectableTaken;
            }
        }
	}
	
	public override void PanelSelect(int levelClick)
	{		
        // Taps are ignored while the list is still scrolling.
        if( bHaveScroll( ) == false )
		{
			if( ProgressionManager.Instance.GetLevelLock( Scenes.GetCurrentLevel( Scenes.currentWorld, levelClick ) ) == false 
				&& isClick == false )
			{
				// Check level
				Scenes.currentLevel = levelClick;
				
				// Check LevelName
				string s_LevelName	= string.Empty;
				
				// Uses the same two-digit, zero-padded naming as Init, so levelClick 7 looks for
				// "Panel07".
				if( levelClick < 10 )
					s_LevelName	= transform.Find( "Panel0" + levelClick + "/Polaroid/LevelTitle" ).GetComponent<SpriteText>( ).Text;
				else
					s_LevelName	= transform.Find( "Panel" + levelClick + "/Polaroid/LevelTitle" ).GetComponent<SpriteText>( ).Text;
				
				// The level number comes from the last two characters of the title, which Init
				// builds as city plus a padded in-section number. With section 2 and i=3, the
				// panel is "Panel08" but its title ends in "03", so mi_currentLevel becomes 3.
				Scenes.mi_currentLevel	= int.Parse( s_LevelName.Substring( s_LevelName.Length - 2 ) );
				isClick = true;
				// Locks the back button so it cannot act while the scene load is pending.
				btnBack.isLock = true;
				// The scene name is the world followed by a two-digit level, for example
				// currentWorld + "07". The load is called with 0.5f.
				if(levelClick < 10)
                	ApplicationManager.Instance.LoadScene(Scenes.currentWorld + "0" + Scenes.currentLevel, 0.5f);
				else
					ApplicationManager.Instance.LoadScene(Scenes.currentWorld + Scenes.currentLevel, 0.5f);
				if (AudioManager.Instance)
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
			else
			{
				if (AudioManager.Instance)
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_CLICKLOCK, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
			}
		}
	}

    public override void Init()
    {
		ProgressionManager.Instance.CheckCollectable();
		switch(world)
		{
			case Scenes.Worlds.BEACH : currentWorld = "Beach"; break;
			case Scenes.Worlds.DESERT : currentWorld = "Desert"; break;
			case Scenes.Worlds.BAYOU : currentWorld = "Bayou"; break;
		}
		
        // Children are removed from the last index down, because DestroyImmediate removes each
        // child at once and a forward loop would skip the entries that shift down.
        for (i = transform.childCount - 1; i >= 0; i--)
            DestroyImmediate(transform.GetChild(i).gameObject);
		
		// Check Number of level
		ma_LevelData	= ProgressionManager.Instance.GetAllLevelInSection( Scenes.mi_currentWorld, Scenes.mi_currentSection );
		
		panelToload	= "Prefabs/Panel";
        count = ma_LevelData.Count;
		
		totalFuelTxt = transform.parent.Find("TotalFuelTank/FuelTxt").GetComponent<SpriteText>();
		sectionTxt	= transform.parent.Find("SectionTitle").GetComponent<SpriteText>();
		totalCollectable = 0;
        maxCollectable = 0;
		
		// Check section Title
		sectionTxt.Text = Scenes.GetWorld( );
		
        for (i = 1; i <= count; i++)
        {
            GameObject panel = Instantiate(Resources.Load(panelToload), Vector3.zero, Quaternion.identity) as GameObject;

            PanelInfo panelInfo = panel.GetComponent<PanelInfo>();
			
			// Each section holds five levels, so section 3 with i=2 gives i_Level 12.
			int	i_Level	= i + (Scenes.mi_currentSection - 1) * 5;
			
			if( i_Level < 10 )
				panel.name = "Panel0" + i_Level;
			else
				panel.name = "Panel" + i_Level;

			// Check level name
			if (i < 10)
			{
				// The title number is the in-section index i, padded to two digits. PanelSelect
				// depends on this format.
				panelInfo.levelTitle.Text = Scenes.GetCity() + " 0" + i;
			}
			else
			{
				panelInfo.levelTitle.Text = Scenes.GetCity() + " " + i;
			}
			
			logoPanel	= panel.transform.Find( "Polaroid/logoLvl" ).GetComponent<PackedSprite>( );
			scoreTxt	= panel.transform.Find( "Polaroid/ScorePts" ).GetComponent<SpriteText>( );
			
			// Check world to increase level
			if( world == Scenes.Worlds.BEACH )
			{
                // Beach indexes from 0, Desert after LEVEL_COUNT_BEACH, and Bayou after both.
                // Desert i_Level 4 gives LEVEL_COUNT_BEACH + 3. This call must come before the
                // badge choice below, because the "CheckMarkDone" branch reads collectableCount.
                CheckCollectable(i_Level-1, panelInfo);
				scoreTxt.Text = ScoreManager.Instance.GetScore( i_Level - 1 ).ToString( );
			}
			else if( world == Scenes.Worlds.DESERT )
			{
				CheckCollectable(ProgressionManager.LEVEL_COUNT_BEACH + i_Level - 1, panelInfo);
				scoreTxt.Text = ScoreManager.Instance.GetScore( ProgressionManager.LEVEL_COUNT_BEACH + i_Level - 1 ).ToString( );
			}
			else if( world == Scenes.Worlds.BAYOU )
			{
				CheckCollectable(ProgressionManager.LEVEL_COUNT_BEACH + ProgressionManager.LEVEL_COUNT_DESERT + i_Level - 1, panelInfo);
				scoreTxt.Text = ScoreManager.Instance.GetScore( ProgressionManager.LEVEL_COUNT_BEACH + ProgressionManager.LEVEL_COUNT_DESERT + i_Level - 1 ).ToString( );
			}

           
			// Check level state
			if(ProgressionManager.Instance.GetLevel(Scenes.GetCurrentLevel(currentWorld, i_Level)).mb_perfect)
				logoPanel.PlayAnim( "perfect" );
			else if( ProgressionManager.Instance.GetLevelComplete( Scenes.GetCurrentLevel( currentWorld, i_Level ) ) && collectableCount == 3)
				logoPanel.PlayAnim("CheckMarkDone");
			else if(ProgressionManager.Instance.GetLevelComplete(Scenes.GetCurrentLevel(currentWorld, i_Level)))
				logoPanel.PlayAnim( "played" );
			else if(ProgressionManager.Instance.GetLevelLock(Scenes.GetCurrentLevel(currentWorld, i_Level)) == false)
				logoPanel.PlayAnim( "ZombieCover" );
			else
				logoPanel.PlayAnim( "Locked" );
			
			// Attach panel
            panel.transform.parent = transform;
			
			// Add to list
            panelList.Add(panelInfo);
		   
			// Check screen resolution
			if( Screen.width == 480 && Screen.height == 320 )
			{
				// Only these listed resolutions change the prefab's layout values; all others keep
				// the defaults. The objectDistance set here goes to this panel's PanelManager
				// parent.
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 425;
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 43;
				panel.transform.parent.GetComponent<PanelManager>().objectDistance = 200f;
			}
			else if( ( Screen.width == 800 && Screen.height == 480 ) 
				|| ( Screen.width == 854 && Screen.height == 480 ) )
			{
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 390;
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 45;
				panel.transform.parent.GetComponent<PanelManager>().objectDistance = 300f;
			}
			else if( Screen.width == 1024 && Screen.height == 600 )
			{
				// 1024x600 changes only the layout values and keeps the current objectDistance.
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().CompareHeightValue = 390;
				panel.transform.Find("Polaroid").GetComponent<StyleSheet>().margin_top = 45;
			}
        }
		
		// Count Collectable
		totalFuelTxt.Text = totalCollectable.ToString( ) + "/" + maxCollectable.ToString( );
        
        // Reset camera size
        if (mf_sizeCam != 0)
        {
            // Puts back the camera size captured in Update.
            Camera.mainCamera.orthographicSize = mf_sizeCam;
        }
		// Input stays blocked until OnTransitionComplete clears it.
		BlockInput = true;
        GoToZero( );
		Initialize();
    }

	public override void OnTransitionComplete()
	{
		// Unblocks input once the transition ends and resets the scroll position again.
		BlockInput = false;
		GoToZero( );
	}
}

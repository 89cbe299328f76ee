/*
 * In-level HUD singleton. On Awake it finds its child camera, buttons, title and time popup by
 * name, hides the three body-part link buttons, and decides whether a tutorial is pending and
 * whether it may be skipped. Start registers the button callbacks with EventManager by method
 * name, so pause, replay, store and link presses route back into methods here. Update then shows
 * the tutorial once the level starts, or on level 6 offers the one-time free Mariachi popup. Most
 * actions pair LevelEngine's pause flag with hiding or showing the buttons, and scene changes go
 * through ApplicationManager.LoadScene after audio cleanup.
 */
using UnityEngine;
using System.Collections;

public class HudManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake and nulled in OnDestroy, so the most recently woken HUD is the one Instance
	/// returns.
	/// </summary>
	private static HudManager instance;
	
	public Camera hudCamera;
	public GameObject btnPause;
	public GameObject btnReplay;
	public GameObject btnStore;
	
	/// <summary>
	/// Child references resolved in Awake; menuPause and skipLevel instead hold instantiated
	/// prefabs so they can be destroyed later.
	/// </summary>
	private GameObject btnConnectionHead;
	private GameObject btnConnectionTorso;
	private GameObject btnConnectionLegs;
	private GameObject menuPause;
	private GameObject skipLevel;
	
	[HideInInspector]
	public Hashtable iTweenEffect = new Hashtable();
	
	/// <summary>
	/// Set in Awake whenever helpType is not none, and consumed once by Update.
	/// </summary>
	private bool bShowTutorial;
	
	/// <summary>
	/// Read by Awake, forced to Tutorial_Move by ShowTutorial on level 0, and reset to Brain in
	/// OnDestroy.
	/// </summary>
	public HELP_TYPE helpType;
	
	public enum HELP_TYPE
	{
		none = 0,
		Brain,
		Jump,
		Tutorial_Move,
		Tutorial_Attach_detach,
		Switch
	}
	/// <summary>
	/// Passed as the extra argument of the release registrations; only Head, Legs and Torso are
	/// handled by OnMouseUp and EnableBtnConnection, so Full and Reconnect have no effect there.
	/// </summary>
	public enum LinkType
	{
		Torso = 0,  
		Full,   
		Head,
		Legs,
		Reconnect,
	}
	
	public SpriteText levelTitle;
	/// <summary>
	/// Awake assigns this position first, then resets the transform to Vector3.zero before the
	/// child lookups.
	/// </summary>
	private Vector3 hudPosition = new Vector3(1000f, -1000f, 0f);
	public WarningPopup popupBrain;
	public PerfectPopup popupPerfect;
	private TimePopup popupTime;
	
	private bool bDynamicTutorial = true;
	/// <summary>
	/// Latched true by CheckMariachi or ReloadScene, so the free Mariachi popup is attempted at
	/// most once per HUD instance.
	/// </summary>
	private bool isMariachiCheck = false;
	/// <summary>
	/// Exposed through IsReloading; it turns true once ReloadScene gets past its pause check.
	/// </summary>
	private bool mb_isReloading;
	
	void Awake ()
	{
		mb_isReloading = false;
	    transform.position = hudPosition;
		instance	= this;
		
		transform.position		= Vector3.zero;
		// transform.Find matches exact child names; if a child is missing, Find returns null and
		// the chained GetComponent or .gameObject throws.
		hudCamera				= transform.Find("HudCamera").GetComponent<Camera>();
		btnPause				= transform.Find("btnPause").gameObject;
		btnReplay				= transform.Find("btnReplay").gameObject;
		btnStore				= transform.Find("btnStore").gameObject;
		levelTitle				= transform.Find("LevelTitle").GetComponent<SpriteText>();
		btnConnectionHead		= transform.Find("btnConnectionHead").gameObject;
		btnConnectionTorso		= transform.Find("btnConnectionTorso").gameObject;
		btnConnectionLegs		= transform.Find("btnConnectionLegs").gameObject;
		popupTime				= transform.Find("TimePopup").GetComponent<TimePopup>();
		
		// The link buttons start hidden and are turned on later through EnableBtnConnection.
		btnConnectionHead.active = false;
		btnConnectionTorso.active = false;
		btnConnectionLegs.active = false;
		
		popupBrain.Hide();
		// The time popup is pushed 1000 units aside rather than deactivated, so its object stays
		// active.
		popupTime.transform.Translate(-1000, 0, 0);
		
		// Both branches queue the tutorial. They differ only in skipping: a first play cannot
		// skip, while a reload, flagged by ReloadScene, can.
		if(helpType != HELP_TYPE.none)
		{
			if(!ResourceManager.Instance.Reloadlevel)
			{
				bShowTutorial = true;
				DynamicTutorialManager.Instance.bCanSkip = false;
			}
			else
			{
				bShowTutorial = true;
				DynamicTutorialManager.Instance.bCanSkip = true;
			}
		}
		
		// A completed level always allows skipping, overriding the false set above.
		if (ProgressionManager.Instance.GetLevel(Scenes.CurrentLevel).mbComplete)
		{
			DynamicTutorialManager.Instance.bCanSkip = true;	
		}
	}
	
	void Update()
	{
		// Runs once, because the flag is cleared afterwards. ShowTutorial is called before the
		// flag is cleared because it checks bShowTutorial itself. Level 0 skips the call but still
		// clears the flag.
		if(LevelEngine.Instance.IsLevelStarted && bShowTutorial && !WinPopup.Instance)
		{
			if(Scenes.currentLevel != 0)	
				ShowTutorial();
			bShowTutorial = false;
		}
		else if(!ProgressionManager.Instance.IsFreeMariachiGet && Scenes.CurrentLevel == 6)
		{
			if(!isMariachiCheck && !LevelEngine.Instance.IsPause && LevelEngine.Instance.IsLevelStarted)
			{
				if(!WinPopup.Instance)
				{
					// The buttons are hidden before the popup opens; ConfirmBrainAfterMariachi
					// shows them again.
					HideButton();
					CheckMariachi();
				}
			}
		}
	}
	
	void Start ()
	{
		if (AudioManager.Instance)
		{
			AudioManager.Instance.FadeUpAllSound();
		}
		
		// EventManager binds by method-name string and hit-tests through hudCamera, so renaming
		// ShowMenu, ReloadScene, OnMousDown, OnMouseUp or ShowGoStore requires updating these
		// strings.
		EventManager.Instance.AddEvent(btnPause, EventManager.InputType.ON_RELEASE, this, "ShowMenu", null, hudCamera);
		EventManager.Instance.AddEvent(btnReplay, EventManager.InputType.ON_RELEASE, this, "ReloadScene", null, hudCamera);

		//New Connect Btn
		EventManager.Instance.AddEvent(btnConnectionHead, EventManager.InputType.ON_PRESS, this, "OnMousDown", null, hudCamera);
		// Presses share one handler with no argument; the release registrations below pass a
		// LinkType so OnMouseUp knows which body part was chosen.
		EventManager.Instance.AddEvent(btnConnectionLegs, EventManager.InputType.ON_PRESS, this, "OnMousDown", null, hudCamera);
		EventManager.Instance.AddEvent(btnConnectionTorso, EventManager.InputType.ON_PRESS, this, "OnMousDown", null, hudCamera);
		
		EventManager.Instance.AddEvent(btnConnectionHead, EventManager.InputType.ON_RELEASE, this, "OnMouseUp", LinkType.Head, hudCamera);
		EventManager.Instance.AddEvent(btnConnectionLegs, EventManager.InputType.ON_RELEASE, this, "OnMouseUp", LinkType.Legs, hudCamera);
		EventManager.Instance.AddEvent(btnConnectionTorso, EventManager.InputType.ON_RELEASE, this, "OnMouseUp", LinkType.Torso, hudCamera);

		EventManager.Instance.AddEvent(btnStore, EventManager.InputType.ON_RELEASE, this, "ShowGoStore", null, hudCamera);
	

		// Level 0 has no title. SkipLevel null-checks levelTitle, because Unity's null check
		// treats the destroyed object as null.
		if(Scenes.currentLevel == 0)
		{
			Destroy(levelTitle.gameObject);
		}
		else
		{
		    // The "0" is fixed, so mi_currentLevel 3 gives " 03" after the city name.
		    levelTitle.Text = Scenes.GetCity() + " 0" + Scenes.mi_currentLevel.ToString();
		}
		
		// The buttons stay hidden while a tutorial is pending.
		if(bShowTutorial)
		{
			HideButton();
		}
	}
	
	/// <summary>
	/// Sets both CharacterSwitcher flags; OnMouseUp or OnMouseOut clears them.
	/// </summary>
	void OnMousDown()
	{
		CharacterSwitcher.Instance.isBubbleClick = true;
		CharacterSwitcher.Instance.setLinkMouseDown(true);
	}
	
	/// <summary>
	/// When the character is dead, nothing runs, including the flag reset. Otherwise the flags are
	/// cleared and the released part is linked.
	/// </summary>
	void OnMouseUp( LinkType sLink )
	{
		if(!CharacterSwitcher.Instance.bIsDead)
		{
			CharacterSwitcher.Instance.isBubbleClick = false;
			CharacterSwitcher.Instance.setLinkMouseDown(false);
			
			switch(sLink)
			{
				case LinkType.Head:
					CharacterSwitcher.Instance.setLinkerHead();
					break;
				case LinkType.Legs:
					CharacterSwitcher.Instance.setLinkerLegs();
					break;
				case LinkType.Torso:
					CharacterSwitcher.Instance.setLinkerTorsoSelect();
					break;
			}
		}
	}
	
	/// <summary>
	/// Clears the press flags without linking any part.
	/// </summary>
	void OnMouseOut(LinkType sLink)
	{
		CharacterSwitcher.Instance.isBubbleClick = false;
		CharacterSwitcher.Instance.setLinkMouseDown(false);
	}
	
	/// <summary>
	/// Kills any tutorial, destroys the pause and replay buttons, and drops references, so Instance
	/// returns null afterwards.
	/// </summary>
	void OnDestroy ()
	{
		if(TutorialManager.Instance)
		{
		    TutorialManager.Instance.ForceKillTutorial();
		}
		
		Destroy(btnPause);
		Destroy(btnReplay);
		
		helpType		= HELP_TYPE.Brain;
		iTweenEffect.Clear();
		hudCamera		= null;
		btnPause		= null;
		btnReplay		= null;
		menuPause		= null;
		skipLevel		= null;
		levelTitle		= null;
		iTweenEffect	= null;
		instance		= null;
	}
	
    /// <summary>
    /// ScreenToLoad is set before the UIScreen scene loads, so that scene knows which screen to
    /// open.
    /// </summary>
    public void ShowMainMenu ()
	{
		ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.MainMenu;

		
		AudioManager.Instance.StopAllLoopSFX();
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			AudioManager.Instance.StartFadeUp();
		}
		ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.5f);
		
		// Passing false unpauses and destroys the pause menu without showing the buttons again,
		// since the scene is changing.
		Instance.HideMenu(false);
	}
	
	public void ShowlevelSelectorSection ()
	{
		// An unrecognised world name leaves ScreenToLoad at its previous value.
		switch (Scenes.currentWorld)
		{
			case "Beach":  ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelectorBeach; break;
			case "Bayou":  ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelectorBayou; break;
			case "Desert": ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelectorDesert; break;
		}
		
		AudioManager.Instance.StopAllLoopSFX();
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			AudioManager.Instance.StartFadeUp();
		}
		ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.5f);
		
		Instance.HideMenu(false);
	}
	
	
	/// <summary>
	/// Disabling is always allowed; enabling needs DynamicTutorialManager's permission for that
	/// part. Nothing happens while the character is dead.
	/// </summary>
	public void EnableBtnConnection (LinkType i_Type, bool i_Enable )
	{
		if(!CharacterSwitcher.Instance.bIsDead)
		{
			switch(i_Type)
			{
				case LinkType.Head:
					if(!i_Enable || DynamicTutorialManager.Instance.canSelectHead())
						btnConnectionHead.active = i_Enable;
					break;
				case LinkType.Legs:
					if(!i_Enable || DynamicTutorialManager.Instance.canSelectLegs())
						btnConnectionLegs.active = i_Enable;
					break;
				case LinkType.Torso:
					if(!i_Enable || DynamicTutorialManager.Instance.canSelectTorso())
						btnConnectionTorso.active = i_Enable;
					break;
			}
		}
	}
	
	/// <summary>
	/// Delegates selection to CharacterSwitcher and plays the HUD sound if audio exists.
	/// </summary>
	public void SelectHead ()
	{
		CharacterSwitcher.Instance.SelectHead();
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	public void SelectTorso ()
	{
		CharacterSwitcher.Instance.SelectTorso();
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	public void SelectLegs ()
	{
		CharacterSwitcher.Instance.SelectLegs();
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	public void ShowPopupTime()
	{
		popupTime.Show();
	}
	
	/// <summary>
	/// On level 0 the help type is forced to Tutorial_Move. The tutorial opens only while
	/// bShowTutorial is still true, and the sound plays only when it is false, so the call from
	/// Update shows a tutorial with no sound.
	/// </summary>
	public void ShowTutorial ()
	{
		if(!LevelEngine.Instance.IsPause)
		{
			if(Scenes.CurrentLevel == 0)	helpType = HELP_TYPE.Tutorial_Move;
			
			if(bDynamicTutorial && bShowTutorial && helpType != HELP_TYPE.none)
				DynamicTutorialManager.Instance.ShowTutorial(helpType);
			
			if (AudioManager.Instance && !bShowTutorial)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
		}
	}
	
	/// <summary>
	/// Pauses and hides the buttons; UnConfirm reverses this, and ConfirmGoToStore leaves for the
	/// store.
	/// </summary>
	public void ShowGoStore ()
	{
		HideButton();
		LevelEngine.Instance.IsPause = true;
		popupBrain.Show(WarningPopup.PopupType.GOTOSTORE);
		popupBrain.HideBrains();
		popupBrain.definition.Text = Language.Get("LEAVE_STORE");
	}
	
	/// <summary>
	/// Same pattern as ShowMainMenu, with the Store screen and a 0.2 delay argument.
	/// </summary>
	public void ConfirmGoToStore ()
	{
		AudioManager.Instance.StopAllLoopSFX();
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			AudioManager.Instance.StartFadeUp();
		}
		
		ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.Store;
		ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.2f);
	}
	
	public void UnConfirm ()
	{
		ShowButton();
		LevelEngine.Instance.IsPause = false;
	}
	
	/// <summary>
	/// Latches before checking the level, so any call, even off level 6, uses up the single
	/// attempt.
	/// </summary>
	public void CheckMariachi ()
	{
		if(!isMariachiCheck)
		{
			isMariachiCheck = true;
			if(Scenes.CurrentLevel == 6)
			{
				ShowPopupMariachi();
			}
		}
	}
	
	/// <summary>
	/// Ignored while paused. Otherwise it pauses, spawns the pause menu prefab under the HUD, fades
	/// audio down and mutes looping effects.
	/// </summary>
	public void ShowMenu ()
	{
		if(!LevelEngine.Instance.IsPause)
		{
			HideButton();
			if(!LevelEngine.Instance.IsPause)
			{
				if (AudioManager.Instance)
				{
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
					AudioManager.Instance.StartFadeDown();
				}
				
				LevelEngine.Instance.IsPause = true;
				menuPause = Instantiate(Resources.Load("Prefabs/menuPause"), Vector3.zero, Quaternion.identity) as GameObject;
				menuPause.transform.parent = transform;
			}
		
			AudioManager.Instance.MuteAllLoopSFX();
		}
	}

	/// <summary>
	/// Unpauses and destroys the pause menu; only true restores the buttons.
	/// </summary>
	public void HideMenu (bool bShowBtn)
	{
		if(bShowBtn)
			ShowButton();
		
		LevelEngine.Instance.IsPause = false;
		Destroy(menuPause);
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Moves the pause menu 2000 units left, keeping it alive; ActiveMenu brings it back.
	/// </summary>
	public void DeactiveMenu () {
		if(menuPause != null) menuPause.transform.localPosition = Vector3.left* 2000;
	}
	public void ActiveMenu () {
		if(menuPause != null) menuPause.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// Hides all six buttons. ShowButton restores only pause, replay and store; the link buttons
	/// return through EnableBtnConnection.
	/// </summary>
	public void HideButton () {
		btnPause.SetActiveRecursively(false);
		btnReplay.SetActiveRecursively(false);
		btnStore.SetActiveRecursively(false);
		
		btnConnectionHead.active = false;
		btnConnectionTorso.active = false;
		btnConnectionLegs.active = false;
	}
	public void ShowButton () {
		btnPause.SetActiveRecursively(true);
		btnReplay.SetActiveRecursively(true);
		btnStore.SetActiveRecursively(true);
	}
	/// <summary>
	/// Ignored while paused. isMariachiCheck is latched so the free-Mariachi popup cannot open
	/// during the reload.
	/// </summary>
	public void ReloadScene ()
	{
		if(!LevelEngine.Instance.IsPause)
		{
			mb_isReloading = true;

			
			isMariachiCheck = true;
			TutorialManager.Instance.HideTutorial();
			HideButton();
			if (AudioManager.Instance)
			{
			    AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);				
			}
			// Scene names pad single digits: level 7 loads world + "07", while level 12 loads
			// world + "12". Reloadlevel tells the next Awake that tutorials may be skipped.
			if(Scenes.currentLevel<10)
			{
				ResourceManager.Instance.Reloadlevel = true;
				ApplicationManager.Instance.LoadScene(Scenes.currentWorld + "0"+ Scenes.currentLevel, 0.5f);
			}
			else
			{
				ResourceManager.Instance.Reloadlevel = true;
				ApplicationManager.Instance.LoadScene(Scenes.currentWorld + Scenes.currentLevel, 0.5f);
			}
			
			if (AudioManager.Instance)
			{
			    AudioManager.Instance.FadeDownAllSound();
			}
			
			if (AudioManager.Instance)
			{
				AudioManager.Instance.StopAllLoopSFX();
            }
		}
	}
	public bool IsReloading {
		get { return mb_isReloading; }
	}
	
	/// <summary>
	/// Marks the level over, hides the title, spawns the MariachiPinata prefab, flags the result as
	/// perfect, closes the pause menu and plays the Mariachi stinger; HideSkipLevel removes the
	/// prefab.
	/// </summary>
	public void SkipLevel ()
	{
		LevelEngine.Instance.IsLevelOver = true;
		if(levelTitle != null && levelTitle.gameObject != null)
		{
			levelTitle.gameObject.active = false;
		}
		skipLevel = Instantiate(Resources.Load("Prefabs/MariachiPinata"), Vector3.zero, Quaternion.identity) as GameObject;
		skipLevel.transform.parent = transform;
		
		Instance.popupPerfect.IsPerfect = true;
		
		Destroy(menuPause);
		Resources.UnloadUnusedAssets();
		
		playMariachiMus();
	}
	
	public void HideSkipLevel ()
	{
		if(skipLevel) Destroy(skipLevel);	
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Unlike HideButton, each button is null-checked, which also catches objects Unity has already
	/// destroyed, and only the root's active flag is cleared.
	/// </summary>
	public void DeathOfPlayer ()
	{
		if(btnPause)
		btnPause.active = false;
		if(btnReplay)
		btnReplay.active = false;
		if(btnStore)
		btnStore.active = false;
		if(btnConnectionHead)
		btnConnectionHead.active = false;
		if(btnConnectionLegs)
		btnConnectionLegs.active = false;
		if(btnConnectionTorso)
		btnConnectionTorso.active = false;
	}
	
	public static HudManager Instance {
		get { return instance; }
	}
	
	public Camera HudCamera {
		get { return hudCamera; }
	}
	
	public void playMariachiMus()
	{
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_MARIACHI);
		}
	}
	
	/// <summary>
	/// A quantity of 1, 2 or 3 shows 10, 20 or 100 brains; any other value shows none of these.
	/// ConfirmMariachi passes 3, matching the 100 it adds.
	/// </summary>
	public void ShowPopupBrain(string is_definition, int ii_qteBrain)
	{
		popupBrain.Show(WarningPopup.PopupType.GETBRAIN);
		popupBrain.Definition.Text = is_definition;
		popupBrain.HideNo();
		
		if(ii_qteBrain == 1)
		{
			popupBrain.ShowOneBrain(10);
		}
		else if(ii_qteBrain == 2)
		{
			popupBrain.ShowOneBrain(20);
		}
		else if(ii_qteBrain == 3)
		{
			popupBrain.ShowOneBrain(100);
		}
	} 
	
	/// <summary>
	/// The grant happens once: the flag is set and the Mariachi stock is incremented before the
	/// popup shows. The game stays paused until ConfirmBrainAfterMariachi unpauses it and restores
	/// the buttons.
	/// </summary>
	public void ShowPopupMariachi ()
	{
		Debug.Log("ProgressionManager.Instance.IsFreeMariachiGet : " + ProgressionManager.Instance.IsFreeMariachiGet);
		if(!ProgressionManager.Instance.IsFreeMariachiGet)
		{
			LevelEngine.Instance.IsPause = true;
			AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
			
			ProgressionManager.Instance.IsFreeMariachiGet = true;
			ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock++;
			
			popupBrain.Show(WarningPopup.PopupType.GETMARIACHI);
			popupBrain.Definition.Text =  Language.Get("ENDPOPUP_MARIACHI");
			popupBrain.HideBrains();
			popupBrain.ShowMariachi();
			popupBrain.HideNo();
		}
	}
	
	public void ShowPopupbuyMariachi ()
	{
		LevelEngine.Instance.IsPause = true;
		popupBrain.Show(WarningPopup.PopupType.GOBUYMARIACHI);
		popupBrain.HideBrains();
		popupBrain.Definition.Text = Language.Get("NO_MARIACH_1") + "\n" + Language.Get("NO_MARIACH_2");
	}
	
	/// <summary>
	/// ShowPopupTime does not pause, but this hide always unpauses.
	/// </summary>
	public void HidePopupTime ()
	{
		LevelEngine.Instance.IsPause = false;
		popupTime.Hide();
	}
	
	/// <summary>
	/// Requires WinPopup.Instance to exist, because the win popup is closed together with the brain
	/// popup.
	/// </summary>
	public void ConfirmGetBrain ()
	{
		popupBrain.Hide();
		WinPopup.Instance.ClosePopup();
	}
	
	public void ConfirmMariachi ()
	{
		ProgressionManager.Instance.MoneyDataInfo.BrainMoney += 100;
		ShowPopupBrain(Language.Get("NEWGAME_BONUS"), 3);
		AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
	}
	
	public void ConfirmBrainAfterMariachi ()
	{
		ShowButton();
		popupBrain.Hide();
		LevelEngine.Instance.IsPause = false;
	}
	
	
	public TimePopup TimePopupRef
	{
		get
		{
			return popupTime;
		}
	}
}

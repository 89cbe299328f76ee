/*
 * Runs the in-game pause menu. Start binds each button's release to a handler on this class by
 * method name through EventManager. It also sets the mute indicator objects from the saved options
 * and caches the music source and the mariachi stock text. Any handler that opens a confirmation
 * popup sets mb_isWarning, and every button handler ignores input while that flag is set; within
 * this class it is cleared only by ConfirmMariachi, UnconfirmMariachi and OnDestroy. The sound
 * toggles write the option flags back and then call CheckVolume to apply them.
 */
using System;
using UnityEngine;


public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so if several menus exist, the last one to wake is
    /// the one exposed by Instance.
    /// </summary>
    private static PauseMenu instance;
	
	// game objects
	public GameObject mainSection; // main section
	public GameObject btn_levelSelector; // level selector
	public GameObject btn_resume; // resume game
	public GameObject btn_mainMenu; // main menu
	public GameObject btn_mariachi; // mariachi button
	public GameObject btn_help; // tutorial button

	// Post It text
	public SpriteText txt_mariachi; // mariachi text

	// sound things
	public GameObject mute_fx; // in-game FX sound
	public GameObject mute_mus; // in-game music

	// buttons for sound stuff
	public GameObject btn_fx;
	public GameObject btn_mus;
	
	public Camera oCamera;
	
	/// <summary>
	/// True while a confirmation popup opened from this menu is showing; the handlers check it so
	/// the menu behind the popup does not react.
	/// </summary>
	private bool mb_isWarning;
	
	private AudioSource oMusicAtPlay;

	
	//--------------------------- BUILT IN METHODS -------------------------//
	void Awake()
	{
		instance = this;
	}
	
	
	void Start()
	{
		// These strings name public methods of this class, so they must match those method names
		// exactly; the menu buttons are registered with oCamera.
		EventManager.Instance.AddEvent(btn_help, EventManager.InputType.ON_RELEASE, this, "ShowTutorial", null, oCamera );
		EventManager.Instance.AddEvent(btn_levelSelector, EventManager.InputType.ON_RELEASE, this, "AskGoToLevelSelector", null, oCamera);
        EventManager.Instance.AddEvent(btn_mainMenu, EventManager.InputType.ON_RELEASE, this, "AskGoToMainMenu", null, oCamera);
        EventManager.Instance.AddEvent(btn_resume, EventManager.InputType.ON_RELEASE, this, "ResumeGame", null, oCamera);
        EventManager.Instance.AddEvent(btn_mariachi, EventManager.InputType.ON_RELEASE, this, "ShowSkipLevelScreen", null, oCamera);
        
		// The two sound buttons are registered with the HUD camera instead of oCamera.
		EventManager.Instance.AddEvent(btn_fx, EventManager.InputType.ON_RELEASE, this, "SetFX", null, HudManager.Instance.hudCamera);
        EventManager.Instance.AddEvent(btn_mus, EventManager.InputType.ON_RELEASE, this, "SetMus", null, HudManager.Instance.hudCamera);
        
        
		this.ShowMainSection();
		
		// Each indicator is shown when its channel is muted and hidden otherwise, the same rule
		// CheckButtonSounds applies on each Show.
		if(ProgressionManager.Instance.OptionDataInfo.FX_isMute)
			mute_fx.active = true;
		else
			mute_fx.active = false;
			
		if(ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			mute_mus.active = true;
		else
			mute_mus.active = false;
		
		
		ProgressionManager.Instance.OptionDataInfo.CheckVolume();
		
		// Cached so ResumeGame can restore this source's volume to 1 if it was left at 0.
		oMusicAtPlay = AudioManager.Instance.getSoundByID(AudioManager.SoundID.MUS_1);
		
		// Shows the stock count as plain text, for example a stock of 3 displays "3"; it is set
		// only here.
		txt_mariachi.Text = ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock.ToString();	
	}
	
	void OnDestroy()
	{	
		instance = null;
		
		mainSection = null;
		btn_levelSelector = null; 
		btn_resume = null; 
		btn_mainMenu = null; 
		btn_mariachi = null; 
		
		txt_mariachi = null; 
	
		mute_fx = null; 
		mute_mus = null; 
	
		btn_fx = null;
		btn_mus = null;
	
		oCamera = null;
		
		mb_isWarning = false;
		
		oMusicAtPlay = null;
	}
	
	
	//--------------------------- PRIVATE METHODS -------------------------//
	private void PlaySnd()
	{
		// Unity's boolean check on the manager is false when it is null or destroyed, which skips
		// both the sound and the fade.
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			
			AudioManager.Instance.StartFadeUp();
		}
	}
	
	
	/// <summary>
	/// Stores the level number, then builds a zero-padded scene name: 7 becomes "Level07" and 12
	/// stays "Level12", before loading with a 0.5 second argument.
	/// </summary>
	public void LoadLevel(int levelToLoad)
	{	
		Scenes.currentLevel = levelToLoad;
		
		if(levelToLoad < 10)
			ApplicationManager.Instance.LoadScene(Scenes.GetSceneID("Level0" + levelToLoad).ToString(), 0.5f);
		else
			ApplicationManager.Instance.LoadScene(Scenes.GetSceneID("Level" + levelToLoad).ToString(), 0.5f);
	}
	
	
	public void Show()
	{
		// Transform.Find returns null when a child with that name is missing, so each of these
		// three names must exist under this object.
		this.transform.Find("BG").gameObject.SetActiveRecursively(true);
		this.transform.Find("MainSection").gameObject.SetActiveRecursively(true);
        this.transform.Find("WarningPopup").gameObject.SetActiveRecursively(true);
        
        // Re-syncs the mute indicators with the current option values every time the menu opens.
        this.CheckButtonSounds();
	}
	
	private void Hide()
	{
		this.transform.Find("BG").gameObject.SetActiveRecursively(false);
		this.transform.Find("MainSection").gameObject.SetActiveRecursively(false);
        this.transform.Find("WarningPopup").gameObject.SetActiveRecursively(false);
	}
	
	
	private void CheckButtonSounds()
	{
		if(ProgressionManager.Instance.OptionDataInfo.FX_isMute)
			mute_fx.active = true;
		else
			mute_fx.active = false;
			
		if(ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			mute_mus.active = true;
		else
			mute_mus.active = false;
		
	}
	
	
	public void ShowTutorial()
    {
		if(mb_isWarning == false)
		{
			this.Hide();
			TutorialManager.Instance.ShowTutorial( HudManager.HELP_TYPE.none, HudManager.Instance.HudCamera );
		}
    }
	
	
	public void ShowSkipLevelScreen()
	{
		// A non-zero stock opens the USEMARIACHI confirmation, so a stock of 2 asks before
		// spending one. A stock of 0 falls to the buy popup instead; both paths lock the menu.
		if(mb_isWarning == false && ProgressionManager.Instance.GetPowerUpData( PowerUpData.Type.Mariachi ).InStock != 0)
		{
			mb_isWarning = true;
			
        	HudManager.Instance.DeactiveMenu();
        	HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.USEMARIACHI);
        	HudManager.Instance.popupBrain.HideBrains();
        	HudManager.Instance.popupBrain.Definition.Text = Language.Get("USE_MARIACHI");
        	
        	if(AudioManager.Instance)
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
		else if(mb_isWarning == false)
		{
			mb_isWarning = true;
			
			HudManager.Instance.DeactiveMenu();
			
			HudManager.Instance.ShowPopupbuyMariachi();
		}
	}
	
	
	public void ConfirmMariachi()
	{
		// Spends one mariachi, then skips the level, and only then unlocks the menu.
		ProgressionManager.Instance.GetPowerUpData( PowerUpData.Type.Mariachi ).InStock--;
		
		this.SkipLevelScreen();
		
		mb_isWarning = false;
	}
	
	public void UnconfirmMariachi()
	{
		// Re-enables the menu that ShowSkipLevelScreen deactivated and clears the lock so the
		// buttons respond again.
		HudManager.Instance.ActiveMenu();
        
		mb_isWarning = false;
	}
	
	
	public void SkipLevelScreen()
	{	
		if(AudioManager.Instance)
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		
		HudManager.Instance.SkipLevel();
    }
	
	
	public void ShowMainSection()
	{
		mainSection.SetActiveRecursively(true);
	}


    /// <summary>
    /// Follows the same lock, sound, deactivate and popup sequence as AskGoToMainMenu, differing
    /// only in the popup type and the text key.
    /// </summary>
    public void AskGoToLevelSelector()
    {
		if(mb_isWarning == false)
		{			
			mb_isWarning = true;
			
			if(AudioManager.Instance)
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			
			HudManager.Instance.DeactiveMenu();
			
			HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.GOTOLEVELSELECTOR);
			HudManager.Instance.popupBrain.HideBrains();
			HudManager.Instance.popupBrain.Definition.Text = Language.Get("QUITPOPUP_CONFIRM"); 
		}
    }
    
    
    public void AskGoToMainMenu()
    {
		if(mb_isWarning == false)
		{			
			mb_isWarning = true;
			
			if(AudioManager.Instance)
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			
			HudManager.Instance.DeactiveMenu();
			
			HudManager.Instance.popupBrain.Show(WarningPopup.PopupType.GOTOMAINMENU);
			HudManager.Instance.popupBrain.HideBrains();
			HudManager.Instance.popupBrain.Definition.Text = Language.Get("QUITPOPUP_CONFIRM_2"); 
		}
    }
	
	
	
	public void ResumeGame()
    {	
		if(mb_isWarning == false)
        {
			this.PlaySnd();
			
			// Only a volume of exactly 0 is reset to 1; any other level is left as it is.
			HudManager.Instance.HideMenu(true);
			
			if(oMusicAtPlay.volume == 0)oMusicAtPlay.volume = 1;
			
			AudioManager.Instance.ResumeAllLoopSFX();
		}
    }
	
	public void SetFX()
	{
		if(mb_isWarning == false)
		{		
			// Flips the saved flag and its indicator together so they stay in agreement, then
			// CheckVolume applies the new state.
			if(ProgressionManager.Instance.OptionDataInfo.FX_isMute)
			{
				ProgressionManager.Instance.OptionDataInfo.FX_isMute = false;
				mute_fx.active = false;
			}
			else
			{
				ProgressionManager.Instance.OptionDataInfo.FX_isMute = true;
				mute_fx.active = true;
			}
			
			ProgressionManager.Instance.OptionDataInfo.CheckVolume();
		}
	}
	
	
	public void SetMus()
	{
		if(mb_isWarning == false)
		{	
			if(ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			{
				ProgressionManager.Instance.OptionDataInfo.Mus_isMute = false;
				mute_mus.active = false;
			}
			else
			{
				ProgressionManager.Instance.OptionDataInfo.Mus_isMute = true;
				mute_mus.active = true;
			}
			
			ProgressionManager.Instance.OptionDataInfo.CheckVolume();
		}
        
	}
	
	/// <summary>
	/// Returns null before any menu has woken and after the current one is destroyed.
	/// </summary>
	public static PauseMenu Instance
	{
        get
        {
            return instance;
        }
   }
}

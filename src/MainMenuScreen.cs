/*
 * Drives the main menu: Start binds each button to a handler on this component through
 * EventManager, and handlers open other screens through ScreenManager, the options popup or a
 * dashboard. A shown warning popup blocks every handler, and the option-screen flag also blocks
 * navigation buttons until it is cleared. An idle voice loop re-arms itself: CheckIdleVO schedules
 * PlayIdleVO three seconds ahead whenever bPlayIdleSnd is set, PlayIdleVO sets it again, and
 * PlaySnd stops the loop on any button. Init resets popups, tutorial, camera size and volume and
 * restarts that loop.
 */
using UnityEngine;

public class MainMenuScreen : AbstractScreen
{
	public Camera oCamera;
	public GameObject btnPlay;
	public GameObject btnHowTo;
	public GameObject btnStore;
	public GameObject btnOption;
	public Camera btnCamera;
	public GameObject Zombro;
	public Camera oCameraZombro;
	public WarningPopup mo_optionScreen;
	public GameObject btnOpenFeint;
	public AccessoryLinker mZombroTC;
	public WarningPopup mo_popup;
	
	private bool mb_isStart;
	private int mi_currentFrame;
	private bool mb_isOptionScreen;
	/// <summary>
	/// Volume is rechecked every frame until this many frames have passed.
	/// </summary>
	private int mi_howManyFrameBeforeStart = 75;
	
	private bool bPlayIdleSnd = true;
	// Use this for initialization
	void Start () 
	{
		PlayIdleVO();
		
		// Handlers are named by string, so these strings must stay in step with the method names
		// below.
		EventManager.Instance.AddEvent(btnPlay, EventManager.InputType.ON_RELEASE, 
										this, "Play", null, btnCamera);
		
		EventManager.Instance.AddEvent(btnHowTo, EventManager.InputType.ON_RELEASE, 
										this, "HowTo", null, btnCamera);
		
		EventManager.Instance.AddEvent(btnStore, EventManager.InputType.ON_RELEASE, 
										this, "Store", null, btnCamera);
		
		EventManager.Instance.AddEvent(btnOption, EventManager.InputType.ON_RELEASE, 
										this, "OptionScreen", null, btnCamera);
		
		EventManager.Instance.AddEvent(Zombro, EventManager.InputType.ON_RELEASE, 
										this, "SetAnim", null, oCameraZombro);
		
		EventManager.Instance.AddEvent(btnOpenFeint, EventManager.InputType.ON_RELEASE, 
										this, "OpenFeint", null, btnCamera);
		
		
		ProgressionManager.Instance.OptionDataInfo.CheckVolume();
	}
	
	private void SetAnim()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!mb_isStart)
		{
			mi_currentFrame++;
			if (mi_currentFrame >= mi_howManyFrameBeforeStart)
			{
				mb_isStart  = true;
			}
			
			ProgressionManager.Instance.OptionDataInfo.CheckVolume();
		}
		
		CheckIdleVO();
	}
	
	void OnDestroy()
	{
		oCamera = null;
		btnPlay = null;
		btnHowTo = null;
		btnStore  = null;
    	btnOption = null;
		btnCamera = null;
		Zombro = null; 
		oCameraZombro = null;
		mo_optionScreen = null;
		btnOpenFeint = null;
		mZombroTC = null;
	}
	
	private void PlaySnd()
	{
		// Clears the flag and cancels the pending call so CheckIdleVO can't re-arm the loop; only
		// Store's own Invoke or Init restarts it.
		bPlayIdleSnd = false;
		CancelInvoke("PlayIdleVO");
		
		if (AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
		
	private void PlayIdleVO()
	{
		if (AudioManager.Instance)
		{
			// Integer Random.Range excludes the upper bound, so values 51 to 99 pass: 49 chances
			// in 100, and none while another voice is playing.
			int sDice = Random.Range(0,100); 
			
			if (sDice > 50 && !AudioManager.Instance.VOPlaying)
				AudioManager.Instance.PlayVO(AudioManager.SoundID.VO_ZOMBIE_IDLE, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
			
			// Set even when no voice played, so the next try is scheduled three seconds later.
			bPlayIdleSnd = true;
		}
	}
	
	private void CheckIdleVO()
	{
		if (bPlayIdleSnd)
		{
			// Cleared before Invoke so only one call is pending per cycle.
			bPlayIdleSnd = false;
			Invoke("PlayIdleVO", 3f);
		}
	}
	
	public void Play()
	{
		if (!mo_popup.isShow && !mb_isOptionScreen)
		{
			ScreenManager.Instance.Activate(ScreenManager.Screens.LevelSelector.ToString());
			PlaySnd();	
		}
	}
	
	public void HowTo()
	{
		if (!mo_popup.isShow && !mb_isOptionScreen)
		{
			ScreenManager.Instance.Activate(ScreenManager.Screens.HowTo.ToString());
			PlaySnd();	
		}
	}
	
	public void Store()
	{
		if (!mo_popup.isShow && !mb_isOptionScreen)
		{
			ScreenManager.Instance.Activate(ScreenManager.Screens.Store.ToString());
			PlaySnd();
			// Restarts the idle loop that PlaySnd just cancelled.
			Invoke("PlayIdleVO", 3f);
		}
	}
	
	public void OptionScreen()
	{
		// Unlike the navigation handlers this ignores the option-screen flag; it binds the popup's
		// buttons each time it opens.
		if (!mo_popup.isShow)
		{
			mb_isOptionScreen = true;
			mo_optionScreen.Show(WarningPopup.PopupType.NONE);
			EventManager.Instance.AddEvent(mo_optionScreen.transform.Find("btn_Credits").gameObject, EventManager.InputType.ON_RELEASE, this, "CreditsScreen", null, mo_optionScreen.oCamera);
			EventManager.Instance.AddEvent(mo_optionScreen.transform.Find("btn_fx").gameObject, EventManager.InputType.ON_RELEASE, this, "SetSFX", null, mo_optionScreen.oCamera);
			EventManager.Instance.AddEvent(mo_optionScreen.transform.Find("btn_music").gameObject, EventManager.InputType.ON_RELEASE, this, "SetMusic", null, mo_optionScreen.oCamera);
			EventManager.Instance.AddEvent(mo_optionScreen.btnNo, EventManager.InputType.ON_RELEASE, this, "CloseOptionScreen", null, mo_optionScreen.oCamera);	
	
			// Mute icons are set from the stored option state so the popup matches it on open.
			if (ProgressionManager.Instance.OptionDataInfo.FX_isMute)
			{
				mo_optionScreen.transform.Find("btn_fx/mute").gameObject.active  = true;
			}
			else
			{
				mo_optionScreen.transform.Find("btn_fx/mute").gameObject.active  = false;
			}
			
			if (ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			{
				mo_optionScreen.transform.Find("btn_music/mute").gameObject.active  = true;
			}
			else
			{
				mo_optionScreen.transform.Find("btn_music/mute").gameObject.active  = false;
			}
			
			PlaySnd();
				
		}
	}
	
	public void CloseOptionScreen()
	{
		mb_isOptionScreen = false;
	}
	
	public void CreditsScreen()
	{
		if (!mo_popup.isShow)
		{
			// Marks the credits as opened from the menu rather than from a game.
			ProgressionManager.Instance.CreditsComingFromGame = false;
			mb_isOptionScreen = false;
			mo_optionScreen.Hide();
			ScreenManager.Instance.Activate(ScreenManager.Screens.Credits.ToString());
			PlaySnd();	
		}
	}
	
	public void SetSFX()
	{
		if (!mo_popup.isShow)
		{
			// Flips the stored flag and its icon together, then CheckVolume applies the new state.
			if (ProgressionManager.Instance.OptionDataInfo.FX_isMute)
			{
				ProgressionManager.Instance.OptionDataInfo.FX_isMute = false;
				mo_optionScreen.transform.Find("btn_fx/mute").gameObject.active  = false;
			}
			else
			{
				ProgressionManager.Instance.OptionDataInfo.FX_isMute = true;
				mo_optionScreen.transform.Find("btn_fx/mute").gameObject.active  = true;
			}
			
			ProgressionManager.Instance.OptionDataInfo.CheckVolume();
			PlaySnd();	
		}
	}
	
	public void SetMusic()
	{
		if (!mo_popup.isShow)
		{
			if (ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			{
				ProgressionManager.Instance.OptionDataInfo.Mus_isMute = false;
				mo_optionScreen.transform.Find("btn_music/mute").gameObject.active  = false;
			}
			else
			{
				ProgressionManager.Instance.OptionDataInfo.Mus_isMute = true;
				mo_optionScreen.transform.Find("btn_music/mute").gameObject.active  = true;
			}
			
			ProgressionManager.Instance.OptionDataInfo.CheckVolume();
			PlaySnd();	
		}
	}
	
	public override void Init()
	{
		mo_popup.Hide();
		
		btnOpenFeint.GetComponent<PackedSprite>().PlayAnim("openFeint");
		btnOpenFeint.GetComponent<PackedSprite>().PlayAnim("openFeint");
		mZombroTC.OnActivate();
		
		
		mo_optionScreen.Hide();
		
		if (TutorialManager.Instance)
		{
			TutorialManager.Instance.HideTutorial();
		}
			
		// Resets the main camera's orthographic size to 10 when the menu is shown.
		Camera.main.orthographicSize = 10f;
		
		ProgressionManager.Instance.OptionDataInfo.CheckVolume();
		
		// Re-arms the idle voice loop that PlaySnd stopped when the menu was left.
		bPlayIdleSnd = true;
	}
	
	public void OpenFeint()
	{
		if (!mo_popup.isShow && !mb_isOptionScreen)
		{
			if (InAppPurchaseManager.Instance.GotInternet)
			{
				PlaySnd();	
				OpenFeintController.ViewDashboard();
			}
			else
			{
				// Without internet a warning popup appears with its No button hidden and localized
				// no-connection text.
				mo_popup.Show(WarningPopup.PopupType.NO_INTERNET_MAIN_MENU);
				mo_popup.HideNo();
				mo_popup.Definition.Text = Language.Get("NO_CONNECTION");
			}
		}
	}
}

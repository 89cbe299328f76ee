using UnityEngine;

/// <summary>
/// Popup which pause the level with button to restart, continue or/and harlem anim
/// </summary>
public class TimePopup : MonoBehaviour {
	
	/**
	 * Member
	 */

	//Button
	public GameObject			btnReplay;
	public GameObject			btnResume;
	public GameObject			btnMariachi;
	public GameObject			btnCheckAsk;
	
	public Camera				oCamera;
	
	private bool				bIsShow;	// para optimiser le hide
	private bool				bIsCheck;	// para optimiser le hide
	private bool				mb_btnIsClick=false;
	
	// Use this for initialization
	void Start () 
	{
		// Default variable
		Hide();
		
		// Delegate Event
		EventManager.Instance.AddEvent( btnReplay, EventManager.InputType.ON_RELEASE, this, "Replay", null, oCamera );
		EventManager.Instance.AddEvent( btnResume, EventManager.InputType.ON_RELEASE, this, "Resume", null, oCamera );
		EventManager.Instance.AddEvent( btnMariachi, EventManager.InputType.ON_RELEASE, this, "Mariachi", null, oCamera );
		EventManager.Instance.AddEvent( btnCheckAsk, EventManager.InputType.ON_RELEASE, this, "CheckAsk", null, oCamera );
		
		// variable de choix
		bIsCheck		= 	ProgressionManager.Instance.WantPopupTime;
		
		// count item
		btnMariachi.transform.Find("txt").GetComponent<SpriteText>().Text = ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock.ToString();
	}
	
	/**
	 * Public Method
	 */

	/// <summary>
	/// Restart the level
	/// </summary>
	public void	Replay()		
	{
		// mb_btnIsClick stops a second press from reloading the scene twice. It is never reset
		// here, so after a replay or a skip every button stays inert.
		if( !mb_btnIsClick )
		{
			mb_btnIsClick	= true;
			Hide();
			HudManager.Instance.ReloadScene();
			PlayBtnSnd();
		}
	}
	
	/// <summary>
	/// Continue the level
	/// </summary>
	public void	Resume()		
	{
		// Resume does not set the click lock, so the popup can be shown again later in the same
		// level.
		if( !mb_btnIsClick )
		{
			PlayBtnSnd();
			Hide();
		}
	}
	
	/// <summary>
	/// Trigger the harlem anim
	/// </summary>
	public void	Mariachi()		
	{
		if( !mb_btnIsClick )
		{
			// Stock is decremented before SkipLevel. FakeHide is used instead of Hide so the HUD
			// buttons are not shown again while the level is skipped.
			if( ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock != 0 )
			{
				mb_btnIsClick	= true;
				ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock--;
				HudManager.Instance.SkipLevel();
				FakeHide();
				PlayBtnSnd();
			}
			else
			{
				// The lock stays set while the buy popup is open. UnConfirmBuyMariachi releases
				// it; confirming leaves the scene.
				mb_btnIsClick	= true;
				HudManager.Instance.ShowPopupbuyMariachi();
			}
		}
	}
	
	/// <summary>
	/// unwinner click mariachi
	/// </summary>
	public void	UnConfirmBuyMariachi()		
	{
		mb_btnIsClick	= false;
	}
	
	/// <summary>
	/// confirm click mariachi
	/// </summary>
	public void	ConfirmBuyMariachi()		
	{
		ProgressionManager.Instance.ScreenToLoad				= ScreenManager.Screens.Store;
		ProgressionManager.Instance.storeCurrentTable 			= StoreScene.Tables.Accessories;
		ProgressionManager.Instance.mb_storeForceTable    		= true;
		
		ApplicationManager.Instance.LoadScene( Scenes.Scene.UIScreen.ToString(), 0.3f );
	}
	
	/// <summary>
	/// Enable or disable the popup anymore
	/// </summary>
	public void CheckAsk()
	{
		// Toggles are ignored while the popup is hidden. The check mark, the local flag and the
		// saved WantPopupTime preference are kept in sync.
		if( bIsShow )
		{
			if( !mb_btnIsClick )
			{
				if( bIsCheck )
				{
					bIsCheck = false;
					btnCheckAsk.transform.Find("Check").gameObject.active	= false;	
					ProgressionManager.Instance.WantPopupTime				= false;
				}
				else
				{
					bIsCheck = true;
					btnCheckAsk.transform.Find("Check").gameObject.active	= true;	
					ProgressionManager.Instance.WantPopupTime				= true;
				}
				PlayBtnSnd();
			}
		}
		else
		{
		}
	}
	
	public void Show()
	{
		// The popup opens only while WantPopupTime is false.
		if( !ProgressionManager.Instance.WantPopupTime )
		{
			bIsShow = true;
			
			if (AudioManager.Instance != null) {			
						AudioManager.Instance.PlaySFX (AudioManager.SoundID.SFX_UI_HUD_IN, Vector3.zero, AudioManager.SoundCategories.SFX_UI);						
			}	
			
			// The whole hierarchy is activated before the check mark is set, because activating it
			// recursively would also switch the check mark on.
			gameObject.SetActiveRecursively(true);
			
			LevelEngine.Instance.IsPause = true;
			
			HudManager.Instance.HideButton();
				
			if( !bIsCheck )
			{
				bIsCheck = false;
				btnCheckAsk.transform.Find("Check").gameObject.active	= false;	
			}
			else
			{
				bIsCheck = true;
				btnCheckAsk.transform.Find("Check").gameObject.active	= true;	
			}
		}
	}
	
	/// <summary>
	/// Teleport away the popup
	/// </summary>
	public void FakeHide()
	{
		// Unlike Hide, this leaves bIsShow set and leaves the HUD buttons hidden.
		gameObject.SetActiveRecursively(false);
		LevelEngine.Instance.IsPause = false;
		btnCheckAsk.transform.Find("Check").gameObject.active	= false;	
	}
	
	/// <summary>
	/// Fully Hide the popup
	/// </summary>
	public void Hide()
	{
		bIsShow = false;
		// Disable the popup from gui
		gameObject.SetActiveRecursively(false);
		
		// Give back the focus to the level
		LevelEngine.Instance.IsPause = false;
		
		HudManager.Instance.ShowButton();

		// force le boolean a false ou l'initialiser
		btnCheckAsk.transform.Find("Check").gameObject.active	= false;
	}
	
	private void	PlayBtnSnd()
	{
		if( AudioManager.Instance )
		{
			AudioManager.Instance.PlaySFX( AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS );
		}
	}
}

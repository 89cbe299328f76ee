/*
 * A two-button modal popup driven by the mouse: Update notes a press that lands on either button
 * collider and, on release over a button, calls Confirm or Unconfirm. Show stores the popup type,
 * activates the children and spreads the buttons apart; Hide deactivates them and resets the type
 * to NONE. Confirm and Unconfirm switch on the stored type to call into the store, level selector,
 * HUD, pause menu or win popup singletons, then play a sound. HideNo or HideYes should follow
 * Show, because Show moves both buttons back to the two-button layout for any type but NONE.
 */
using UnityEngine;

public class WarningPopup : MonoBehaviour
{
	public 		GameObject 	btnYes;
	public 		GameObject 	btnNo;
	public 		GameObject 	mo_oneBrain;
	public 		SpriteText 	ms_qteBrain;
	public 		GameObject 	mo_mariachiPinata;
	public 		SpriteText 	definition;
			
	/// <summary>
	/// Confirm and Unconfirm dispatch on this value; NONE matches no case in either switch, so
	/// those methods only hide the popup and play a sound.
	/// </summary>
	public PopupType 	popupType 	= 	PopupType.NONE;
	public 		string 		itemName	=	string.Empty;
	
	public 		Camera 		oCamera;

	public		bool		isShow;
	/// <summary>
	/// Passed to StoreScene.ConfirmBuy for BUY, BUYFUEL and BUYMARIACHI; fuelQte is passed only for
	/// BUYFUEL.
	/// </summary>
	public 		int 		costItem	= 	0;
	public 		int 		fuelQte		= 	0;

    /// <summary>
    /// Local button positions: one button sits centred at x=0, while two buttons sit at x=20 (Yes)
    /// and x=-20 (No), all at y=-17, z=-1.
    /// </summary>
    private Vector3 oneBtn = new Vector3(0, -17f, -1);
    private Vector3 twoBtnRight = new Vector3(20f, -17f, -1);
    private Vector3 twoBtnLeft = new Vector3(-20f, -17f, -1);
	/// <summary>
	/// Set on any frame the held mouse button is over either button, and cleared on the release
	/// frame.
	/// </summary>
	private bool isPress = false;
	/// <summary>
	/// Reset at the start of each Confirm; it selects the purchase sound instead of the button
	/// sound.
	/// </summary>
	private bool atBuy = false;
	
	public enum PopupType
	{
		NONE 				= 0,
		BUY					= 1,// ACHAT DE QUELQUE CHOSE
		GOBUYBRAIN			= 2,// BUY CERVEAU
		GOBUYFUEL			= 3,// ALLER CHERCHER DE L'ESSENCE POUR UN BUGGY
		BUYFUEL				= 4,// ACHETE DE L'ESSENCE POUR ALLER JOUE EN LEVEL SELECTOR
		GETBRAIN			= 5,// GET A BRAIN FOR FREE
		USEMARIACHI			= 6,// ON VA UTILISE UN MARIACHI POUR POUVOIR CONTINUER
		BUYMARIACHI			= 7,// ON AIMERAI BIEN ALLER ACHETER UN MAREACHI POUR POUVOIR CONTINUER
		GETMARIACHI			= 8,// ON VA GET UN MARIACHI POUR CONTINUER DE JOUER
		CONFIRM_APP_PURCHASE	= 9,// CONFIRME L<APPAT SAUVE PROMO
		GOTOLEVELSELECTOR	= 10, // ON VA QUITTER LEVEL POUR LEVEL SELECTOR
		GOTOMAINMENU		= 11, // ON VA QUITTER LEVEL POUR MAIN MENU,
		GOBUYMARIACHI				= 12,
		ACCEPTCONDITION				= 13,
		GOTOSTORE					= 14,
		BUYNEXTWORLD						= 15,
		NOINTERNET							= 16,
		NO_INTERNET_MAIN_MENU				= 17,
	};
	
	/// <summary>
	/// Reused as the out target for every raycast in Update.
	/// </summary>
	private RaycastHit 	hit = new RaycastHit();
	
	// Update is called once per frame
	void Update ()
	{
		// While the mouse is held, either button hit within 1000 units along the ray from oCamera
		// marks a press.
		if(Input.GetMouseButton(0))
		{
			if(btnYes != null && btnYes.collider.Raycast(oCamera.ScreenPointToRay (Input.mousePosition), out hit, 1000) && hit.collider == btnYes.collider)
			{
				isPress = true;
			}
			if(btnNo != null && btnNo.collider.Raycast(oCamera.ScreenPointToRay (Input.mousePosition), out hit, 1000) && hit.collider == btnNo.collider)
			{
				isPress = true;
			}
		}
		else if(isPress)
		{
			isPress = false;
			
			if(btnYes != null && btnYes.collider.Raycast(oCamera.ScreenPointToRay (Input.mousePosition), out hit, 1000) && hit.collider == btnYes.collider)
			{
				this.Confirm();
			}
			if(btnNo != null && btnNo.collider.Raycast(oCamera.ScreenPointToRay (Input.mousePosition), out hit, 1000) && hit.collider == btnNo.collider)
			{
				this.Unconfirm();
			}
		}
	}
	
	void OnDestroy()
	{
		 btnYes 			= 	null;
		 btnNo 				= 	null;
		 mo_oneBrain 		= 	null;
		 ms_qteBrain 		= 	null;
		 mo_mariachiPinata	= 	null;
		 definition			=	null;
		 oCamera			=	null;
	}
	
	/// <summary>
	/// Deactivates No and centres Yes in its place.
	/// </summary>
	public void		HideNo()
	{
		this.btnNo.SetActiveRecursively(false);
		btnYes.transform.localPosition = oneBtn;
	}
		
	public void		HideYes()
	{
		this.btnYes.SetActiveRecursively(false);
		btnNo.transform.localPosition = oneBtn;
	}
	
	/// <summary>
	/// The count is shown as "x" plus the number, e.g. qte 3 gives "x3"; only mo_oneBrain is
	/// null-checked.
	/// </summary>
	public void ShowOneBrain(int qte)
	{
		if(mo_oneBrain != null)
		{
			mo_oneBrain.SetActiveRecursively(true);
			ms_qteBrain.Text = "x" + qte;
		}
	}
	
	public void HideBrains()
	{
		if(mo_oneBrain != null)
		{
			mo_oneBrain.SetActiveRecursively(false);
		}
	}
	
	public void ShowMariachi()
	{
		if(mo_mariachiPinata != null)
		{
			mo_mariachiPinata.SetActiveRecursively(true);
		}
	}
	
	public void HideMariachi()
	{
		if(mo_mariachiPinata != null)
		{
			mo_mariachiPinata.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Every direct child is activated. The mariachi object is then hidden, so ShowMariachi must be
	/// called after Show to display it.
	/// </summary>
	public void Show(PopupType _popupType)
	{
		this.popupType 	= 	_popupType;
		this.isShow		=	true;
		
		foreach(Transform oTransform in transform)
		{
			oTransform.gameObject.SetActiveRecursively(true);
		}
		
		// With NONE the buttons keep their current positions.
		if(_popupType != PopupType.NONE)
		{
			if(btnYes != null)
			{
				btnYes.transform.localPosition = twoBtnRight;
			}
			
			if(btnNo != null)
			{
				btnNo.transform.localPosition = twoBtnLeft;
			}
		}
		
		this.HideMariachi();
	}
	
	public void Hide()
	{
		this.isShow	=	false;
		
		foreach(Transform oTransform in transform)
		{
			oTransform.gameObject.SetActiveRecursively(false);
		}
		
		this.popupType = PopupType.NONE;
	}
	
	/// <summary>
	/// GOBUYBRAIN, GETBRAIN and GETMARIACHI do not call Hide here, so the popup stays shown with
	/// its type unchanged.
	/// </summary>
	public void Confirm()
	{
		atBuy = false;
		switch(popupType)
		{
			case PopupType.BUY:
			{
				// BUY, BUYFUEL and BUYMARIACHI set atBuy, which plays the buy sound below.
				atBuy = true;
				StoreScene.Instance.ConfirmBuy(StoreScene.BuyType.Items, costItem, this.itemName, 0);
				this.Hide();
				break;
			}
			
			case PopupType.GOBUYBRAIN:
			{
				StoreScene.Instance.ConfirmBuy(StoreScene.BuyType.Brain, 0, string.Empty, 0);
				break;
			}
			
			case PopupType.GOBUYFUEL:
			{
				this.Hide();
				LevelSelectorScreen.Instance.ConfirmGoFuel();
				break;
			}
			
			case PopupType.BUYFUEL:
			{
				StoreScene.Instance.ConfirmBuy(StoreScene.BuyType.Jerrican, costItem, this.itemName, fuelQte);
				atBuy = true;
				this.Hide();
				break;
			}
		
			case PopupType.GETBRAIN:
			{
                // The implicit Unity bool check on WinPopup.Instance chooses between the two HUD
                // brain confirmations.
                if(WinPopup.Instance)
                    HudManager.Instance.ConfirmGetBrain();
                else
                    HudManager.Instance.ConfirmBrainAfterMariachi();
				break;
			}
			
			case PopupType.GETMARIACHI:
			{
				HudManager.Instance.ConfirmMariachi();
				break;
			}
			
			case PopupType.USEMARIACHI:
			{
				PauseMenu.Instance.ConfirmMariachi();
				this.Hide ();
				break;
			}
			
			case PopupType.BUYMARIACHI:
			{
				atBuy = true;
				StoreScene.Instance.ConfirmBuy(StoreScene.BuyType.Mariachi, costItem, string.Empty, 0);
				this.Hide();
				break;
			}
			
			case PopupType.CONFIRM_APP_PURCHASE:
			{
				this.Hide();
				StoreScene.Instance.ConfirmBrainPurchase();
				break;
			}
			
			case PopupType.GOTOLEVELSELECTOR:
			{
				this.Hide();
				HudManager.Instance.ShowlevelSelectorSection();
				break;
			}
			
			case PopupType.GOTOMAINMENU:
			{
				this.Hide();
				HudManager.Instance.ShowMainMenu();
				break;
			}
			
			case PopupType.GOBUYMARIACHI:
			{
				this.Hide();
				// The menu is hidden only when a pause menu exists.
				if(PauseMenu.Instance) HudManager.Instance.HideMenu(false);
				HudManager.Instance.TimePopupRef.ConfirmBuyMariachi();
				break;
			}
			
			case PopupType.ACCEPTCONDITION:
			{
				this.Hide();
				
				// The active screen name is matched against the enum name plus "Scene", e.g.
				// "LevelSelectorScene"; on any other screen the popup only hides.
				if(ScreenManager.Instance.ActiveScreen == ScreenManager.Screens.LevelSelector.ToString() + "Scene")
				{
					LevelSelectorScreen.Instance.AcceptCondition();
				}
				else if(ScreenManager.Instance.ActiveScreen == ScreenManager.Screens.Store.ToString() + "Scene")
				{
					StoreScene.Instance.ConfirmAcceptation();
				}
				
				break;
			}
			
			case PopupType.GOTOSTORE:
			{
				this.Hide();
				HudManager.Instance.ConfirmGoToStore();
				break;
			}
			
			case PopupType.NOINTERNET:
			{
				this.Hide();
				WinPopup.Instance.Unconfirm();
				break;
			}
			
			case PopupType.NO_INTERNET_MAIN_MENU:
			{
				this.Hide();
			}
			
			break;
		}
		
		if(atBuy)
		{
			if(AudioManager.Instance)
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_UI_BUYITEM, Vector3.zero, AudioManager.SoundCategories.SFX_UI);
		}
		else
			PlayBtnSnd();
	}
	
	/// <summary>
	/// Whatever the type, Hide runs after the switch, so declining always closes the popup and
	/// resets its type to NONE.
	/// </summary>
	public void Unconfirm()
	{
		switch(popupType)
		{
			case PopupType.BUY:
			case PopupType.GOBUYBRAIN:
			case PopupType.BUYFUEL:
			case PopupType.BUYMARIACHI:
			{
				StoreScene.Instance.UnConfirm();
				break;
			}
			
			case PopupType.GOBUYFUEL:
			{
				this.Hide();
				LevelSelectorScreen.Instance.UnconfirmGoFuel();
				break;
			}
			
			case PopupType.USEMARIACHI:
			case PopupType.GOTOLEVELSELECTOR:
			case PopupType.GOTOMAINMENU:
			{
				// An existing pause menu takes precedence; otherwise the win popup, if present, is
				// unconfirmed and the popup hides.
				if(PauseMenu.Instance != null)
					PauseMenu.Instance.UnconfirmMariachi();
				else
				{
					if(WinPopup.Instance != null)
						WinPopup.Instance.Unconfirm();
					
					this.Hide();
				}
				
				break;
			}
			
			case PopupType.GOBUYMARIACHI:
			{
				// Without a pause menu, the time popup from the HUD handles the refusal.
				if(PauseMenu.Instance == null)
					HudManager.Instance.TimePopupRef.UnConfirmBuyMariachi();
				else
					PauseMenu.Instance.UnconfirmMariachi();
				
				break;
			}
			
			case PopupType.GOTOSTORE:
			{
				this.Hide();
				HudManager.Instance.UnConfirm();
				break;
			}
		}
		
		this.Hide();
		
		PlayBtnSnd();
	}
	
	/// <summary>
	/// Lazily finds the child named "Definition" and caches its SpriteText on first access.
	/// </summary>
	public SpriteText Definition
	{
		get
		{
			if(definition == null)
			{
				definition = transform.Find("Definition").GetComponent<SpriteText>();
				
			}
			
			return definition;
		}
	}
	
	/// <summary>
	/// Plays the dismember effect at the origin in the zombie movement category, and only when an
	/// AudioManager exists.
	/// </summary>
	void	PlayBtnSnd()
	{
		if(AudioManager.Instance)
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
	}
}

/*
 * Lets the player split a zombie into head, torso and legs pieces and put them back together. It
 * keeps three on-screen buttons over whichever body currently carries each part. Each frame,
 * Update moves those buttons, hit-tests mouse presses and releases against their screen
 * rectangles, and turns the result into a selection, a linker popup, a leg jump or a throw
 * direction. Attachment state is held in bHeadAttach and bLegAttach together with the oActive*
 * carrier fields. The link_* and delink_* methods must change these in step with their Activate,
 * ShowHead and SelectPart calls on the four controller scripts. The public setLinker* and
 * setLinkReconnect methods do the actual splitting and rejoining, and many steps are gated by
 * DynamicTutorialManager.
 */
using UnityEngine;

public class CharacterSwitcher : MonoBehaviour {
	
	public GameObject ZombieFull;
	public GameObject ZombieTorso;
	public GameObject ZombieHead;
	public GameObject ZombieLegs;
	public GameObject Zombiebtn_Head;
	public GameObject Zombiebtn_Torso;
	public GameObject Zombiebtn_Legs;
					
	public Transform  Zombiebtn_HeadTransform;
	public Transform  Zombiebtn_TorsoTransform;
	public Transform  Zombiebtn_LegsTransform;
	
	public Transform  oLinker_Ref_1;
	public Transform  oLinker_Ref_2;
	public Transform  oLinker_Ref_3;
	public Transform  oLinker_Ref_4;
					
	private Renderer Zombiebtn_Head_Rend;
	private Renderer Zombiebtn_Torso_Rend;
	private Renderer Zombiebtn_Legs_Rend;
					
	/// <summary>
	/// Controller scripts for the four bodies. Each select_*, link_* and delink_* method sets
	/// bIsSelected on exactly one of them and clears it on the other three, and the selection
	/// getters test them in a fixed order.
	/// </summary>
	public ZombieCtrlFull  ZombieFull_scriptRef = null;
	public ZombieCtrlHead  ZombieHead_scriptRef = null;
	public ZombieCtrlTorso ZombieTorso_scriptRef = null;
	public ZombieCtrlLegs  ZombieLegs_scriptRef = null;
					
	private GameObject ZombieTorso_brain;
	private GameObject ZombieFull_brain;
					
	/// <summary>
	/// Carrier of each part. oActiveTorso and oActiveLegs are ZombieFull while bLegAttach is true,
	/// and ZombieTorso and ZombieLegs otherwise. oActiveHead is ZombieHead while the head is off;
	/// otherwise it is ZombieFull or ZombieTorso, depending on bLegAttach.
	/// </summary>
	private GameObject oActiveHead;
	private GameObject oActiveTorso;
	private GameObject oActiveLegs;
					
	private Transform oActiveHeadTransform;
	private Transform oActiveTorsoTransform;
	private Transform oActiveLegsTransform;
	
	private static CharacterSwitcher oInstance;
	private AimingCtrl oAimInstance;
	private ParticleGenerator oParticleInstance;
	
	/// <summary>
	/// True only until the first Update, which uses it to call RemoveLinker once.
	/// </summary>
	private bool bStartConnect = true;
	
	
	/// <summary>
	/// IsFull is true only when both of these are true, and each link_* or delink_* method flips
	/// one of them.
	/// </summary>
	private bool bHeadAttach;
	private bool bLegAttach;
	public bool bBusy;
	
	/// <summary>
	/// While true, Update skips button following and input handling, and the select, link and
	/// delink methods do nothing.
	/// </summary>
	public bool bIsDead;
	
	public int mMAX_LINKER_Y = 16;

	//DISTANCE BETWEEN TWO RAGDOLL
	public float nDistanceToMerge = 1.5f;
	
	
	//DETECTION MOUSE DOWN + UP
	private GameObject oSelectedPartDown;
	/// <summary>
	/// This field and oSelectedPartDown hold the buttons under the release and under the press. A
	/// *_detection method counts a click only when both hold the same button, and AnalyseAction and
	/// OnMouseOut clear both.
	/// </summary>
	private GameObject oSelectedPartUp;
	private string sMouseUpPart;
	
	
	//DETECTION SELECTION
	private Vector3 spriteMin;
	private Vector3 spriteMax;
	private Rect spriteRect;
	/// <summary>
	/// Padding in pixels added to a button's screen rectangle in CheckIfTouchingSprite.
	/// </summary>
	private int AddedX = 5;
	private int AddedY = 5;
	private Camera mainCamera;
	/// <summary>
	/// Raised just before a release is hit-tested. If no button claims the release it stays true,
	/// and Update calls OnMouseOut in the same frame.
	/// </summary>
	private bool bDetectMouseOut = false;
	
	//DETECTION MOUSE UP
	private bool bMouseIsUp = false;
	/// <summary>
	/// Once one button takes a press, this also blocks the remaining CheckMouseInputs calls in that
	/// frame.
	/// </summary>
	public bool bMouseIsDown = false;
	/// <summary>
	/// Set from outside through setLinkMouseDown. While it is true, a release neither marks a click
	/// nor touches the selector, and clickAccess returns false.
	/// </summary>
	private bool bMouseIsDownOnLink = false;
	
	//DETECT CLICK DRAG
	private Vector2 vMouseDownPos;
	private Vector2 vMouseUpPos;
	private string sThrowOrientation;
	/// <summary>
	/// Pixels the pointer must travel between the press and an off-button release for OnMouseOut to
	/// record a throw direction.
	/// </summary>
	public float nDistanceCallDrag = 80;
	public float nDistanceCallAnim = 40;
	
	
	//DETECT MERGE
	private float nDistanceHead;
	private float nDistanceLegs;
	private float nDistanceTorso;
	public bool isBubbleClick = false;
	
	//BLENDING
	private float nBlendHead;
	private float nBlendTorso;
	private float nBlendLegs;
	
	//SELECTION LINKER
	private bool bLinkerHeadShown = false;
	private bool bLinkerLegsShown = false;
	
	
	//DETECT JUST DELINK
	private bool bJustDelink;
	/// <summary>
	/// Raised by each delink and cleared by Update after about nTimeDelinkTODO frames. It counts
	/// frames, not seconds.
	/// </summary>
	private int nTimeDelink;
	private int nTimeDelinkTODO = 45;
	
	
	//DETECT LEG JUMP
	private GameObject oFirstClickSelectedPart;
	/// <summary>
	/// Frame counter for how long oFirstClickSelectedPart is kept; OnMouseUp resets it and Update
	/// advances it.
	/// </summary>
	private int nTimeDone;
	private int nTimeTODO = 40;
	private bool bLegJumpOn;
	public int nLegJumpToDO = 4;
	/// <summary>
	/// Screen point of the press on the detached legs button. Update fires the jump once the
	/// pointer moves more than 15 pixels from it.
	/// </summary>
	private Vector2 vLegClickPos;

	
	//SELECTOR
	private bool isSelectorIsShow = false;
	
	
	//HEIGHT VALUE
	private float nHeight_Head_onFull = 2.1f;
	/// <summary>
	/// Vertical offsets in world units above a carrier's origin. They place each button and, in
	/// SetPartInPlace, position a part relative to another, where nHeight_Head_onGround is
	/// subtracted as a baseline.
	/// </summary>
	private float nHeight_Head_onTorso = 1.1f;
	private float nHeight_Head_onGround = 0.3f;
	private float nHeight_Torso_onFull = 1.5f;
	private float nHeight_Torso_onGround = 0.7f;
	private float nHeight_Legs_onGround = 0.6f;
	
	private Vector3 vHeadPosition = new Vector3();
	private Vector3 vTorsoPosition = new Vector3();
	private Vector3 vLegsPosition = new Vector3();
	private Vector3 vSetPartPosition = new Vector3();
	
	//SOUND
	public GameObject oLeverUse;
	/// <summary>
	/// Makes the reconnect popup sound play once per approach. CheckReconnect clears it when the
	/// parts move out of range.
	/// </summary>
	private bool bLinkerPopUpSndPlayed = false;
				
	public void Awake()
	{
		// Publishes this component through the static Instance; if several exist, the last one to
		// wake is kept.
		oInstance = this;
	}
	
	// Use this for initialization
	void Start () {
		// Both components are read from this same GameObject. The particle generator is used by
		// every link and delink method.
		oAimInstance = this.gameObject.GetComponent<AimingCtrl>();
		oParticleInstance = this.gameObject.GetComponent<ParticleGenerator>();
		
		// Play begins with the whole body selected and active and the three separate parts
		// inactive.
		ZombieFull_scriptRef.SelectPart(true);
		
		ZombieFull_scriptRef.Activate(true);
		ZombieHead_scriptRef.Activate(false);
		ZombieTorso_scriptRef.Activate(false);
		ZombieLegs_scriptRef.Activate(false);
		
		// Replaces the inspector-assigned transforms with the buttons' own transforms.
		Zombiebtn_HeadTransform  = Zombiebtn_Head.transform;
		Zombiebtn_TorsoTransform = Zombiebtn_Torso.transform;
		Zombiebtn_LegsTransform  = Zombiebtn_Legs.transform;
		
		// Cached for CheckIfTouchingSprite, which hit-tests against these renderers' bounds.
		Zombiebtn_Head_Rend = Zombiebtn_Head.renderer;
		Zombiebtn_Torso_Rend = Zombiebtn_Torso.renderer;
		Zombiebtn_Legs_Rend = Zombiebtn_Legs.renderer;

		
		// All three parts start on the whole body.
		oActiveHead  = ZombieFull;
		oActiveHeadTransform  = ZombieFull.transform;
		oActiveTorso = ZombieFull;
		oActiveTorsoTransform = ZombieFull.transform;
		oActiveLegs  = ZombieFull;
		oActiveLegsTransform  = ZombieFull.transform;
		
		bIsDead = false;
		bHeadAttach = true;
		bLegAttach = true;
		bMouseIsUp = false;
		bLegJumpOn = false;
		bLinkerHeadShown = false;
		bLinkerLegsShown = false;
		isBubbleClick = false;
		bMouseIsDown = false;
		bMouseIsDownOnLink = false;
		bDetectMouseOut = false;
		bBusy = false;
		
		mainCamera = Camera.main;
	}
	
	
	void Update () 
	{
		// On the first frame the linker popups are hidden once. RemoveLinker itself acts only if
		// the tutorial allows it.
		if(bStartConnect)
		{
			bStartConnect = false;
			RemoveLinker();
		}
		
		if(!bIsDead)
		{
			// Buttons keep following their carriers even while bBusy is set; only a death stops
			// this.
			FollowBodyRect();
		}
		
		if(!bBusy && !bIsDead && !LevelEngine.Instance.IsLevelOver)
		{
			// Legs are tested before head and torso. Once a button takes the press, bMouseIsDown
			// blocks the later calls in this frame, so where buttons overlap the legs button wins,
			// then the head.
			CheckMouseInputs(Zombiebtn_Legs, Zombiebtn_Legs_Rend );
			CheckMouseInputs(Zombiebtn_Head, Zombiebtn_Head_Rend );
			CheckMouseInputs(Zombiebtn_Torso, Zombiebtn_Torso_Rend );
			
			// A click is analysed in the frame it ends. In every other frame the reconnect popups
			// are refreshed instead.
			if(bMouseIsUp)
			{
				AnalyseAction();
				bMouseIsUp = false;
			}
			else CheckReconnect();
			
			// The jump is armed by a press on the detached legs button. It fires when the tutorial
			// allows jumping, the legs are grounded or wall-stuck, and the pointer is over 15
			// pixels from the press. Example: a press at (100,200) with the pointer now at
			// (110,212) gives a distance of about 15.6, so the jump fires.
			if(bLegJumpOn)
			{
				if(DynamicTutorialManager.Instance.canJump())
				{
					if(ZombieLegs_scriptRef.Grounded() || ZombieLegs_scriptRef.WallStick())
					{
						if(Vector2.Distance(vLegClickPos, Input.mousePosition)>15)
						{
							bLegJumpOn = false;
							select_legs();
							ZombieLegs_scriptRef.DetectJump();
						}
					}
				}
			}
		}
		
		// A release that no button claimed leaves both flags true, so it is handled here as an
		// off-button release.
		if(bMouseIsDown && bDetectMouseOut) 
		{
			OnMouseOut();
		}
		
		if(oFirstClickSelectedPart!=null)
		{
			// Post-increment compares first and raises after. With nTimeTODO at 40, the value 41
			// is the first to pass, so the part is dropped on the 42nd Update after OnMouseUp
			// reset the counter to 0.
			if(nTimeDone++>nTimeTODO)
			{
				oFirstClickSelectedPart = null;
			}
		}
		
		if(bJustDelink)
		{
			// Same counting as above, so with 45 the flag falls on the 47th Update after a delink.
			if(nTimeDelink++>nTimeDelinkTODO)
			{
				bJustDelink = false;
			}
		}
	}
	
	
	private void CheckMouseInputs(GameObject myPart, Renderer myRend)
	{
		// A press is handled only when none is being tracked, and a release only when one is.
		// Raising bDetectMouseOut before the hit test lets an unmatched release fall through to
		// OnMouseOut in Update.
		if(Input.GetMouseButtonDown(0) && !bMouseIsDown)
		{
			bDetectMouseOut = false;
			bool IsTouchingSprite = CheckIfTouchingSprite(myRend);
			if(IsTouchingSprite ) OnMouseDown(myPart);
		}		
		else if(Input.GetMouseButtonUp(0) && bMouseIsDown )
		{
			bDetectMouseOut = true;
			bool IsTouchingSprite = CheckIfTouchingSprite(myRend);
			if(IsTouchingSprite ) OnMouseUp(myPart);
		}
	}
	
	//JUMP THROUGH DYNAMOGHOST
	public void tutorialJump()
	{
		// Fires the legs jump directly, skipping the drag-distance, grounded and tutorial checks
		// that Update applies.
		bLegJumpOn = false;
		select_legs();
		ZombieLegs_scriptRef.DetectJump();
	}
	
	
	public void HideAllLinker()
	{
		// Deactivates each linker object together with its children.
		oLinker_Ref_1.gameObject.SetActiveRecursively(false);
		oLinker_Ref_2.gameObject.SetActiveRecursively(false);
		oLinker_Ref_3.gameObject.SetActiveRecursively(false);
		oLinker_Ref_4.gameObject.SetActiveRecursively(false);
	}
	
	
	private GameObject PartSelected()
	{
		// Returns the button of the first selected part among head, torso and legs. The result is
		// null when the whole body or nothing is selected.
		GameObject mPart = null;
		if(ZombieHead_scriptRef.bIsSelected) mPart = Zombiebtn_Head;
		else if(ZombieTorso_scriptRef.bIsSelected) mPart = Zombiebtn_Torso;
		else if(ZombieLegs_scriptRef.bIsSelected) mPart = Zombiebtn_Legs;
		return mPart;
	}
	
	
	protected virtual void OnMouseUp(GameObject myPart)
	{
		// Ends the press and cancels any armed leg jump. It remembers the part and restarts the
		// frame window that Update uses to forget it.
		oSelectedPartUp = myPart;
		bMouseIsDown = false;
		bDetectMouseOut = false;
		bLegJumpOn = false;
		
		if(oFirstClickSelectedPart==myPart)
		{
		}
		else
		{
			oFirstClickSelectedPart = myPart;
		}
		nTimeDone = 0;
		
		// A press that began on a linker stops here. Otherwise the click is marked for
		// AnalyseAction and the selector toggles: the first click shows the linkers and the next
		// removes them.
		if(!bMouseIsDownOnLink)
		{
			bMouseIsUp = true;

			if(!isSelectorIsShow)
			{
				ShowSelector();
			}
			else 
			{
				RemoveLinker();
			}
		}
	}
	
	
	private void ShowSelector()
	{		
		// Linkers are offered only when the whole body or the detached torso is selected and its
		// controller is not in an action. A linker appears for each part that is still attached
		// (its own controller inactive) and allowed by the tutorial. When a head or legs piece is
		// selected, nothing is shown.
		if(ZombieFull_scriptRef.bIsSelected)
		{
			if(!ZombieFull_scriptRef.isInAction)
			{
				if(!ZombieHead_scriptRef.bIsActive && DynamicTutorialManager.Instance.canSeparateHead())
				{
					DynamicTutorialManager.Instance.receiveMessage(11);
					isSelectorIsShow = true;
					ZombieFull_scriptRef.PresentLinker_Head(true);
				}
				if(!ZombieLegs_scriptRef.bIsActive && DynamicTutorialManager.Instance.canSeparateLegs())
				{
					DynamicTutorialManager.Instance.receiveMessage(11);
					isSelectorIsShow = true;
					ZombieFull_scriptRef.PresentLinker_Leg(true);
				}
				
				// TORSO NOT CONCERNED BY TUTORIAL
				if(!ZombieTorso_scriptRef.bIsActive && DynamicTutorialManager.Instance.canSeparateTorso())
				{
					isSelectorIsShow = true;
					ZombieFull_scriptRef.PresentLinker_Torso(true);
				}
			} else bMouseIsUp = false;
		}
		
		else if(ZombieTorso_scriptRef.bIsSelected)
		{
			if(!ZombieTorso_scriptRef.isInAction)
			{
				if(!ZombieHead_scriptRef.bIsActive && DynamicTutorialManager.Instance.canSeparateHead())
				{
					isSelectorIsShow = true;
					ZombieTorso_scriptRef.PresentLinker_Head(true);
				}
					
				if(!ZombieLegs_scriptRef.bIsActive && DynamicTutorialManager.Instance.canSeparateLegs())
				{
					isSelectorIsShow = true;
					ZombieTorso_scriptRef.PresentLinker_Legs(true);
				}
			} else bMouseIsUp = false;
		}
		
		// isSelectorIsShow is set only if at least one linker appeared, so the sound plays only
		// then. The idle voice is added only when no voice is already playing.
		if(isSelectorIsShow && AudioManager.Instance)
		{
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_HUDIN, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			if(!AudioManager.Instance.VOPlaying)
			{
				AudioManager.Instance.PlayVO(AudioManager.SoundID.VO_ZOMBIE_IDLE, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
			}
		}
	}
	
	
	
	private void CheckReconnect()
	{
		// While no selector is open, each frame shows the reconnect linker on the selected body
		// when a joinable partner is active and within nDistanceToMerge. The whole body checks the
		// head; the head checks the torso or the whole body; the legs check the torso; the torso
		// checks the legs or the head.
		if(!isSelectorIsShow)
		{
			if(ZombieFull_scriptRef.bIsSelected)
			{
				if(closeBy( ZombieFull_scriptRef.mRefGO,  ZombieHead_scriptRef.mRefGO,  ZombieFull_scriptRef.mRefTr,  ZombieHead_scriptRef.mRefTr))
				{
					if(DynamicTutorialManager.Instance.canReconnectPopup())
					{
						ZombieFull_scriptRef.PresentLinker_Reconnect(true);
					}
				}
				else 
				{
					// Moving out of range hides the popup and rearms its sound. The whole-body
					// branch shows the popup without calling playPopUpLinkerSnd.
					ZombieFull_scriptRef.PresentLinker_Reconnect(false);
					bLinkerPopUpSndPlayed = false;
				}
			}
			
			else if(ZombieHead_scriptRef.bIsSelected)
			{
				if( closeBy( ZombieHead_scriptRef.mRefGO,  ZombieTorso_scriptRef.mRefGO,  ZombieHead_scriptRef.mRefTr,  ZombieTorso_scriptRef.mRefTr) ||
					closeBy( ZombieHead_scriptRef.mRefGO,  ZombieFull_scriptRef.mRefGO,  ZombieHead_scriptRef.mRefTr,  ZombieFull_scriptRef.mRefTr))
				{
					if(DynamicTutorialManager.Instance.canReconnectPopup())
					{
						ZombieHead_scriptRef.PresentLinker_Reconnect(true);
						playPopUpLinkerSnd();
					}
				}
				else 
				{
					ZombieHead_scriptRef.PresentLinker_Reconnect(false);
					bLinkerPopUpSndPlayed = false;
				}
			}
			
			else if(ZombieLegs_scriptRef.bIsSelected)
			{
				// Legs may only offer a rejoin when LegHaveSpace finds nothing but Player-tagged
				// objects above them.
				if(closeBy( ZombieLegs_scriptRef.mRefGO,  ZombieTorso_scriptRef.mRefGO,  ZombieLegs_scriptRef.mRefTr,  ZombieTorso_scriptRef.mRefTr) && LegHaveSpace())
				{
					if(DynamicTutorialManager.Instance.canReconnectPopup())
					{
						ZombieLegs_scriptRef.PresentLinker_Reconnect(true);
						playPopUpLinkerSnd();
					}
				}
				else 
				{
					ZombieLegs_scriptRef.PresentLinker_Reconnect(false);
					bLinkerPopUpSndPlayed = false;
				}
			}
			
			else if(ZombieTorso_scriptRef.bIsSelected)
			{
				if( (closeBy( ZombieTorso_scriptRef.mRefGO,  ZombieLegs_scriptRef.mRefGO,  ZombieTorso_scriptRef.mRefTr,  ZombieLegs_scriptRef.mRefTr) && LegHaveSpace())  || 
					 closeBy( ZombieTorso_scriptRef.mRefGO,  ZombieHead_scriptRef.mRefGO,  ZombieTorso_scriptRef.mRefTr,  ZombieHead_scriptRef.mRefTr))
				{
					if(DynamicTutorialManager.Instance.canReconnectPopup())
					{
						ZombieTorso_scriptRef.PresentLinker_Reconnect(true);
						playPopUpLinkerSnd();
					}
				}
				else 
				{
					ZombieTorso_scriptRef.PresentLinker_Reconnect(false);
					bLinkerPopUpSndPlayed = false;
				}
			}
		}
		else
		{
			// While the split selector is open, every reconnect popup is hidden.
			ZombieFull_scriptRef.PresentLinker_Reconnect(false);
			ZombieHead_scriptRef.PresentLinker_Reconnect(false);
			ZombieLegs_scriptRef.PresentLinker_Reconnect(false);
			ZombieTorso_scriptRef.PresentLinker_Reconnect(false);
		}
	}
	
	protected virtual void OnMouseDown(GameObject myPart) 
	{ 
		// Presses are ignored while paused. The press position is kept so OnMouseOut can measure
		// the drag.
		if(!LevelEngine.Instance.IsPause)
		{
			oSelectedPartDown = myPart;		
			bMouseIsDown = true;
			
			vMouseDownPos.x = Input.mousePosition.x;
			vMouseDownPos.y = Input.mousePosition.y;
			
			bLegJumpOn = false;
			// A press on the legs button while the legs are detached arms the jump that Update
			// checks.
			if(!bLegAttach && oSelectedPartDown==Zombiebtn_Legs)
			{
				bLegJumpOn = true;
				vLegClickPos = Input.mousePosition;
			}
		}
	}
	
	protected virtual void OnMouseOut()  
	{ 	
		bMouseIsDown = false;
		bDetectMouseOut = false;
		bLegJumpOn = false;
		
		// A long drag sets the throw direction: right if the release lies to the right of the
		// press, otherwise left, including purely vertical drags. Example: press (100,100) and
		// release (40,160) are about 84.9 pixels apart, which is over 80, and x decreased, so the
		// direction is left.
		if(Vector2.Distance(vMouseDownPos, Input.mousePosition) > nDistanceCallDrag)
		{
			sThrowOrientation = ZombieCtrlBase.sFaceLeft;
			vMouseUpPos.x = Input.mousePosition.x;
			vMouseUpPos.y = Input.mousePosition.y;
			
			if(vMouseUpPos.x>vMouseDownPos.x)
			{
				sThrowOrientation = ZombieCtrlBase.sFaceRight;
			}
		}
		
		revertBlendPosition();

		oSelectedPartDown = null;
		oSelectedPartUp = null;
	}
	

	
	
	public bool CheckIfTouchingSprite(Renderer myRend)
	{		
		// The world bounds corners are projected to screen pixels. AddedX/2 is integer division,
		// giving 2, so the box grows 2 pixels on the low side and 3 on the high side. Example:
		// corners projecting to (100,50) and (140,90) give a box spanning x 98 to 143 and y 48 to
		// 93.
		spriteMin = mainCamera.WorldToScreenPoint(myRend.bounds.min);
		spriteMax = mainCamera.WorldToScreenPoint(myRend.bounds.max);
		
		spriteRect = new Rect(spriteMin.x-AddedX/2, spriteMin.y-AddedY/2, (spriteMax.x - spriteMin.x)+AddedX, (spriteMax.y - spriteMin.y)+AddedY);
		
		return spriteRect.Contains(Input.mousePosition);
	}
	
	
	
	
	private void FollowBodyRect()
	{
		// Each button is moved onto its part's carrier, raised by a height that depends on the
		// carrier, with z flattened to 0.
		Follow_head();
		Follow_torso();
		Follow_legs();
	}
	
	private void Follow_head()
	{
		float nHeadDist = nHeight_Head_onGround;
		
		// Example: a head riding a detached torso at y=3 puts its button at y 4.1. A separate head
		// at y=3 puts it at y 3.3.
		if(oActiveHead == ZombieFull) nHeadDist = nHeight_Head_onFull;
		else if(oActiveHead == ZombieTorso) nHeadDist = nHeight_Head_onTorso;
		vHeadPosition.x = oActiveHeadTransform.position.x;
		vHeadPosition.y = oActiveHeadTransform.position.y + nHeadDist;
		vHeadPosition.z = 0;
		Zombiebtn_HeadTransform.position = vHeadPosition;
	}
	
	private void Follow_torso()
	{
		float nTorsoDist = nHeight_Torso_onGround;
		// The torso button sits 1.5 above the whole body, or 0.7 above a detached torso.
		if(oActiveTorso == ZombieFull) nTorsoDist = nHeight_Torso_onFull; 
		vTorsoPosition.x = oActiveTorsoTransform.position.x;
		vTorsoPosition.y = oActiveTorsoTransform.position.y + nTorsoDist;
		vTorsoPosition.z = 0; 
		Zombiebtn_TorsoTransform.position = vTorsoPosition;
	}
	
	private void Follow_legs()
	{
		// The legs button always uses the same 0.6 offset, whether the carrier is the whole body
		// or the separate legs.
		float nLegsDist = nHeight_Legs_onGround;
		vLegsPosition.x = oActiveLegsTransform.position.x;
		vLegsPosition.y = oActiveLegsTransform.position.y + nLegsDist;
		vLegsPosition.z = 0;
		Zombiebtn_LegsTransform.position = vLegsPosition;
	}
	
	
	
	/***** ACTION *******/
	
	
	private void AnalyseAction()
	{
		// Clearing the direction first keeps an earlier drag's direction from carrying over. When
		// head and legs are both attached, no detection runs and the selection stays as it is. In
		// every other state all three detections run, and at most one can match, because each
		// needs the press and release on its own button.
		sThrowOrientation = null;
		if(bLegAttach)
		{
			if(!bHeadAttach) 
			{ 
				select_head_detection();
				select_torso_detection();
				select_legs_detection();
			}
		}
		
		else 
		{
			if(bHeadAttach)
			{
				select_head_detection();
				select_torso_detection();
				select_legs_detection();
			}
			
			else 
			{
				//ON TORSO : each props are here ok
				select_head_detection();
				select_torso_detection();
				select_legs_detection();
			}
		}
		
		revertBlendPosition();
		oSelectedPartDown = null;
		oSelectedPartUp = null;
	}
	
	
	private void select_head_detection()
	{
		// While the head is attached, a click on its button selects its carrier through
		// select_torso; otherwise it selects the separate head.
		if(oSelectedPartDown == Zombiebtn_Head && oSelectedPartUp == Zombiebtn_Head)
		{	
			if(bHeadAttach) select_torso();
			else select_head();
		}
	}
	
	private void select_torso_detection()
	{
		if(oSelectedPartDown == Zombiebtn_Torso && oSelectedPartUp == Zombiebtn_Torso)
		{
			select_torso();
		}
	}
	
	private void select_legs_detection()
	{
		if(oSelectedPartDown == Zombiebtn_Legs && oSelectedPartUp == Zombiebtn_Legs)
		{
			// Attached legs likewise select the whole body through select_torso; detached legs
			// select themselves.
			if(bLegAttach) select_torso();
			else select_legs();
		}
	}
	
	
	
	private bool LegHaveSpace()
	{
		bool bSpace = true;
		
		// Casts from 0.5 above the legs carrier straight up for 2.6 units, covering 0.5 to 3.1
		// above its origin, using 3D physics. Any hit not tagged "Player" means no room; with no
		// hits the result is true.
		Ray ray = new Ray( new Vector3(oActiveLegsTransform.position.x, oActiveLegsTransform.position.y + .5f, oActiveLegsTransform.position.z), Vector3.up);
		RaycastHit[] hits = Physics.RaycastAll(ray, 2.6f);
		foreach (var hit in hits)
		{
			if (hit.collider.gameObject.tag != "Player")
			{
				bSpace = false;
   			}
		}
		
		return bSpace;
	}
	
	
	private bool closeBy(GameObject oPart1, GameObject oPart2, Transform oTPart1, Transform oTPart2)
	{
		bool bResult = true;
		// Both objects must be active. The distance is measured in 2D because conversion to
		// Vector2 drops z. Example: with a limit of 1.5, (0,0,0) and (0.9,1.2,5) are exactly 1.5
		// apart, so they still count as close.
		if(!oPart1.active || !oPart2.active)
		{
			bResult = false;
		}
		if(Vector2.Distance(oTPart1.position, oTPart2.position) > nDistanceToMerge) { bResult = false; }
		return bResult;
	}
	
	private void revertBlendPosition()
	{
		// Only nonzero blends are reset and sent to the animator. The head blend goes to the whole
		// body or the torso, depending on which carries the head.
		if(nBlendHead!=0)
		{	
			nBlendHead = 0; 
			if(oActiveHead == ZombieFull) ZombieFull_scriptRef.AnimBlend_Head(nBlendHead);
			else ZombieTorso_scriptRef.AnimBlend_Head(nBlendHead);
		}
		if(nBlendTorso!=0) 	
		{	
			nBlendTorso = 0; 
			ZombieFull_scriptRef.AnimBlend_Torso(nBlendTorso);
		}
		if(nBlendLegs!=0)  	
		{	
			nBlendLegs = 0; 
			ZombieFull_scriptRef.AnimBlend_Legs(nBlendLegs);
		}
	}
	
	
	public void revertLinkerBtn()
	{
		// Hides every split and reconnect linker without any tutorial check, and clears the
		// selector flag so the next click opens it again.
		bLinkerLegsShown = false;
		bLinkerHeadShown = false;
		ZombieTorso_scriptRef.PresentLinker_Legs(false);
		ZombieTorso_scriptRef.PresentLinker_Head(false);
		ZombieTorso_scriptRef.PresentLinker_Reconnect(false);
		ZombieFull_scriptRef.PresentLinker_Head(false);
		ZombieFull_scriptRef.PresentLinker_Leg(false);
		ZombieFull_scriptRef.PresentLinker_Reconnect(false);
		ZombieFull_scriptRef.PresentLinker_Torso(false);
		ZombieHead_scriptRef.PresentLinker_Reconnect(false);
		ZombieLegs_scriptRef.PresentLinker_Reconnect(false);
		
		isSelectorIsShow = false;
	}
	
	
	public void RemoveLinker()
	{
		// Hides only the split linkers, and only if the tutorial allows. Otherwise the selector
		// flag stays set and the next click calls this again.
		if(DynamicTutorialManager.Instance.canRemoveLinker())
		{
			bLinkerLegsShown = false;
			bLinkerHeadShown = false;
			ZombieTorso_scriptRef.PresentLinker_Legs(false);
			ZombieTorso_scriptRef.PresentLinker_Head(false);
			ZombieFull_scriptRef.PresentLinker_Head(false);
			ZombieFull_scriptRef.PresentLinker_Leg(false);
			ZombieFull_scriptRef.PresentLinker_Torso(false);
			
			isSelectorIsShow = false;
		}
	}
	
	//USED BY TUTORIAL
	public void SelectHead()
	{
		// select_head repeats this death check.
		if(!bIsDead)
		{
			select_head();
		}
	}
	
	private void select_head()
	{
		if(!bIsDead && DynamicTutorialManager.Instance.canSelectHead())
		{
			revertLinkerBtn();
			
			// Each attachment combination picks one body: whole body when both parts are attached,
			// separate head when only the legs are attached, detached torso when only the head is
			// attached, and separate head when neither is.
			if(bLegAttach)
			{
				if(bHeadAttach)
				{
					ZombieFull_scriptRef.SelectPart(true);
					ZombieTorso_scriptRef.SelectPart(false);
					ZombieLegs_scriptRef.SelectPart(false);
					ZombieHead_scriptRef.SelectPart(false);
				}
				else
				{
					ZombieFull_scriptRef.SelectPart(false);
					ZombieTorso_scriptRef.SelectPart(false);
					ZombieLegs_scriptRef.SelectPart(false);
					ZombieHead_scriptRef.SelectPart(true);
				}
			}
			else
			{
				if(bHeadAttach)
				{
					ZombieFull_scriptRef.SelectPart(false);
					ZombieTorso_scriptRef.SelectPart(true);
					ZombieLegs_scriptRef.SelectPart(false);
					ZombieHead_scriptRef.SelectPart(false);
				}
				else  {
					ZombieFull_scriptRef.SelectPart(false);
					ZombieTorso_scriptRef.SelectPart(false);
					ZombieLegs_scriptRef.SelectPart(false);
					ZombieHead_scriptRef.SelectPart(true);
				}
			}
		}
	}
	
	
	//USED BY TUTORIAL
	public void SelectTorso()
	{
		select_torso();
	}
	
	
	private void select_torso()
	{
		if(!bIsDead && DynamicTutorialManager.Instance.canSelectTorso())
		{
			DynamicTutorialManager.Instance.receiveMessage(3);
			// Linkers are cleared only when the carrier is not already selected, so reselecting
			// the selected carrier leaves an open popup alone.
			if(!ZombieTorso_scriptRef.bIsSelected && !ZombieFull_scriptRef.bIsSelected)
			{
				revertLinkerBtn();
			}

			
			ZombieLegs_scriptRef.SelectPart(false);
			ZombieHead_scriptRef.SelectPart(false);
			
			// The separate head and legs are always deselected. The whole body is selected when
			// the legs are attached, otherwise the detached torso.
			if(bLegAttach)
			{
				ZombieFull_scriptRef.SelectPart(true);
				ZombieTorso_scriptRef.SelectPart(false);}
			else 		
			{	
				ZombieTorso_scriptRef.SelectPart(true);
				ZombieFull_scriptRef.SelectPart(false);}
		}
	}
	//USED BY TUTORIAL
	public void SelectLegs()
	{
		select_legs();
	}
	
	
	
	private void select_legs()
	{
		if(!bIsDead && DynamicTutorialManager.Instance.canSelectLegs())
		{
			// Same pattern as select_torso: attached legs select the whole body, and detached legs
			// select themselves.
			if(!ZombieLegs_scriptRef.bIsSelected && !ZombieFull_scriptRef.bIsSelected)
			{
				revertLinkerBtn();
			}
			
			ZombieTorso_scriptRef.SelectPart(false);
			ZombieHead_scriptRef.SelectPart(false);
			
			if(bLegAttach)
				{
					ZombieFull_scriptRef.SelectPart(true);
					ZombieLegs_scriptRef.SelectPart(false);
				}
			else 
				{
					ZombieLegs_scriptRef.SelectPart(true);
					ZombieFull_scriptRef.SelectPart(false);
				}
		}
	}
	
	
	
	
	private void link_head()
	{
		if(!bIsDead)
		{
		DynamicTutorialManager.Instance.receiveMessage(9);
		// Clears all popups, deactivates the separate head, then shows the head on its new carrier
		// and selects that carrier.
		revertLinkerBtn();
		
		if(bLinkerHeadShown)
		{
			bLinkerHeadShown = false;
			if(oActiveTorso == ZombieFull)
				ZombieFull_scriptRef.PresentLinker_Reconnect(false);
			else
				ZombieTorso_scriptRef.PresentLinker_Reconnect(false);
		}
			
			
		oFirstClickSelectedPart = null;
		bHeadAttach = true;
		ZombieHead_scriptRef.Activate(false);
		ZombieHead_scriptRef.SelectPart(false);
		ZombieFull_scriptRef.SelectPart(false);
		ZombieTorso_scriptRef.SelectPart(false);
		
		// The carrier is the whole body when the legs are attached, otherwise the detached torso.
		// The particle effect is placed at the matching head height.
		if(bLegAttach)
		{
			oActiveHead = ZombieFull;
			oActiveHeadTransform = ZombieFull.transform;
			ZombieFull_scriptRef.ShowHead(true);
			ZombieFull_scriptRef.SelectPart(true);
			oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieFull_scriptRef.mRefGO,  new Vector3(0,1,0), nHeight_Head_onFull);
		}
		else
		{
			oActiveHead = ZombieTorso;
			oActiveHeadTransform = ZombieTorso.transform;
			ZombieTorso_scriptRef.ShowHead(true);
			ZombieTorso_scriptRef.SelectPart(true);
			oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieTorso_scriptRef.mRefGO,  new Vector3(0,1,0), nHeight_Head_onTorso);
		}
			
		ZombieLegs_scriptRef.SelectPart(false);
		
		// Assembled is called only when this join completes the whole body.
		if(IsFull)
		{
			ZombieFull_scriptRef.Assembled();
		}
		
		//SOUND
		if(AudioManager.Instance) AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ZOMB_ATTACH, Vector3.zero,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	private void link_legs()
	{
		if(!bIsDead)
		{
		
		DynamicTutorialManager.Instance.receiveMessage(9);
		
		if(bLinkerLegsShown)
		{
			bLinkerLegsShown = false;
			ZombieTorso_scriptRef.PresentLinker_Legs(false);
		}
		
		// The whole body takes over from the torso and legs, and all three carriers except a
		// separate head point back at it.
		oFirstClickSelectedPart = null;
		bLegAttach = true;
		ZombieLegs_scriptRef.Activate(false);
		ZombieTorso_scriptRef.Activate(false);
		ZombieFull_scriptRef.Activate(true);

		oActiveTorso = ZombieFull;
		oActiveTorsoTransform = ZombieFull.transform;
		oActiveLegs = ZombieFull;
		oActiveLegsTransform = ZombieFull.transform;

		if(bHeadAttach)
		{
			oActiveHead = ZombieFull;
			oActiveHeadTransform = ZombieFull.transform;
			ZombieFull_scriptRef.ShowHead(true);
		}
		else
		{
			ZombieFull_scriptRef.ShowHead(false);
		}
		
		// With nAddedY equal to the baseline, the offset is 0.3 minus 0.3, which is 0, so the
		// whole body lands exactly on the legs' position.
		SetPartInPlace(ZombieFull_scriptRef, ZombieLegs_scriptRef, nHeight_Head_onGround);
		
		ZombieFull_scriptRef.SelectPart(true);
		ZombieTorso_scriptRef.SelectPart(false);
		ZombieLegs_scriptRef.SelectPart(false);
		ZombieHead_scriptRef.SelectPart(false);
		
		if(IsFull)
		{
			ZombieFull_scriptRef.Assembled();
		}
		oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieLegs_scriptRef.mRefGO, new Vector3(0,-1,0),  nHeight_Torso_onFull);
	
		//SOUND
		if(AudioManager.Instance) AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ZOMB_ATTACH, Vector3.zero,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
		
	
	private void delink_head()
	{
		if(!bIsDead)
		{
		DynamicTutorialManager.Instance.receiveMessage(2);
		// The head becomes its own body, and only it ends up selected. It is then thrown in the
		// last recorded direction.
		revertLinkerBtn();
		
		oFirstClickSelectedPart = null;
		
		bHeadAttach = false;
		ZombieHead_scriptRef.Activate(true);
	
		ZombieHead_scriptRef.ReconnectLinker_Follow();
		oActiveHead = ZombieHead;
		oActiveHeadTransform = ZombieHead.transform;
		
		if(bLegAttach)
		{
			ZombieFull_scriptRef.ShowHead(false);
			// Placed 1.8 above the whole body (2.1 minus 0.3), or 0.8 above a detached torso (1.1
			// minus 0.3).
			SetPartInPlace(ZombieHead_scriptRef, ZombieFull_scriptRef, nHeight_Head_onFull);
			
			Debug.Log("ZombieFull_scriptRef.sSideFace : "+ZombieFull_scriptRef.sSideFace);
			// The particle's x offset is -4 when the carrier faces left and +4 otherwise.
			if(ZombieFull_scriptRef.sSideFace ==ZombieCtrlBase.sFaceLeft)
				oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieFull_scriptRef.mRefGO,  new Vector3(-4,1,0), nHeight_Head_onFull);
			else
				oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieFull_scriptRef.mRefGO,  new Vector3(4,1,0), nHeight_Head_onFull);
		}
		else
		{
			ZombieTorso_scriptRef.ShowHead(false);
			SetPartInPlace(ZombieHead_scriptRef, ZombieTorso_scriptRef, nHeight_Head_onTorso);
			
			if(ZombieTorso_scriptRef.sSideFace ==ZombieCtrlBase.sFaceLeft)
				oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieTorso_scriptRef.mRefGO,  new Vector3(-4,1,0), nHeight_Head_onTorso);
			else
				oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieTorso_scriptRef.mRefGO,  new Vector3(4,1,0), nHeight_Head_onTorso);
		}
			
		ZombieFull_scriptRef.SelectPart(false);
		ZombieTorso_scriptRef.SelectPart(false);
		ZombieLegs_scriptRef.SelectPart(false);
		ZombieHead_scriptRef.SelectPart(true);
		
		bJustDelink = true;
		nTimeDelink = 0;
		ZombieHead_scriptRef.throwPart(sThrowOrientation);
		
		
		//SOUND
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlayRandom(AudioManager.SoundID.VO_ZOMBIE_DISMEMBER, Vector3.zero,	AudioManager.SoundCategories.VO_ZOMBIE);
		}
		}
	}
		
	
	private void delink_torso()
	{
		if(!bIsDead)
		{
		DynamicTutorialManager.Instance.receiveMessage(2);
		
		revertLinkerBtn();
		oFirstClickSelectedPart = null;
		// Splits the whole body into the torso and legs. The torso goes 1.2 above the whole body's
		// origin and the legs exactly onto it.
		bLegAttach = false;
		
		oActiveTorso = ZombieTorso;
		oActiveTorsoTransform = ZombieTorso.transform;
		
		oActiveLegs = ZombieLegs;
		oActiveLegsTransform = ZombieLegs.transform;
		
		ZombieFull_scriptRef.Activate(false);
		ZombieTorso_scriptRef.Activate(true);
		ZombieLegs_scriptRef.Activate(true);
		
		ZombieTorso_scriptRef.ReconnectLinker_Follow();
		ZombieLegs_scriptRef.ReconnectLinker_Follow();
		
		SetPartInPlace(ZombieTorso_scriptRef, ZombieFull_scriptRef, nHeight_Torso_onFull);
		SetPartInPlace(ZombieLegs_scriptRef, ZombieFull_scriptRef, nHeight_Head_onGround);
		
		// An attached head stays on the detached torso; a separate head keeps its own carrier.
		if(bHeadAttach)
		{
			oActiveHead = ZombieTorso;
			oActiveHeadTransform = ZombieTorso.transform;
			ZombieTorso_scriptRef.ShowHead(true);
		}
		else
		{
			oActiveHead = ZombieHead;
			oActiveHeadTransform = ZombieHead.transform;
			ZombieTorso_scriptRef.ShowHead(false);
		}
			
		ZombieLegs_scriptRef.SelectPart(false);
		ZombieHead_scriptRef.SelectPart(false);
		ZombieFull_scriptRef.SelectPart(false);
		ZombieTorso_scriptRef.SelectPart(true);
		
		bJustDelink = true;
		nTimeDelink = 0;
		
		// Unlike delink_legs, this throws only the torso, plays its detach animation, and leaves
		// the torso selected.
		ZombieTorso_scriptRef.throwPart(sThrowOrientation);
		ZombieTorso_scriptRef.DetachAnim();
		
		oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieLegs_scriptRef.mRefGO, new Vector3(0,2,0),  nHeight_Torso_onFull);
		
		
		
		//SOUND
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ZOMB_SELECT, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			AudioManager.Instance.PlayRandom(AudioManager.SoundID.VO_ZOMBIE_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
		}
		}
	}
	
	
	private void delink_legs()
	{
		if(!bIsDead)
		{
		DynamicTutorialManager.Instance.receiveMessage(2);
		
		revertLinkerBtn();
		oFirstClickSelectedPart = null;
		// Same split as delink_torso, but the legs end up selected and both pieces are thrown,
		// with no detach animation.
		bLegAttach = false;
		
		ZombieFull_scriptRef.Activate(false);
		ZombieTorso_scriptRef.Activate(true);
		ZombieLegs_scriptRef.Activate(true);
		
		oActiveTorso = ZombieTorso;
		oActiveTorsoTransform = ZombieTorso.transform;
		
		oActiveLegs = ZombieLegs;
		oActiveLegsTransform = ZombieLegs.transform;
		
		SetPartInPlace(ZombieTorso_scriptRef, ZombieFull_scriptRef, nHeight_Torso_onFull);
		SetPartInPlace(ZombieLegs_scriptRef, ZombieFull_scriptRef, nHeight_Head_onGround);
		
		if(bHeadAttach)
		{
			oActiveHead = ZombieTorso;
			oActiveHeadTransform = ZombieTorso.transform;
			ZombieTorso_scriptRef.ShowHead(true);
		}
		else
		{
			oActiveHead = ZombieHead;
			oActiveHeadTransform = ZombieHead.transform;
			ZombieTorso_scriptRef.ShowHead(false);
		}
			
		ZombieHead_scriptRef.SelectPart(false);
		ZombieTorso_scriptRef.SelectPart(false);
		ZombieFull_scriptRef.SelectPart(false);
		ZombieLegs_scriptRef.SelectPart(true);
		
		bJustDelink = true;
		nTimeDelink = 0;
		
		ZombieLegs_scriptRef.throwPart(sThrowOrientation);
		ZombieTorso_scriptRef.throwPart(sThrowOrientation);
		
		oParticleInstance.setParticle(oParticleInstance.getDissassemble(), ZombieLegs_scriptRef.mRefGO, new Vector3(0,2,0),  nHeight_Torso_onFull);
		
		
		//SOUND
		if(AudioManager.Instance)
		{
			AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			AudioManager.Instance.PlayRandomVO(AudioManager.SoundID.VO_ZOMBIE_DISMEMBER, Vector3.zero,	AudioManager.SoundCategories.VO_ZOMBIE);
		}
		}
	}
	
	
	
	
	
	private void SetPartInPlace(ZombieCtrlBase oPart_to_place, ZombieCtrlBase oPart_to_get, float nAddedY)
	{
		// Copies the reference position and raises y by nAddedY minus the 0.3 baseline; x and z
		// are copied unchanged. Example: the whole body at y=2 with nAddedY 1.5 puts the torso at
		// y 3.2.
		vSetPartPosition = oPart_to_get.mRefTr.position;
		vSetPartPosition.y += nAddedY - nHeight_Head_onGround;
		
		oPart_to_place.mRefTr.position = vSetPartPosition;
	}
	
	
	public void setLinkerHead()
	{
		// Splits the head off if it is attached; otherwise it just selects the separate head.
		if(bHeadAttach) 	delink_head();
		else
		{
			ZombieHead_scriptRef.SelectPart(true);
			ZombieTorso_scriptRef.SelectPart(false);
			ZombieFull_scriptRef.SelectPart(false);
			ZombieLegs_scriptRef.SelectPart(false);
		}
	}
	
	public void setLinkerLegs()
	{
		
		// Splits the legs off if they are attached; otherwise it selects the separate legs.
		if(bLegAttach) 	delink_legs();
		else
		{
			ZombieHead_scriptRef.SelectPart(false);
			ZombieTorso_scriptRef.SelectPart(false);
			ZombieFull_scriptRef.SelectPart(false);
			ZombieLegs_scriptRef.SelectPart(true);
		}
	}
	
	public void setLinkerTorso()
	{
		// Splits at the torso while the legs are attached; otherwise it selects the detached
		// torso.
		if(bLegAttach) 
		{
			delink_torso();
		}
		else
		{
			ZombieHead_scriptRef.SelectPart(false);
			ZombieTorso_scriptRef.SelectPart(true);
			ZombieFull_scriptRef.SelectPart(false);
			ZombieLegs_scriptRef.SelectPart(false);
		}
	}
	
	
	public void setLinkerTorsoSelect()
	{
		// Selects the body that currently carries the torso, without splitting anything.
		if(bLegAttach)
		{
			ZombieHead_scriptRef.SelectPart(false);
			ZombieTorso_scriptRef.SelectPart(false);
			ZombieFull_scriptRef.SelectPart(true);
			ZombieLegs_scriptRef.SelectPart(false);
		}
		else
		{
			ZombieHead_scriptRef.SelectPart(false);
			ZombieTorso_scriptRef.SelectPart(true);
			ZombieFull_scriptRef.SelectPart(false);
			ZombieLegs_scriptRef.SelectPart(false);
		}
	}
	
	
	public void setLinkReconnect()
	{
		// Closes every popup first, then tries joins in priority order for the selected body. A
		// torso tries the head before the legs, and tries the legs only if the head is not linked.
		// Legs join only while not jumping. A head tries the torso whenever the torso is active,
		// and tries the whole body only when the torso is inactive.
		revertLinkerBtn();
		
		if(ZombieFull_scriptRef.bIsSelected) 			//on full
		{
			if(ZombieHead_scriptRef.bIsActive && closeBy(ZombieFull_scriptRef.mRefGO, ZombieHead_scriptRef.mRefGO, ZombieFull_scriptRef.mRefTr, ZombieHead_scriptRef.mRefTr))
			{
				link_head();
			}
		}
	
		else if(ZombieTorso_scriptRef.bIsSelected)  //on torso
		{
			if(ZombieHead_scriptRef.bIsActive)
			{
				if(closeBy(ZombieTorso_scriptRef.mRefGO, ZombieHead_scriptRef.mRefGO, ZombieTorso_scriptRef.mRefTr, ZombieHead_scriptRef.mRefTr))
				{
					link_head();
				}
				else if(ZombieLegs_scriptRef.bIsActive && closeBy(ZombieTorso_scriptRef.mRefGO, ZombieLegs_scriptRef.mRefGO, ZombieTorso_scriptRef.mRefTr, ZombieLegs_scriptRef.mRefTr))
				{
					link_legs();
				}
			}
			else 
			{
				if(ZombieLegs_scriptRef.bIsActive && closeBy(ZombieTorso_scriptRef.mRefGO, ZombieLegs_scriptRef.mRefGO, ZombieTorso_scriptRef.mRefTr, ZombieLegs_scriptRef.mRefTr))
				{
					link_legs();
				}
			}
				
		}
			
		else if(ZombieLegs_scriptRef.bIsSelected)  
		{
			if(ZombieTorso_scriptRef.bIsActive && closeBy(ZombieLegs_scriptRef.mRefGO, ZombieTorso_scriptRef.mRefGO, ZombieLegs_scriptRef.mRefTr, ZombieTorso_scriptRef.mRefTr) && !ZombieLegs_scriptRef.bIsJumping)
			{
				link_legs();
			}
		}
			
		else if(ZombieHead_scriptRef.bIsSelected)  
		{
			if(ZombieTorso_scriptRef.bIsActive)
			{
				if(closeBy(ZombieHead_scriptRef.mRefGO, ZombieTorso_scriptRef.mRefGO, ZombieHead_scriptRef.mRefTr, ZombieTorso_scriptRef.mRefTr))
				{
					link_head();
				}
			}
			else if(ZombieFull_scriptRef.bIsActive && closeBy(ZombieHead_scriptRef.mRefGO, ZombieFull_scriptRef.mRefGO, ZombieHead_scriptRef.mRefTr, ZombieFull_scriptRef.mRefTr))
			{
				link_head();
			}
		}
	}
	
	
	
	/// <summary>
	/// Static handle set in Awake.
	/// </summary>
	public static CharacterSwitcher Instance { get { return oInstance; } }
	public AimingCtrl Aim  { get { return oAimInstance; } }
	
	
	public void SetIdle()
	{
		// Forces each controller that is present into idle, then disables it. The head controller
		// is disabled without being forced idle.
		if(ZombieFull_scriptRef ) 
		{ 
			ZombieFull_scriptRef.ForceIdle();
		}
		ZombieFull_scriptRef.enabled = false;
		ZombieHead_scriptRef.enabled = false;
		
		if(ZombieTorso_scriptRef ) 
		{ 
			ZombieTorso_scriptRef.ForceIdle();
		}
		ZombieTorso_scriptRef.enabled = false;
		

		if(ZombieLegs_scriptRef ) 
		{ 
			ZombieLegs_scriptRef.ForceIdle();
		}
		ZombieLegs_scriptRef.enabled = false;
	}
	
	public ParticleGenerator ParticleGen  { get { return oParticleInstance; } }
	
	
	public bool IsFull
	{
		get
		{
			bool bFull = false;
			// True only when both the head and the legs are attached.
			if(		 bLegAttach && bHeadAttach	)
			{
					bFull  = true; 
			}
			return bFull;
		}
	}
	
	public void setLinkMouseDown(bool bMouse)
	{
		// Lets linker controls mark a press so that releases and clickAccess ignore it.
		bMouseIsDownOnLink = bMouse;
	}
	
	
	public GameObject getActiveHead()
	{
		return oActiveHead;
	}
	
	public GameObject getActiveTorso()
	{
		return oActiveTorso;
	}
	
	public GameObject getActiveLegs()
	{
		return oActiveLegs;
	}
	
	public GameObject getActivePart()
	{
		// Checks head, torso, legs and whole body in that order. A selected whole body returns
		// oActiveTorso, which select_torso and select_legs set only while it is the whole body.
		// The result is null if nothing is selected.
		GameObject oPart = null;
		if(ZombieHead_scriptRef.bIsSelected)
		{
			oPart = oActiveHead;
		}
		else if(ZombieTorso_scriptRef.bIsSelected)
		{
			oPart = oActiveTorso;
		}
		else if(ZombieLegs_scriptRef.bIsSelected)
		{
			oPart = oActiveLegs;
		}
		else if(ZombieFull_scriptRef.bIsSelected)
		{
			oPart = oActiveTorso;
		}
		return oPart;
	}
	
	public ZombieCtrlBase getActiveZombie()
	{
		// Same priority as getActivePart, but returns the controller script; null if nothing is
		// selected.
		ZombieCtrlBase oZomb = null;
		if(ZombieHead_scriptRef.bIsSelected)
		{
			oZomb = ZombieHead_scriptRef;
		}
		else if(ZombieTorso_scriptRef.bIsSelected)
		{
			oZomb = ZombieTorso_scriptRef;
		}
		else if(ZombieLegs_scriptRef.bIsSelected)
		{
			oZomb = ZombieLegs_scriptRef;
		}
		else if(ZombieFull_scriptRef.bIsSelected)
		{
			oZomb = ZombieFull_scriptRef;
		}
		return oZomb;
	}
	
	
	public bool clickAccess()
	{
		// Returns false while a press on a button or a linker is still held.
		bool bAccess = true;
		if(bMouseIsDown) bAccess = false;
		if(bMouseIsDownOnLink) bAccess = false;

		return bAccess;
	}
	
	private void playPopUpLinkerSnd()
	{
		// Plays the popup sound once, then stays quiet until CheckReconnect clears the flag.
		if(AudioManager.Instance && !bLinkerPopUpSndPlayed)
		{
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_HUDIN,AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
			bLinkerPopUpSndPlayed = true;
		}
	}
}

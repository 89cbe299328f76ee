/*
 * Shows a horizontally swipeable set of tutorial pages with one selector dot per page.
 * ShowTutorial clones every page, dot, background and back button under a container built in
 * Awake, picks a starting page from the help type, and wires input events to MouseDown, MouseUp,
 * MouseOut and HideTutorial. While shown, Update either drags the page strip with the pointer or
 * eases it toward the target page, and GetNearestIndex tracks which page is centred so its dot can
 * be lit. Releasing the pointer makes that page the new target, and HideTutorial or
 * ForceKillTutorial destroys the clones.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Handle the page to show in tutorial
/// </summary>
public class TutorialManager : MonoBehaviour {

	/**
	 * Member
	 */
	
	// Object
	public Camera 					hudCamera;
	
	// TutorialEvent
	private bool					bMouseIsDown;
	
	// GameObject and hierarchy
	public List<GameObject>			mPageList;
	/// <summary>
	/// Prefab cloned once per page; it must carry a StyleSheet, whose left margin spaces the dots,
	/// and a TutorialSelectorDot.
	/// </summary>
	public GameObject 				mDotSelector;
	public GameObject 				mTutoBG;
	public GameObject 				mBackBtn;
	
	/// <summary>
	/// Clone of mTutoBG that receives the press and release events and, in single-page mode, the
	/// tap that closes the tutorial.
	/// </summary>
	private GameObject 				mActiveBG;
	private GameObject 				mContainerTuto;
	private GameObject 				mContainerPanels;
	
	/// <summary>
	/// Transform of containerPanels, the only object moved when scrolling; its world x is kept
	/// between 0 and minus the last page's local x.
	/// </summary>
	private Transform 				mContainerTransform;
	private GameObject 				mActiveBack;
		
	// Tutorial
	// Handle for dragging tutorial GameObject
	private bool					bTutoShow;
	/// <summary>
	/// World position each page clone starts from before being shifted along its x axis.
	/// </summary>
	private Vector3					positionToPlace = new Vector3(0,0,15);
	private List<Transform> 		mActiveTuto;
	/// <summary>
	/// Kept in the same order as mActiveTuto, so index i in one list matches page i in the other.
	/// </summary>
	private List<TutorialSelectorDot> 		mActiveDotSelect;

	// Modificator for drag
	public float					mDistSelectionDot = 3;
	/// <summary>
	/// Spacing between page clones; the scroll range grows with it and with the page count.
	/// </summary>
	public float 					mDistTutoMessage = 65;
	/// <summary>
	/// Multiplier on pointer travel while dragging: a drag of 10 units moves the strip 15 at 1.5.
	/// </summary>
	public float 					mScrollSpeedMod = 1.5f;
	/// <summary>
	/// Divisor for easing: each frame the strip covers 1/mPanSpeed of the remaining gap to the
	/// target page.
	/// </summary>
	public float					mPanSpeed = 20;
	
	// Swipe And Displacement
	private int 					mOldIndex;
	/// <summary>
	/// mCurrentIndex is the page nearest x = 0, mCurrentTargetIndex the page the strip eases
	/// toward, and mOldIndex the page whose dot is lit.
	/// </summary>
	private int 					mCurrentIndex;
	private int 					mCurrentTargetIndex;
	
	private bool					bIsScrolling;
	/// <summary>
	/// False in single-page mode, where dragging, dots and the back button are disabled.
	/// </summary>
	private bool					bOtherVisible	= true;
	
	private Vector3					vAnchorPoint;
	private Vector3					vMousePoint;
	private Vector3					vLastPosition;
	private Vector3					vTempPos;
	
	// Singleton
	private static TutorialManager 	instance;
	
	/**
	 * Unity method
	 */
	
	void Awake()
	{
		// Singleton
		instance = this;
		
		// Initialize
		bIsScrolling = false;
		bTutoShow = false;
		mCurrentIndex = 0;
		mCurrentTargetIndex = 0;
		mOldIndex = 0;
		vTempPos = Vector3.zero;
		
		// Prepare game hierarchy
		mContainerTuto = new GameObject( "container" );
		// Background, back button and dots hang on container and stay put, while pages hang on
		// containerPanels and scroll with it.
		mContainerTuto.transform.parent = transform;
		mContainerPanels = new GameObject( "containerPanels" );
		mContainerTransform = mContainerPanels.transform;
		mContainerTransform.parent = mContainerTuto.transform;
	}
	
	// Use this for initialization
	void Start ()
	{
		if( HudManager.Instance )
		{
			// ShowTutorial later replaces this camera with the one passed to it.
			hudCamera = HudManager.Instance.HudCamera;
		}
		else
		{
			hudCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (bTutoShow)
		{		
			// Both branches refresh the nearest index without changing the target, so the lit dot
			// follows the strip; only a release or ShowTutorial sets the target.
			if( !bIsScrolling )
			{
				PantoPosition();
				GetNearestIndex( false );
			}
			else
			{
				FollowPosition();
				GetNearestIndex( false );
			}
		}
	}
	
	// OnDestroy
	void OnDestroy()
	{
		mPageList.Clear();

		if( mActiveTuto != null )
		{
			mActiveTuto.Clear();
		}
		if( mActiveDotSelect != null )
		{
			mActiveDotSelect.Clear();
		}
		
		instance 			= null;
		hudCamera 			= null;
		mPageList 			= null;
		mDotSelector 		= null;
		mTutoBG 			= null;
		mBackBtn 			= null;
		mActiveBG 			= null;
		mContainerTuto 		= null;
		mContainerPanels 	= null;
		mContainerTransform = null;
		mActiveBack 		= null;
		mActiveTuto 		= null;
		mActiveDotSelect 	= null;
	}
	
	/**
	 * Public Method
	 */
	
	/// <summary>
	/// Shows the tutorial.
	/// </summary>
	/// <param name='nStartingPage'>
	/// N starting page.
	/// </param>
	public void ShowTutorial( HudManager.HELP_TYPE nStartingPage, Camera oCam )
	{
		hudCamera = oCam;
		bOtherVisible = true;
		
		// The chosen index must be below mPageList.Count, since it indexes the page and dot lists
		// directly; Switch therefore needs at least five pages.
		switch( nStartingPage )
		{
			case HudManager.HELP_TYPE.none:
			default:
			{
				mCurrentTargetIndex = 0;
				break;
			}
			
			case HudManager.HELP_TYPE.Brain:
			{
				mCurrentTargetIndex = 0;
				break;
			}
			
			case HudManager.HELP_TYPE.Jump:
			{
				mCurrentTargetIndex = 1;
				break;
			}
			
			case HudManager.HELP_TYPE.Switch:
			{
				mCurrentTargetIndex = 4;
				break;
			}
			
			case HudManager.HELP_TYPE.Tutorial_Attach_detach:
			{
				mCurrentTargetIndex = 3;
				break;
			}
			
			
			case HudManager.HELP_TYPE.Tutorial_Move:
			{
				mCurrentTargetIndex = 2;
				// The only case that opens a single page instead of the swipeable strip.
				bOtherVisible = false;
				break;
			}
		} 
		
		bTutoShow = true;				

		mActiveBG = Instantiate( mTutoBG, Vector3.zero, Quaternion.identity ) as GameObject;
		mActiveBG.transform.parent = mContainerTuto.transform;

		
		// Delegate Event
		if( bOtherVisible )
		{
			// Drag input is wired only when several pages are visible.
			EventManager.Instance.AddEvent( mActiveBG, EventManager.InputType.ON_PRESS, this, "MouseDown", null, hudCamera );
			EventManager.Instance.AddEvent( mActiveBG, EventManager.InputType.ON_RELEASE, this, "MouseUp", null, hudCamera );
			EventManager.Instance.AddEvent( mActiveBG, EventManager.InputType.ON_RELEASE_OUTSIDE, this, "MouseOut", null, hudCamera );
		}
		

		
		// A back button exists only inside a level, and only when LevelEngine is present. Without
		// one, the single-page mode is still closed by a tap on the background.
		mActiveBack = null;
		if( LevelEngine.Instance )
		{
			mActiveBack = Instantiate( mBackBtn, Vector3.zero, Quaternion.identity ) as GameObject;
			mActiveBack.transform.parent = mContainerTuto.transform;
			
			if( bOtherVisible )
			{
				EventManager.Instance.AddEvent( mActiveBack, EventManager.InputType.ON_RELEASE, this, "HideTutorial", null, hudCamera );
			}
			else
			{
				EventManager.Instance.AddEvent( mActiveBG, EventManager.InputType.ON_RELEASE, this, "HideTutorial", null, hudCamera );
			}

			
		}
		else if( !bOtherVisible )
		{
			EventManager.Instance.AddEvent( mActiveBG, EventManager.InputType.ON_RELEASE, this, "HideTutorial", null, hudCamera );
		}
		
		mActiveTuto 		= new List<Transform>();
		mActiveDotSelect 	= new List<TutorialSelectorDot>();
			
		// Instantiate selectors and panels
		for( int i = 0 ; i < mPageList.Count ; i++ )
		{
			Transform tTutoTransf;
			TutorialSelectorDot tDotSelect;
            
			tTutoTransf		= ( Instantiate( mPageList[i], positionToPlace, Quaternion.identity ) as GameObject ).transform;
			// Set parent
			tTutoTransf.parent	= mContainerPanels.transform;
			// Set position
			tTutoTransf.Translate( i * mDistTutoMessage, 0, 0 );
			mActiveTuto.Add(tTutoTransf);
			
			Transform tempo;
			
			tempo			= ( Instantiate( mDotSelector, Vector3.zero, Quaternion.identity ) as GameObject ).transform;
			tempo.parent	= mContainerTuto.transform;
			// Integer halving centres the dots for an odd count: five pages with spacing 3 give
			// margins -6, -3, 0, 3, 6, while four pages give -6, -3, 0, 3.
			tempo.GetComponent<StyleSheet>().margin_left	=	( i - mPageList.Count / 2 ) * mDistSelectionDot;
			tDotSelect = tempo.GetComponent<TutorialSelectorDot>();
            
			mActiveDotSelect.Add( tDotSelect );
			
			// HACK RESOLUTION FOR OMFG TABLET NEXUS
			if (Screen.width == 480 && Screen.height == 320) {
				// Listed screen sizes override the StyleSheet compare height for both page and
				// dot; other sizes, apart from any 1280-wide screen, keep the prefab value.
				tTutoTransf.GetComponent<StyleSheet>().CompareHeightValue = 500.0f;
				tempo.GetComponent<StyleSheet>().CompareHeightValue = 400.0f;
			}
			else if ((Screen.width == 800 && Screen.height == 480) || (Screen.width == 854 && Screen.height == 480) || (Screen.width == 960 && Screen.height == 640))
			{
				tTutoTransf.GetComponent<StyleSheet>().CompareHeightValue = 600.0f;
				tempo.GetComponent<StyleSheet>().CompareHeightValue = 400.0f;
			}
			else if (Screen.width == 1024 && Screen.height == 768) {
				tTutoTransf.GetComponent<StyleSheet>().CompareHeightValue = 700.0f;
				tempo.GetComponent<StyleSheet>().CompareHeightValue = 400.0f;
			}
			else if (Screen.width == 1024 && Screen.height == 600) {
				tTutoTransf.GetComponent<StyleSheet>().CompareHeightValue = 700.0f;
				tempo.GetComponent<StyleSheet>().CompareHeightValue = 400.0f;
					}
			else if (Screen.width == 1280 ) {
				tTutoTransf.GetComponent<StyleSheet>().CompareHeightValue = 700.0f;
				tempo.GetComponent<StyleSheet>().CompareHeightValue = 400.0f;
			}
		}
		
		mActiveDotSelect[mCurrentTargetIndex].Active();

		// Shifts the strip by minus the target page's world x so that page lands at x = 0, then
		// clamps it to the scroll range like every other move.
		float fOffset =  mActiveTuto[mCurrentTargetIndex].position.x;
		vTempPos.x = mContainerTransform.position.x - fOffset;
		vTempPos.y = mContainerTransform.position.y;
		vTempPos.z = mContainerTransform.position.z;
		
		if( vTempPos.x > 0 )
		{
			vTempPos.x = 0;
		}
		
		if( vTempPos.x < mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1 )
		{
			vTempPos.x = mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1;
		}
		
		mContainerTransform.position = vTempPos;
		
		if( !bOtherVisible )
		{
			// Single-page mode hides every page except the target and every dot, and hides the
			// back button so only the background tap closes.
			for( int i = 0 ; i < mActiveTuto.Count ; ++i )
			{
				if( i != mCurrentTargetIndex )
				{
					mActiveTuto[ i ].gameObject.SetActiveRecursively( false );
				}
				mActiveDotSelect[ i ].gameObject.SetActiveRecursively( false );
			}
			if( mActiveBack )
			{
				mActiveBack.gameObject.SetActiveRecursively( false );
			}
		}
	}
	
	/// <summary>
	/// Hides the tutorial.
	/// </summary>
	public void HideTutorial()
	{
		bTutoShow = false;
		
		// Update HUD
		if( PauseMenu.Instance )
		{
			// Only this path restores the pause menu and plays a sound; ForceKillTutorial skips
			// both.
			PauseMenu.Instance.Show();	
		}

		// Destroy
		Destroy( mActiveBG );
		Destroy( mActiveBack );
		
		if( mActiveTuto != null )
		{
			for( int i = 0 ; i < mActiveTuto.Count ; i++ )
			{
				if( mActiveTuto[i] )
				{
					Destroy( mActiveTuto[i].gameObject );
				}
				
				if( mActiveDotSelect[i] )
				{
					// mRefGO is the dot's own GameObject, set in its Awake.
					Destroy( mActiveDotSelect[i].mRefGO );
				}
			}
		}
		
		if( AudioManager.Instance )
		{
			AudioManager.Instance.PlaySFX( AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS );
		}
	}
	
	public void ForceKillTutorial()
	{
		bTutoShow = false;
		
		// Destroy
		if( mActiveBG )
		{
			Destroy( mActiveBG );
		}
		
		if( mActiveBack )
		{
			Destroy( mActiveBack );
		}
		
		if( mActiveTuto != null )
		{
			for( int i = 0 ; i < mActiveTuto.Count ; i++ )
			{
				if( mActiveTuto[i] )
				{
					Destroy( mActiveTuto[i].gameObject );
				}
				
				if( mActiveDotSelect[i] )
				{
					Destroy( mActiveDotSelect[i].mRefGO );
				}
			}
		}
	}

	/**
	 * Internal Method
	 */
	
	// Mouse Event
	private void MouseDown()
	{
		if( bOtherVisible )
		{
			// Dragging is measured from this pointer position and container position, so
			// FollowPosition moves relative to where the press began.
			bIsScrolling = true;
			vAnchorPoint = ResourceManager.Instance.GetMousePosition();
			vLastPosition = mContainerTransform.position;
			
		}
	}
	
	// Mouse Event
	private void MouseUp()
	{
		bIsScrolling = false;
		// Retargeting to the nearest page makes Update ease the strip onto it after release.
		GetNearestIndex( true );
	}
	
	// Mouse Event
	private void MouseOut()
	{
		bIsScrolling = false;
		GetNearestIndex( true );
	}
	
	/// <summary>
	/// Drag the panels along with the mouse
	/// </summary>
	private void FollowPosition()
	{
		vMousePoint	= ResourceManager.Instance.GetMousePosition();
		// Only pointer travel along x counts; vertical drag is ignored.
		float fOffset =  ( vMousePoint.x - vAnchorPoint.x ) * mScrollSpeedMod;
		
		vTempPos.x = vLastPosition.x + fOffset;
		vTempPos.y = vLastPosition.y;
		vTempPos.z = vLastPosition.z;
		
		// Clamping at 0 keeps the first page from sliding right of centre, and at minus the last
		// page's local x keeps the last page from sliding left of it.
		if( vTempPos.x > 0 )
		{
			vTempPos.x = 0;
		}
		
		if( vTempPos.x < mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1 )
		{
			vTempPos.x = mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1;
		}
		
		mContainerTransform.position = vTempPos;
	}
	
	/// <summary>
	/// Pan the bigbang to the intended mCurrentIndex
	/// </summary>
	private void PantoPosition()
	{
		// Eases by a fraction of the target page's world x: at x = 40 and speed 20 the strip moves
		// 2 units left this frame, then 1.9 the next, approaching without overshooting.
		float a = mActiveTuto[ mCurrentTargetIndex ].position.x / mPanSpeed;
		vTempPos.x = mContainerTransform.position.x - a;
		vTempPos.y = mContainerTransform.position.y;
		vTempPos.z = mContainerTransform.position.z;

		if( vTempPos.x > 0 )
		{
			vTempPos.x = 0;
		}
		
		if( vTempPos.x < mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1 )
		{
			vTempPos.x = mActiveTuto[ mActiveTuto.Count - 1 ].localPosition.x * -1;
		}
		
		mContainerTransform.position = vTempPos;
	}
	
	/// <summary>
	/// Collect the mCurrentIndex to focus
	/// </summary>
	private void GetNearestIndex( bool bModifyTarget )
	{
		// Picks the page with the smallest absolute world x, keeping the first one on ties; pages
		// 12000 or more away are never chosen, and if none qualify nothing changes.
		float dist = 12000;
		int tempIndex = -1;
		
		for( int i = 0 ; i < mActiveTuto.Count ; ++i )
		{
			if( Mathf.Abs( mActiveTuto[ i ].position.x ) < dist )
			{
				dist = Mathf.Abs( mActiveTuto[ i ].position.x );
				tempIndex = i;
			}
		}
		
		if( tempIndex != -1 )
		{
			mCurrentIndex = tempIndex;
		
			// A change of nearest page plays a sound, clears the old dot and, unless in
			// single-page mode, lights the new one.
			if( mCurrentIndex != mOldIndex )
			{
				PlaySound();
				
				mActiveDotSelect[ mOldIndex ].Deactive();
				
				if( bOtherVisible )
				{
					mActiveDotSelect[ mCurrentIndex ].Active();
				}
				
				mOldIndex = mCurrentIndex;
			}
			
			if( bModifyTarget )
			{
				mCurrentTargetIndex = tempIndex;
			}
		}	
		
	}
	
	private void PlaySound()
	{
		if( AudioManager.Instance != null )
		{			
			AudioManager.Instance.PlaySFX( 	AudioManager.SoundID.SFX_ZOMB_JUMP, 
											Vector3.zero, 
											AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS );
		}
	}
	
	/**
	 * Getter and Setter
	 */
	
	// Get the instance
	public static TutorialManager Instance{
		// Last TutorialManager to run Awake, and null once it is destroyed.
		get {
			return instance;
		}
	}
	
	/// <summary>
	/// True from ShowTutorial until HideTutorial or ForceKillTutorial.
	/// </summary>
	public bool getTutoShow(){
		return bTutoShow;
	}
}

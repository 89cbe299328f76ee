/*
 * Lays out child panels in a horizontal row, lets the user drag the row with the mouse or a touch,
 * and eases it back so the panel nearest world x = 0 is centered. ForceStart or Initialize counts
 * the panels, finds them by number, places them at a fixed pitch, records the container x that
 * centers each one, and registers a release event that calls PanelSelect with the panel number.
 * After setup, each Update either follows the pointer while the button is held or eases toward the
 * target panel. It then recomputes the nearest panel and calls PlaySound and CurrentFocus when
 * that panel changes. Subclasses hook in by overriding PanelSelect, CurrentFocus, IsActivate and
 * PlaySound.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelManager : AbstractScreen {
	
	public enum Direction { LEFT, RIGHT };
		
	/// <summary>
	/// This gap is added to the container's x scale to give the pitch between panels; with scale 1
	/// and 5, the panels sit at x = 0, 6, 12.
	/// </summary>
	public float objectDistance = 5.0f;
	/// <summary>
	/// This gap is added to each dot's own x scale to space the page dots.
	/// </summary>
	public float dotDistance = 10.0f;
	/// <summary>
	/// Only ForceStart uses this as every panel's y; Initialize puts panels at y = 0.
	/// </summary>
	public float distY;
	public Camera oCamera;
	public Camera clickCamera;
	public bool isFix;
	
	public GameObject dot;
	public Transform dotContainer;
	
	
	protected GameObject[] aPanel;
	protected Transform[] aPanelTR;
	/// <summary>
	/// While true, Update returns before reading input, so there is no dragging, snapping or focus
	/// change.
	/// </summary>
	protected bool mb_isBlock = false;
	
	protected float speed = 0.0f;
	
	private Direction direction;
	
	private int numPanel = 0;
	protected int i;
	
	private Vector3 vPosition = new Vector3(0.0f,0.0f,0.0f);
	private Vector3 panelPosition;
	private Vector3 currentPosition = new Vector3(0.0f,0.0f,0.0f);
	/// <summary>
	/// For each slot, holds the container x that centers that panel. It stays null until a setup
	/// finds at least one panel, and Update and GoToZero test for that.
	/// </summary>
	private float[] aPanelPosition;
	private bool bIsIphone;
	private bool isDrag = false;
	
	private List<PackedSprite> dotList = new List<PackedSprite>();

	private SpriteText levelTxt;

	private float mf_transformScaleX;
	public bool bIsScrolling = false;
	private Vector3 vAnchorPoint;
	private Vector3 vMousePoint;
	private Vector3 vLastPosition;
	private Vector3 vTempPos;
	/// <summary>
	/// This starts at -1 so the first nearest-panel check always counts as a change and fires
	/// focus.
	/// </summary>
	private int mOldIndex;
	private int mCurrentIndex;
	/// <summary>
	/// PantoPosition eases toward this slot, and it is updated only on release.
	/// </summary>
	private int mCurrentTargetIndex;
	private bool mHaveScroll = false;
	public float mScrollSpeedMod = 1.5f;
	/// <summary>
	/// Horizontal pointer travel, in GetMousePosition units, below which a press counts as a tap
	/// rather than a scroll.
	/// </summary>
	private int mDistanceCallScroll = 20;
	private Transform mTransform;
	/// <summary>
	/// Each frame the container covers 1/mPanSpeed of the distance still left to the target.
	/// </summary>
	private float mPanSpeed = 6.0f;
	
	private bool bCanPlaySound = true;
	private bool isInitialise = false;
	
	private bool bIsHide = false;
	
	/// <summary>
	/// When isLevelSelection is true, panel numbers are offset by five per section, so section 2
	/// looks for Panel06 to Panel10. When false, it looks for Panel01 onward.
	/// </summary>
	public void ForceStart(bool isLevelSelection) {
		numPanel = 0;
		if(oCamera == null) {
			oCamera = Camera.main;
		}
		
		mTransform = transform;
		bIsScrolling = false;
		mCurrentIndex = 0;
		mCurrentTargetIndex = 0;
		mOldIndex = -1;
		vTempPos = Vector3.zero;
		
		CheckDevice();
		
		GetChildCount();
			
		if(numPanel != 0) {
			
			
			aPanelPosition = new float[numPanel];
			aPanel = new GameObject[numPanel];
			aPanelTR = new Transform[numPanel];
			
			// The field i is reused as the counter. Panel numbers start at 1, while array slots
			// are i-1.
			for(i = 1 ; i <= numPanel ; i++) {
				
				Transform goLevel;
				
				int panelNumber = i;
				if(isLevelSelection) {
					panelNumber = i+(Scenes.mi_currentSection-1)*5;
				}
				
				if(dot != null) {
					GameObject currentDot = Instantiate(dot,Vector3.zero,Quaternion.identity) as GameObject; 
					currentDot.transform.parent = dotContainer;
					dotList.Add(currentDot.GetComponent<PackedSprite>());
					
					panelPosition.x = 0.0f + (currentDot.transform.localScale.x + dotDistance) * (i-1);
					panelPosition.y = 0.0f;
					panelPosition.z = 0.0f;
					
					currentDot.transform.localPosition = panelPosition;
				} 
				
				// Numbers under 10 get a leading zero: 7 gives "Panel07" and 12 gives "Panel12".
				if(panelNumber < 10) {
					goLevel = transform.Find("Panel0"+panelNumber);
				} else {
					goLevel = transform.Find("Panel"+panelNumber);
				}
				// When a panel is not found, its slot in the three arrays stays null.
				if(goLevel == null) {
					Debug.Log("level selector fault");
				} else {	
					mf_transformScaleX = transform.localScale.x;
					// With scale 1 and objectDistance 5, panel 3 sits at x = 12, so
					// aPanelPosition[2] = -12.
					panelPosition.x = 0.0f + (transform.localScale.x+objectDistance) * (i-1);
					panelPosition.y = distY;
					panelPosition.z = 0.0f;
					
					goLevel.position = panelPosition;
					
					aPanelPosition[i-1] = panelPosition.x * -1.0f;
					aPanel[i-1] = goLevel.gameObject;
					aPanelTR[i-1] = goLevel;
					
					// The event carries panelNumber, the number in the name, not the slot index.
					// Overrides of PanelSelect receive that value.
					EventManager.Instance.AddEvent(goLevel.gameObject, EventManager.InputType.ON_RELEASE, this, "PanelSelect", panelNumber, clickCamera);
				} 
			}	
			
			SetEvent();
			
		}
	}
	
	public void SetEvent() {
		mTransform = transform;
	}
	
	/// <summary>
	/// Runs every frame the button is held, but records the anchor and start position only on the
	/// first frame, and FollowPosition measures the drag from them.
	/// </summary>
	private void MouseDown() {
		if(!bIsScrolling) {
			bIsScrolling = true;
			mHaveScroll = false;
			vAnchorPoint = ResourceManager.Instance.GetMousePosition();
			vLastPosition = mTransform.position;
		}
	}
	
	/// <summary>
	/// Returns true once the pointer has moved at least mDistanceCallScroll horizontally from the
	/// press anchor; anchor 100 and current 115 give 15 &lt; 20, a tap. Shop uses this to ignore
	/// releases that end a drag.
	/// </summary>
	public bool bHaveScroll() {
		mHaveScroll = true;
		if(Mathf.Abs(ResourceManager.Instance.GetMousePosition().x - vAnchorPoint.x) < mDistanceCallScroll) {
			mHaveScroll = false;
		}
		return mHaveScroll;
	}

	/// <summary>
	/// Acts only on the first frame after release, committing the nearest panel as the target to
	/// ease toward.
	/// </summary>
	private void MouseUp() {
		if(bIsScrolling) {
			bIsScrolling = false;
			GetNearestIndex(true);
		}
	}
	
	private void MouseOut() {
		bIsScrolling = false;
		GetNearestIndex(true);
	}
	
	/// <summary>
	/// CanPlaySound follows the button, and it is cleared before MouseUp. Index changes therefore
	/// make a sound only while dragging, not on release or during the ease back.
	/// </summary>
	public virtual void Update() {
		
		if(!mb_isBlock)
		{
			if(Input.GetMouseButton(0)) {
				CanPlaySound = true;
				MouseDown();
			} else {
				CanPlaySound = false;
				MouseUp();
			}
			// Input state is still tracked above even when no panels were set up.
			if(aPanelPosition == null || aPanelTR.Length == 0) {
				return;
			}
			if(!bIsScrolling) {	
				PantoPosition();
				GetNearestIndex(false);
			} else {
				FollowPosition();
				GetNearestIndex(false);
			}
		}
	}
	
	/// <summary>
	/// Reset on enable so the next nearest-panel check fires CurrentFocus again.
	/// </summary>
	void OnEnable() {
		bIsScrolling = false;
		mCurrentIndex = 0;
		mCurrentTargetIndex = 0;
		mOldIndex = -1;
	}
	
	/// <summary>
	/// Picks the slot whose world x is closest to 0; panels at -6, 0.5 and 6.5 give slot 1.
	/// Starting at 12000 means panels farther out are never chosen. Only a release also moves the
	/// target.
	/// </summary>
	private void GetNearestIndex(bool bModifyTarget) {
		float distance = 12000;
		int targetIndex = -1;
		
		for(int ii = 0 ; aPanelTR != null && ii < aPanelTR.Length ; ii++) {
			if(Mathf.Abs(aPanelTR[ii].position.x) < distance) {
				distance = Mathf.Abs(aPanelTR[ii].position.x);
				targetIndex = ii;
			}
		}
		
		if(targetIndex != -1) {
			mCurrentIndex = targetIndex;
			
			if(mCurrentIndex != mOldIndex) {
				PlaySound();
				mOldIndex = mCurrentIndex;
				CurrentFocus(mOldIndex);
			}
			if(bModifyTarget) {
				mCurrentTargetIndex = targetIndex;
			}
		}
	}
	
	public virtual void CurrentFocus(int _newIndex) {
		
	}
	
	/// <summary>
	/// The container x becomes the start x plus the pointer delta times mScrollSpeedMod; from a
	/// start of -6, a drag of -4 gives -6 + -6 = -12.
	/// </summary>
	private void FollowPosition() {
		vMousePoint = ResourceManager.Instance.GetMousePosition();
		float dist = (vMousePoint.x-vAnchorPoint.x)*mScrollSpeedMod;
		
		vTempPos.x = vLastPosition.x + dist;
		vTempPos.y = vLastPosition.y;
		vTempPos.z = vLastPosition.z;
		
		// Clamped to the range from minus the last panel's local x up to 0, so the row cannot be
		// dragged past its first or last panel.
		if(vTempPos.x > 0) {
			vTempPos.x = 0.0f;
		}
		
		if(vTempPos.x < aPanelTR[aPanelTR.Length-1].localPosition.x*-1) {
			vTempPos.x = aPanelTR[aPanelTR.Length-1].localPosition.x*-1;
		}
		
		mTransform.position = vTempPos;
	}
	
	/// <summary>
	/// The target panel's world x is its offset from center, and moving by a fixed fraction of it
	/// each frame slows the motion as it nears. A panel at 6 with mPanSpeed 6 moves the row -1,
	/// then -5/6, and so on.
	/// </summary>
	private void PantoPosition() {
		float dist = aPanelTR[mCurrentTargetIndex].position.x / mPanSpeed;		
		vTempPos.x = transform.position.x - dist;
		vTempPos.y = transform.position.y;
		vTempPos.z = transform.position.z;
		
		if(vTempPos.x > 0) {
			vTempPos.x = 0.0f;
		}
		
		if(vTempPos.x < aPanelTR[aPanelTR.Length-1].localPosition.x*-1) {
			vTempPos.x = aPanelTR[aPanelTR.Length-1].localPosition.x*-1;
		}
		
		mTransform.position = vTempPos;
	}
		
	/// <summary>
	/// Counts direct children whose name contains "Panel" anywhere, adding to numPanel, so callers
	/// reset it to 0 first.
	/// </summary>
	private void GetChildCount() {
		foreach(Transform child in transform) {
			if(child.name.IndexOf("Panel") != -1) {
				numPanel++;
			}
		}
	}
	
	/// <summary>
	/// Only the editor counts as mouse-driven; every device model else is treated as touch.
	/// </summary>
	private void CheckDevice() {
		if(SystemInfo.deviceModel == "UnityEditor") {
			bIsIphone = false;
		} else {
			bIsIphone = true;
		}
	}
	
	/// <summary>
	/// Jumps the container to the first panel's centering x and lights the first dot.
	/// </summary>
	protected void GoToZero() {
		if(aPanelPosition != null) {
			vPosition.x = aPanelPosition[0];
			vPosition.y = mTransform.position.y;
			vPosition.z = mTransform.position.z;
			transform.position = vPosition;
			SetDot(0);
		}
	}
	
	/// <summary>
	/// Does the same as GoToZero and also silences index-change sounds until the next press.
	/// </summary>
	public void ForceZero() {
		if(aPanelPosition != null) {
			vPosition.x = aPanelPosition[0];
			vPosition.y = mTransform.position.y;
			vPosition.z = mTransform.position.z;
			transform.position = vPosition;
			SetDot(0);
			CanPlaySound = false;
		}
	}
	
	public bool CanPlaySound {
		get {
			return bCanPlaySound;
		}
		set {
			bCanPlaySound = value;
		}
	}
	
	/// <summary>
	/// The dot at indexToSetOn plays "full" and every other dot plays "empty".
	/// </summary>
	private void SetDot(int indexToSetOn) {
		
		int i = 0;
		for(i = 0 ; i < dotList.Count ; i++) {
			if(i == indexToSetOn) {
				dotList[i].PlayAnim("full");
			} else {
				dotList[i].PlayAnim("empty");
			}
		}
	}
	
	private Vector3 InputPosition {
		get {
			if(bIsIphone) {
				if(Input.touchCount != 0) {
					return Input.GetTouch(0).position;
				} else {
					return Vector3.zero;
				}
			} else {
				return Input.mousePosition;
			}
		}
	}
	
	public virtual void PanelSelect(int index) {
		
	}
	
	/// <summary>
	/// Stops any iTween on this object once per drag. The flag is cleared by StopSwipe, BlockInput
	/// and Initialize.
	/// </summary>
	public void StartSwipe() {
		if(!isDrag) {
	      	iTween.Stop(gameObject);
		 	isDrag = true;
		}
	}
	
	public void StopSwipe() {
		isDrag = false;
	}
	
	/// <summary>
	/// Works like ForceStart, but always applies the section offset, puts panels at y = 0 and
	/// creates no dots. Spacing uses mf_transformScaleX as stored by ForceStart. Afterward input is
	/// blocked and the row jumps to the first panel, so a caller must clear BlockInput to allow
	/// dragging.
	/// </summary>
	public void Initialize() {
		isDrag = false;
		numPanel = 0;
		if(oCamera == null) {
			oCamera = Camera.main;
		}
		
		mTransform = transform;
		bIsScrolling = false;
		mCurrentIndex = 0;
		mCurrentTargetIndex = 0;
		mOldIndex = -1;
		vTempPos = Vector3.zero;
			
		CheckDevice();
		
		GetChildCount();
			
		if(numPanel != 0) {
			
			aPanelPosition = new float[numPanel];
			aPanel = new GameObject[numPanel];
			aPanelTR = new Transform[numPanel];
			
			for(i = 1 ; i <= numPanel ; i++) {
				
				Transform goLevel;
				
				int panelNumber = i+(Scenes.mi_currentSection-1)*5;
				if(panelNumber < 10) {
					goLevel = transform.Find("Panel0"+panelNumber);
				} else {
					goLevel = transform.Find("Panel"+panelNumber);
				}	
				panelPosition.x = 0.0f + (mf_transformScaleX+objectDistance) * (i-1);
				panelPosition.y = 0.0f;
				panelPosition.z = 0.0f;
				goLevel.position = panelPosition;
				
				aPanelPosition[i-1] = panelPosition.x * -1.0f;
				aPanel[i-1] = goLevel.gameObject;
				aPanelTR[i-1] = goLevel;
				
				EventManager.Instance.AddEvent(goLevel.gameObject, EventManager.InputType.ON_RELEASE, this, "PanelSelect", panelNumber, clickCamera);
			}	
			
			SetEvent();
			BlockInput = true;
			GoToZero();
			
			
		}
	}
	
	/// <summary>
	/// Acts only while hidden, moving the container back up the 1000 units that Hide moved it down
	/// and resetting the index state.
	/// </summary>
	public void Show() {
		
		if(bIsHide && aPanelTR != null && aPanelTR[0] != null) {
			IsActivate(true);
			bIsHide = false;
			
			bIsScrolling = false;
			mCurrentIndex = 0;
			mCurrentTargetIndex = 0;
			mOldIndex = -1;
			vTempPos.x = aPanelTR[0].position.x;
			vTempPos.y = transform.position.y + 1000;
			vTempPos.z = transform.position.z;
			
			transform.position = vTempPos;
		}
	}
	
	public void Hide() {
		if(!bIsHide && aPanelTR != null && aPanelTR[0] != null) {
			IsActivate(false);
			bIsHide = true;
			
			bIsScrolling = false;
			mCurrentIndex = 0;
			mCurrentTargetIndex = 0;
			mOldIndex = -1;
			
			vTempPos.x = aPanelTR[0].position.x;
			vTempPos.y = transform.position.y - 1000;
			vTempPos.z = transform.position.z;
			
			transform.position = vTempPos;
		}
	}
	
	/// <summary>
	/// Setting true also clears the drag flag and speed.
	/// </summary>
	public bool BlockInput {
		get { return mb_isBlock; }
		set {
			mb_isBlock = value;
			if (mb_isBlock)
			{
				isDrag								= false;
				speed								= 0.0f;
			}
		}
	}
	
	public virtual void IsActivate(bool _IsActivate) {
		
	}
	
	public virtual void PlaySound() {
		if(AudioManager.Instance != null && bCanPlaySound) {
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_JUMP, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	/// <summary>
	/// Returns a 1-based index so it matches panel numbers from ForceStart(false), which Shop
	/// compares against.
	/// </summary>
	public int CurrentIndex {
		get {
			return mCurrentIndex+1;
		}
	}
	
}

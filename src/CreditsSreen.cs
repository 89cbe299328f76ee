/*
 * Credits screen that builds a scrolling list of staff credits and can first play an ending
 * animation with timed sound cues. Awake collects the entries and picks a scroll factor from the
 * screen resolution, and Start turns them into positioned prefab objects under mtr_Container. Init
 * resets the screen, OnTransitionComplete chooses the ending animation or the credits, and
 * SetState switches between them. Once SetState(STATE.Credits) has run, two chained Invoke delays
 * end in StartScrollCheck, after which LateUpdate scrolls the credits camera down each frame and
 * lets the user drag it. Both ends of the scroll are clamped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditsSreen : AbstractScreen
{	//State Credits
	public GameObject State_credits;
	public GameObject mo_btnBack;
	public GameObject mm_sharedMaterialUIScreen;
	public GameObject mm_sheredMaterialFont;
	//State Animation
	public GameObject State_animation;
	
	public GameObject animBus;
	public GameObject animZombro;
	
	
	public Camera mc_Camera;
	public Transform mtr_Container;
	
	public Transform mtr_cameraCredits;
	
	/// <summary>
	/// Entries in display order: titled groups with their crew names, plus logo entries that carry
	/// only a name.
	/// </summary>
	private List<CreditsGroup> ml_group = new List<CreditsGroup>();
	/// <summary>
	/// Layout cursor: each object created in GenerateCredits takes the current value as its
	/// margin_bottom, and the cursor then drops by the group or name step.
	/// </summary>
	private int currentMargintop = -50;
	private int difMarginTopGroup = 10;
	private int difMarginTopname = 5;
	
	//credits menu variables
	private Vector3 tempVector = new Vector3(0,0,0);
	private Vector3 oldPosition;
	private Vector3 newPosition;
	
	/// <summary>
	/// Scroll speed in world units per second; negative moves the camera down.
	/// </summary>
	private float speed = -170;
	private float currentPosition;
	private float nextPosition;
	/// <summary>
	/// Scroll length per entry. The lowest camera y is -(length * multiplyer); 92.5 is used for any
	/// resolution not listed in Awake.
	/// </summary>
	private float multiplyer = 92.5f;
	/// <summary>
	/// Counts every entry added by AddGroup, AddName and AddLogo; with the entries in Awake it
	/// reaches 79.
	/// </summary>
	private float length;
	
	private float animNormTime;

	/// <summary>
	/// isStart stays false from Init until StartScrollCheck, and no drag or scroll happens before
	/// then. canScroll turns automatic scrolling on and is cleared while the user drags.
	/// </summary>
	private bool canScroll;
	private bool isStart;
	private bool playSnd;
	
	public enum STATE{
		AnimationEnd,
		Credits,
		None
	}
	
	private STATE currentState = STATE.Credits;
	private Hashtable iTweenEffect = new Hashtable();
	private AnimationState mZombroState;
			
	/// <summary>
	/// The order of these calls is the display order. Each AddName attaches to the entry added just
	/// before it, so a name added right after a logo would go onto that logo entry.
	/// </summary>
	void Awake(){
		AddLogo("LANRITRA");
		
		AddGroup(Language.Get("CREDITS_LANRITRA_PRODUCER_TITLE"));
		AddName(Language.Get("CREDITS_LANRITRA_PRODUCER_NAME_000"));
		AddName(Language.Get("CREDITS_LANRITRA_PRODUCER_NAME_001"));
		
		AddLogo("GALDAVO");
		
		AddGroup(Language.Get("CREDITS_PRESIDENT_TITLE"));
		AddName(Language.Get("CREDITS_PRESIDENT_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_VPBUSINESS_TITLE"));
		AddName(Language.Get("CREDITS_VPBUSINESS_NAME_000"));

		AddGroup(Language.Get("CREDITS_TECHVP_TITLE"));
		AddName(Language.Get("CREDITS_TECHVP_NAME_000"));

		AddGroup(Language.Get("CREDITS_CREATVP_TITLE"));
		AddName(Language.Get("CREDITS_CREATVP_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_HEADOP_TITLE"));
		AddName(Language.Get("CREDITS_HEADOP_NAME_000"));

		AddGroup(Language.Get("CREDITS_HRDIRECTOR_TITLE"));
		AddName(Language.Get("CREDITS_HRDIRECTOR_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_FINANCIALCONTROLLER_TITLE"));
		AddName(Language.Get("CREDITS_FINANCIALCONTROLLER_000"));

		AddGroup(Language.Get("CREDITS_ACCOUTINGTECHNICIAN_TITLE"));
		AddName(Language.Get("CREDITS_ACCOUTINGTECHNICIAN_NAME_000"));

		AddGroup(Language.Get("CREDITS_GDIRECTOR_TITLE"));
		AddName(Language.Get("CREDITS_GDIRECTOR_NAME_000"));

		AddGroup(Language.Get("CREDITS_ARTDIRECTOR_TITLE"));
		AddName(Language.Get("CREDITS_ARTDIRECTOR_NAME_000"));

		AddGroup(Language.Get("CREDITS_PRODUCER_TITLE"));
		AddName(Language.Get("CREDITS_PRODUCER_NAME_000"));
		AddName(Language.Get("CREDITS_PRODUCER_NAME_001"));
		AddName(Language.Get("CREDITS_PRODUCER_NAME_002"));

		AddGroup(Language.Get("CREDITS_MAINLEADPROG_TITLE"));
		AddName(Language.Get("CREDITS_MAINLEADPROG_NAME_000"));

		AddGroup(Language.Get("CREDITS_LEADTECHNICALPROGRAMMER_TITLE"));
		AddName(Language.Get("CREDITS_LEADTECHNICALPROGRAMMER_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_LEADARTIST_TITLE"));
		AddName(Language.Get("CREDITS_LEADARTIST_NAME_000"));

		AddGroup(Language.Get("CREDITS_DESIGNER_TITLE"));
		AddName(Language.Get("CREDITS_DESIGNER_NAME_000"));
		AddName(Language.Get("CREDITS_DESIGNER_NAME_001"));
		
		AddGroup(Language.Get("CREDITS_GPROGRAMMER_TITLE"));
		AddName(Language.Get("CREDITS_GPROGRAMMER_NAME_000"));
		AddName(Language.Get("CREDITS_GPROGRAMMER_NAME_001"));
		AddName(Language.Get("CREDITS_GPROGRAMMER_NAME_002"));
		AddName(Language.Get("CREDITS_GPROGRAMMER_NAME_003"));
		AddName(Language.Get("CREDITS_GPROGRAMMER_NAME_004"));
		
		AddGroup(Language.Get("CREDITS_RDGAMEPROGRAMMER_TITLE"));
		AddName(Language.Get("CREDITS_RDGAMEPROGRAMMER_NAME_000"));
				
		AddGroup(Language.Get("CREDITS_MODELER_TITLE"));
		AddName(Language.Get("CREDITS_MODELER_NAME_000"));
		AddName(Language.Get("CREDITS_MODELER_NAME_001"));

		AddGroup(Language.Get("CREDITS_SENIORANIMATOR_TITLE"));
		AddName(Language.Get("CREDITS_SENIORANIMATOR_NAME_000"));

		AddGroup(Language.Get("CREDITS_ANIMATOR_TITLE"));
		AddName(Language.Get("CREDITS_ANIMATOR_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_TECHNICALARTIST_TITLE"));
		AddName(Language.Get("CREDITS_TECHNICALARTIST_NAME_000"));
		AddName(Language.Get("CREDITS_TECHNICALARTIST_NAME_001"));
		
		AddGroup(Language.Get("CREDITS_CONCEPTARTIST_TITLE"));
		AddName(Language.Get("CREDITS_CONCEPTARTIST_NAME_000"));
		AddName(Language.Get("CREDITS_CONCEPTARTIST_NAME_001"));
		AddName(Language.Get("CREDITS_CONCEPTARTIST_NAME_002"));
				
		AddGroup(Language.Get("CREDITS_SENIORCOLORISTTEXTURER_TITLE"));
		AddName(Language.Get("CREDITS_SENIORCOLORISTTEXTURER_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_UIARTIST_TITLE"));
		AddName(Language.Get("CREDITS_UIARTIST_NAME_000"));
		
		AddGroup(Language.Get("CREDITS_SNDDESIGNCOMPOSER_TITLE"));
		AddName(Language.Get("CREDITS_SNDDESIGNCOMPOSER_NAME_000")); 
		
		AddGroup(Language.Get("CREDITS_SNDPROGRAMMER_TITLE"));
		AddName(Language.Get("CREDITS_SNDPROGRAMMER_NAME_000")); 

		AddGroup(Language.Get("CREDITS_QACONSULT_TITLE"));
		AddName(Language.Get("CREDITS_QACONSULT_NAME_000"));
		
		
		AddGroup(Language.Get("CREDITS_QACOORD_TITLE"));
		AddName(Language.Get("CREDITS_QACOORD_NAME_000"));
		AddName(Language.Get("CREDITS_QACOORD_NAME_001"));
		
		
		AddGroup(Language.Get("CREDITS_NETWORK_TITLE"));
		AddName(Language.Get("CREDITS_NETWORK_NAME_000"));
		AddName(Language.Get("CREDITS_NETWORK_NAME_001"));
		
		
		AddGroup(Language.Get("CREDITS_PROOFREADER_TITLE"));
		AddName(Language.Get("CREDITS_PROOFREADER_NAME_000"));
			
		AddLogo("MFSB");

		// Exact resolution matches only. For example, 960x640 gives a bottom limit of 79 * 77 =
		// 6083 units instead of 79 * 92.5 = 7307.5.
		if(Screen.width == 960 && Screen.height == 640){
			multiplyer = 77;
		}else if(Screen.width == 480 && Screen.height == 320){
			multiplyer = 38.75f;
		}else if(Screen.width == 800 && Screen.height == 480){
			multiplyer = 58;
		}else if(Screen.width == 854 && Screen.height == 480 ){
			multiplyer = 58;
		}else if(Screen.width == 1024 && Screen.height == 600){
			multiplyer = 72;
		}
	}
	
	/// <summary>
	/// Runs after Awake has filled ml_group. It also caches the "Ending" clip state, which
	/// PlayEndAnimAudio reads every frame.
	/// </summary>
	void Start () {
		GenerateCredits();
		mZombroState = animZombro.animation["Ending"];
		
	}
	
	void LateUpdate(){
		if(currentState == STATE.Credits){
			// While the button is held, CheckDrag moves the camera by hand. On the first frame
			// after release, automatic scrolling resumes.
			if(Input.GetMouseButton(0) && isStart){
				CheckDrag();
			}else if(!canScroll && isStart){
				canScroll = true;
			}
			
			if(canScroll){
				// Keeps the camera from going above the top of the list.
				if (mtr_cameraCredits.position.y > 0){
					tempVector.y = 0;
					tempVector.x = mtr_cameraCredits.position.x;
					tempVector.z = mtr_cameraCredits.position.z;
					mtr_cameraCredits.position = tempVector;
				}
			}
			
			// Scrolls until the camera reaches -(length * multiplyer), then pins it there. This
			// also undoes a drag past the bottom.
			if(mtr_cameraCredits.position.y > -1 * (length * multiplyer) && canScroll){
				ScrollDown();
			}else if (canScroll){
				tempVector.y = (-1 * (length * multiplyer));
				tempVector.x = mtr_cameraCredits.position.x;
				tempVector.z = mtr_cameraCredits.position.z;
				mtr_cameraCredits.position = tempVector;
			}			
		}else if(currentState == STATE.AnimationEnd){
			// Stays in the animation until the Zombro clip stops. PlayEndAnimAudio still runs on
			// the frame of the switch.
			if(!animZombro.animation.isPlaying){		
				SetState(STATE.Credits);	
			}
			
			PlayEndAnimAudio();
		}
	}
	
	void OnDestroy(){
		ml_group.Clear();
		iTweenEffect.Clear();
		State_credits = null;
		mo_btnBack = null;
		mm_sharedMaterialUIScreen = null;
		mm_sheredMaterialFont = null;
		State_animation = null;
		animBus = null;
		animZombro = null;
		mc_Camera = null;
		mtr_Container = null;
		ml_group = null;
		iTweenEffect = null;
	}
	
	/// <summary>
	/// Starts a new titled group and counts its title line toward the scroll length.
	/// </summary>
	private void AddGroup(string ls_groupName){
		length ++;
		CreditsGroup temp = ScriptableObject.CreateInstance("CreditsGroup") as CreditsGroup;
		temp.ms_groupName = ls_groupName;
		ml_group.Add(temp);
	}
	
	/// <summary>
	/// Throws if no entry has been added yet, because index Count - 1 would be -1.
	/// </summary>
	private void AddName(string ls_crewName){
		length ++;
		ml_group[ml_group.Count - 1].AddName(ls_crewName);
	}
	
	/// <summary>
	/// Adds an entry with no crew. GenerateCredits recognizes it only by comparing its name with
	/// three fixed strings, so the names passed here must match those.
	/// </summary>
	private void AddLogo(string ls_groupName){
		length ++;
		CreditsGroup temp = ScriptableObject.CreateInstance("CreditsGroup") as CreditsGroup;
		temp.ms_groupName = ls_groupName;
		ml_group.Add(temp);
	}
	
	/// <summary>
	/// Generates the credits.
	/// </summary>

	void GenerateCredits(){
		GameObject tempCrew = null;
		GameObject group = null;
		
		foreach(CreditsGroup tempCreditsGroup in ml_group){
			// Any entry whose name is not one of the three logo names gets a title line plus one
			// line per crew name.
			if(tempCreditsGroup.ms_groupName != "LANRITRA" && tempCreditsGroup.ms_groupName != "GALDAVO" && tempCreditsGroup.ms_groupName != "MFSB"){//init credits only if not logo
				//Group
				group = Instantiate(RefAccessories.Instance.groupName) as GameObject;
				group.GetComponent<SpriteText>().Text = tempCreditsGroup.ms_groupName;
				group.transform.parent = mtr_Container;
				// Trace from the start: the first logo takes -54 and the cursor goes -50 → -80 →
				// -90. The next group title takes -90 (cursor -100), its two names take -100 and
				// -105 (cursor -110), and the step below brings the cursor to -120.
				group.GetComponent<StyleSheet>().margin_bottom = currentMargintop;
				currentMargintop -= difMarginTopGroup;
				// Text stays hidden when created.
				group.GetComponent<SpriteText>().enabled = false;

				//Crew
				foreach(string tempCrewName in  tempCreditsGroup.ml_crew){
					tempCrew = Instantiate(RefAccessories.Instance.crewName) as GameObject;
					tempCrew.GetComponent<SpriteText>().Text = tempCrewName;
					tempCrew.transform.parent = mtr_Container;
					tempCrew.GetComponent<StyleSheet>().margin_bottom = currentMargintop;
					currentMargintop -= difMarginTopname;
					tempCrew.GetComponent<SpriteText>().enabled = false;
				}
			}else{
				switch(tempCreditsGroup.ms_groupName){
					case "LANRITRA":
						group = Instantiate(RefAccessories.Instance.logoLanriTra) as GameObject;
						group.transform.parent = mtr_Container;
						group.GetComponent<StyleSheet>().CompareHeightValue = 400;
						// Each logo type has its own margin offset. The first two logos then
						// advance the cursor by three group steps, 30 in all, to leave room for
						// their height.
						group.GetComponent<StyleSheet>().margin_bottom = currentMargintop - 4;
						currentMargintop -= difMarginTopGroup;
						currentMargintop -= difMarginTopGroup;
						currentMargintop -= difMarginTopGroup;
						break;
					case "GALDAVO":
						group = Instantiate(RefAccessories.Instance.logoGaldavo) as GameObject;
						group.transform.parent = mtr_Container;	
						group.GetComponent<StyleSheet>().CompareHeightValue = 400;
						group.GetComponent<StyleSheet>().margin_bottom = currentMargintop - 15;
						currentMargintop -= difMarginTopGroup;
						currentMargintop -= difMarginTopGroup;
						currentMargintop -= difMarginTopGroup;	
						break;
					case "MFSB":
						group = Instantiate(RefAccessories.Instance.creditsEnd) as GameObject;
						group.transform.parent = mtr_Container;		
						group.GetComponent<StyleSheet>().CompareHeightValue = 400;
						// The closing entry does not advance the cursor; only the common step
						// below does.
						group.GetComponent<StyleSheet>().margin_bottom = currentMargintop;	
						break;
				}
			}
			// Adds a 10-unit gap after every entry, logos included.
			currentMargintop -= difMarginTopname;
			currentMargintop -= difMarginTopname;
			
			tempCrew = null;
			group = null;
		}
	}
	
	/// <summary>
	/// Scrolls down the credits.
	/// </summary>
	
	void ScrollDown(){
		// Lerp clamps t to 0..1, so for frames shorter than a second this moves by speed *
		// deltaTime. At 60 fps that is about 2.83 units per frame, so the default limit of 7307.5
		// is reached in about 43 seconds.
		mtr_cameraCredits.position = Vector3.Lerp(mtr_cameraCredits.position, mtr_cameraCredits.position + new Vector3(0, speed, 0), Time.deltaTime);
	}
		
	/// <summary>
	/// Checks the drag.
	/// </summary>
	
	void CheckDrag(){	
		// The first drag frame turns off automatic scrolling and records the start point, so the
		// delta below begins at zero.
		if(canScroll){
			canScroll = false;
			oldPosition = mc_Camera.ScreenToWorldPoint(Input.mousePosition);
		}
		
		newPosition = mc_Camera.ScreenToWorldPoint(Input.mousePosition);
		
		float dif = newPosition.y - oldPosition.y;
		tempVector.y = dif;
		tempVector.x = 0;
		tempVector.z = 0;
		// Subtracting the world-space finger movement moves the camera the opposite way. Dragging
		// up moves the camera down, so the content follows the finger.
		mtr_cameraCredits.position -= tempVector;
		
		oldPosition = newPosition;
	}
	
	/// <summary>
	/// Starts the scroll check.
	/// </summary>
	void StartScrollCheck(){
		// Reached about three seconds after SetState(STATE.Credits): one second until StartCredits
		// runs, then two more.
		State_animation.SetActiveRecursively(false);
		isStart = true;
		canScroll = true;
		tempVector = Vector3.zero;
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	
	public override void Init(){
		// Hides the credits almost at once (alpha 0 over 0.01 s). It also puts the camera back at
		// the top and registers the back button before any state is chosen.
		isStart = false;
		iTweenEffect.Clear();
		iTween.Stop(State_credits);
		iTweenEffect.Add("alpha",0f);							
		iTweenEffect.Add("time",0.01f);						
		// CleanTween runs after the short fade has finished.
		Invoke("CleanTween",0.1f);
		iTween.FadeTo(State_credits, iTweenEffect);
		
		tempVector.x = mtr_cameraCredits.position.x;
		tempVector.y = 0;
		tempVector.z = mtr_cameraCredits.position.z;
		mtr_cameraCredits.position = tempVector;
		tempVector = Vector3.zero;
		EventManager.Instance.AddEvent(mo_btnBack,EventManager.InputType.ON_RELEASE,this,"GoBack",null,mc_Camera);
		SetState(STATE.None);
	}
	
	/// <summary>
	/// Cleans the tween.
	/// </summary>
	
	public void CleanTween(){
		// Clears iTween's shared static tween list, which affects tweens on objects other than
		// State_credits.
		iTween.Stop(State_credits);	
		iTween.tweens.Clear();
	}
	
	/// <summary>
	/// Called when the screen transition completes.
	/// </summary>
	
	public override void OnTransitionComplete(){
		// A flag read from ProgressionManager decides whether the ending animation plays before
		// the credits.
		if(ProgressionManager.Instance.CreditsComingFromGame){
			SetState(STATE.AnimationEnd);
		}else{
			SetState(STATE.Credits);	
		}
	}
	
	
	public void GoBack(){
		ScreenManager.Instance.Activate(ScreenManager.Screens.MainMenu.ToString());
		// The sound is skipped when no AudioManager instance exists; the screen change still
		// happens.
		if(AudioManager.Instance){
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name='ie_newState'>
	/// The new state.
	/// </param>
	
	void SetState(STATE ie_newState){
		currentState = ie_newState;
		switch(currentState){
			case STATE.AnimationEnd:
				// Hides the credits and plays the Zombro and bus clips together. LateUpdate
				// switches to Credits when the Zombro clip stops.
				State_credits.SetActiveRecursively(false);
				State_animation.SetActiveRecursively(true);
				animZombro.animation.Play("Ending");
				animBus.animation.Play("Take 001");
				break;
			
			case STATE.Credits:
				State_credits.SetActiveRecursively(true);
				State_animation.SetActiveRecursively(false);
				// Scrolling stays off during the one-second fade-in. StartCredits then waits two
				// more seconds before StartScrollCheck enables input.
				tempVector = Vector3.zero;
				canScroll = false;
				
				iTweenEffect.Clear();
				iTween.Stop(State_credits);
				iTweenEffect.Add("alpha",1f);									
				iTweenEffect.Add("time",1f);						
				Invoke("StartCredits", 1);
				Invoke("CleanTween",1.1f);
				iTween.FadeTo(State_credits, iTweenEffect);
				break;
			
			case STATE.None:
				State_animation.SetActiveRecursively(false);
				break;
		}
	}
	
	/// <summary>
	/// Starts the credits.
	/// </summary>
	
	void StartCredits(){
		Invoke("StartScrollCheck",2);
	}

	void PlayEndAnimAudio(){
		// Each cue is tied to a window of the clip's normalized time. A window spans only 0.002 to
		// 0.005, so a cue fires only on frames whose sampled time falls inside it, and it can be
		// requested on several frames in a row.
		animNormTime = mZombroState.normalizedTime;
		
		playSnd = false;
		if((animNormTime > 0.12 && animNormTime < 0.122)
		|| (animNormTime > 0.15f && animNormTime < 0.152f) 
		|| (animNormTime > 0.18f && animNormTime < 0.182f) 
		|| (animNormTime > 0.20f && animNormTime < 0.202f) 
		|| (animNormTime > 0.23f && animNormTime < 0.232f)
		|| (animNormTime > 0.25f && animNormTime < 0.252f)
		|| (animNormTime > 0.28f && animNormTime < 0.282f)
		|| (animNormTime > 0.72f && animNormTime < 0.722f)){
			playSnd = true;
		}
		
		if(playSnd){	
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_FOOTSTEP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0);
		}
		
		playSnd = false;
		if((animNormTime > 0.58f && animNormTime < 0.585f)
		|| (animNormTime > 0.6f && animNormTime < 0.605f)
		|| (animNormTime > 0.91f && animNormTime < 0.915f)
		|| (animNormTime > 0.93f && animNormTime < 0.935f)){
			playSnd = true;
		}
		
		if(playSnd){	
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINDROP, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0);
		}
		
		playSnd = false;
		// Walking voice windows. Some of them overlap footstep windows, for example 0.15 to 0.152,
		// so both sounds can start on the same frame.
		if((animNormTime > 0.15f && animNormTime < 0.155f)){
			playSnd = true;
		}
		
		if((animNormTime > 0.25f && animNormTime < 0.255f)){
			playSnd = true;
		}else if((animNormTime > 0.68f && animNormTime < 0.685f)
		|| (animNormTime > 0.70f && animNormTime < 0.705f)){
			playSnd = true;
		}
		
		if(playSnd){	
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.VO_ZOMBIE_WALK, AudioManager.SoundCategories.VO_ZOMBIE, false, 0);
		}
		

					
		// An else-if chain: at most one of these cues per frame. The last window stops the looping
		// brain-move sound that the window at 0.94 starts.
		if(animNormTime > 0.28f && animNormTime < 0.285){
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_OUTRO_BUSIN, AudioManager.SoundCategories.SFX_OUTRO, false, 0);
		}else if(animNormTime > 0.42f && animNormTime < 0.425f){
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_OUTRO_SLIDEIN, AudioManager.SoundCategories.SFX_OUTRO, false, 0);
		}else if(animNormTime > 0.55f && animNormTime < 0.555f){
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_OUTRO_BRAINHIT, AudioManager.SoundCategories.SFX_OUTRO, false, 0);
		}else if(animNormTime > 0.70f && animNormTime < 0.705f){
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_OUTRO_BUSBACK, AudioManager.SoundCategories.SFX_OUTRO, false, 0);
		}else if(animNormTime > 0.94f && animNormTime < 0.945f){
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0);
		}else if(animNormTime > 0.98f && animNormTime < 0.985f){	
			//Stop loop
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
	}
}

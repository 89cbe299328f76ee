/*
 * Starts the chapter 1 intro animations in Start and plays the bus and book sounds as the second
 * book's animation passes set points.
 */
using UnityEngine;

public class CutsceneChapter1: MonoBehaviour
{
	public GameObject oAnimBook;
	public GameObject oAnimBook2;
	public GameObject oAnimZombieArm;
	
	AnimationState mBusState;
	
	void Start()
	{
		mBusState = oAnimBook2.animation["Take 001"];
		 Cutscene1();
	}
	
	void Update(){
	
		// Each sound fires on any frame whose normalizedTime falls inside its narrow window, 0.09
		// to 0.1 or 0.23 to 0.24.
		if( mBusState.normalizedTime > 0.09 && mBusState.normalizedTime < 0.1 )
		{	
			AudioManager.Instance.PlayOnceSFX( AudioManager.SoundID.SFX_INTRO_BUS, AudioManager.SoundCategories.SFX_INTRO, false );
		}
		if( mBusState.normalizedTime > 0.23 && mBusState.normalizedTime < 0.24 )
		{	
			AudioManager.Instance.PlayOnceSFX( AudioManager.SoundID.SFX_INTRO_BOOK, AudioManager.SoundCategories.SFX_INTRO, false );
		}
	}
	
	void OnDestroy(){
		oAnimBook = null;
		oAnimBook2 = null;
		oAnimZombieArm = null;
	}
	
	public void Cutscene1()
	{
		oAnimBook.animation.Play("Take 001");
		oAnimBook2.animation.Play("Take 001");
		oAnimZombieArm.animation.Play ("GrabBook");
		CharacterSwitcher.Instance.ZombieFull_scriptRef.PlayAnimChapter();	
		// oAnimBook2 is not destroyed, so the state read in Update stays available.
		Destroy(oAnimBook,10f);
		Destroy(oAnimZombieArm, 10f);
	}
}

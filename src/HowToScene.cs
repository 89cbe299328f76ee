/*
 * Help screen whose child "btnBack" plays a sound, when audio exists, and returns to the previous
 * page; Init shows the tutorial with HELP_TYPE.none.
 */
using UnityEngine;

public class HowToScene : AbstractScreen 
{
	public Camera oCamera;
	
	public GameObject btnBack;
		
	void Awake(){
		// Throws if no child named "btnBack" exists.
		btnBack = transform.Find("btnBack").gameObject;
	}
		
	void Start () 
	{
		EventManager.Instance.AddEvent(btnBack,EventManager.InputType.ON_RELEASE,this,"Back",null,oCamera);
	}
	
	
	void OnDestroy(){
		oCamera = null;
		btnBack = null;
	}
	
	public void Back()
	{
		if(AudioManager.Instance){
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		}
		ScreenManager.Instance.PreviousPage();
	}
		
	public override void Init()
	{
		TutorialManager.Instance.ShowTutorial(HudManager.HELP_TYPE.none,oCamera);
	}
}

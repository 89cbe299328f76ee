/*
 * Fades the title in the first time an object tagged "Player" enters the trigger. Start hides it
 * almost instantly.
 */
using System.Collections;
using UnityEngine;

public class ShowTitle : MonoBehaviour {
	public GameObject mo_title;
	
	private bool mb_titleIsShow = false;
	private Hashtable iTweenEffect = new Hashtable();
	
	void Start() {
		Hide();
	}
	
	void OnTriggerEnter(Collider collider) {  
		if(collider.tag == "Player") {
			Show();
		}
	}
	
	private void Show() {
		if(!mb_titleIsShow) {
			// Without a title object, the flag is never set, so this message is sent on every
			// entry.
			DynamicTutorialManager.Instance.receiveMessage(5);
			if(mo_title) {
				mb_titleIsShow = true;
				iTween.Stop(mo_title);
				iTweenEffect.Clear();
				iTweenEffect.Add("alpha", 1.0f);
				iTweenEffect.Add("time", 0.3f);
				iTween.FadeTo(mo_title, iTweenEffect);
				if(AudioManager.Instance != null) {
					AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_INTRO_TITLE_IN, Vector3.zero, AudioManager.SoundCategories.SFX_INTRO);
				}
			}
		}
	}
	
	private void Hide() {
		if(mo_title) {
			iTweenEffect.Clear();
			iTweenEffect.Add("alpha", 0.0f);
			// A 0.01 s fade makes the title invisible almost at once.
			iTweenEffect.Add("time", 0.01f);
			iTween.FadeTo(mo_title, iTweenEffect);
		}
	}
}

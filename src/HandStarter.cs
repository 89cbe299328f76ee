/*
 * On a trigger entry, brings out each hand in the hands array in turn, 0.5 seconds apart, and
 * plays the intro hand sound once. animToPlay indexes the next hand and becomes -1 when all are
 * out, so later entries only reach the sound guard.
 */
using UnityEngine;

public class HandStarter : MonoBehaviour {
	public GameObject[] hands;
	int animToPlay=0;
	
	bool handSndPlayed=false; // SND MOD
	
	private void OnDestroy(){
		for(int i=0; i<hands.Length; i++)
			hands[i] = null;
		hands = null;
	}
	
	private void OnTriggerEnter(Collider other){
		// A pending playHand call means a chain is running, so a second entry does not start
		// another.
		if(!IsInvoking("playHand"))
			playHand();
	}
	void playHand(){
		if (animToPlay!=-1) {
			hands[animToPlay].GetComponent<ZombieArmNoRig>().SetOut();
			animToPlay++;
			if(animToPlay>= hands.Length)
				animToPlay=-1;
			else
				Invoke("playHand",0.5f);
		}
		
		//SND
		if(!handSndPlayed && AudioManager.Instance){
			handSndPlayed = true;
			// plays only one time at the beginning
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_INTRO_HAND,AudioManager.SoundCategories.SFX_INTRO,true);
		}
	}
}

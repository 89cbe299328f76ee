/*
 * Requests one blood particle on its own GameObject after a random delay of 13 to 72 frames. The
 * counter starts at a whole number from 10 to 69, rises by one each frame, and fires once it
 * exceeds 80.
 */
using UnityEngine;

public class JointDetector : MonoBehaviour {
	private float nTimetoSplash;
	private bool bStarted;
	private float nTimeTODO = 80;
	
	// Use this for initialization
	void Awake () {
		nTimetoSplash = UnityEngine.Random.Range(10,70);
		bStarted = true;
	}
	
	void Update(){
		if(bStarted){
			if(nTimetoSplash++ > nTimeTODO){
				nTimetoSplash = 0;
				bStarted = false;
				CharacterSwitcher.Instance.ParticleGen.setParticle(
					CharacterSwitcher.Instance.ParticleGen.getBlood(), 
					gameObject, 
					new Vector3(0,0,0), 
					0.5f);
			}
		}
	}
}

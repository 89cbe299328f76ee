/*
 * Plays the board-hit sound whenever any collider enters this object's trigger, if an AudioManager
 * exists.
 */
using UnityEngine;

public class CollisionSoundBoard : MonoBehaviour 
{
	public AudioManager.SoundID oSoundID;
	public AudioManager.SoundCategories oCategory;
	
	public void OnTriggerEnter(Collider collider)
	{
		if (AudioManager.Instance)
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_BOARDHIT, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
	}
}

using UnityEngine;

// Check collision of exit level mechanic and trigger win behavior.
public class LevelExit : MonoBehaviour
{
	/// <summary>
	/// Exits are ignored after the first, since OnCollisionStay keeps calling OnTrigger on every
	/// frame of contact.
	/// </summary>
	private bool bExitOnce;
	
	// Launch win if player has touch level exit
	public void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == Tag.TagName.Player.ToString())
		{
           DynamicTutorialManager.Instance.receiveMessage((int)DynamicTutorialManager.EntityType.EXIT);
		   OnTrigger();
			
		}
	}
	
	// Launch win if player has touch level exit
	public void OnCollisionStay(Collision collision)
	{
		if (collision.collider.tag == Tag.TagName.Player.ToString())
		{
		   OnTrigger();
		}
	}
	
	public void OnTrigger()
	{
		// Only the full zombie, not in the middle of an action, can finish the level.
		if (CharacterSwitcher.Instance.IsFull&&!bExitOnce&&!CharacterSwitcher.Instance.ZombieFull_scriptRef.isInAction)
		{	
            DynamicTutorialManager.Instance.receiveMessage((int)DynamicTutorialManager.EntityType.NULL);
			
			bExitOnce = true;

            CharacterSwitcher.Instance.ZombieFull_scriptRef.PlayFinal();

            if(AudioManager.Instance != null)
            {
                AudioManager.Instance.StopAmbientSound();
            }
		}
	}
}

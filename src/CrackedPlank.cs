/*
 * Tracks what stands on a breakable plank and breaks it when enough player weight or a large crate
 * is on it. Trigger enter and exit keep a list of distinct objects inside, and Update recounts
 * that list each frame. BreakPlank spawns an explosion and frees the two halves as spinning
 * rigidbodies. Three seconds after breaking, the plank destroys itself, and Explode breaks it at
 * once and stops tracking.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrackedPlank : MonoBehaviour 
{
	public GameObject rightPlank;
	public GameObject leftPlank;
	public GameObject refExplosion;
	
	private float timeToDestroy = 3.0f;
	private GameObject oExplosion;
	private List<GameObject> oListItem = new List<GameObject>();
	private bool isTaken = false;
	private bool isBroken = false;
	
	private int countDownBeforeBreak = 0;
	private float currentTime = 0;
	private bool playCrackSnd = true;
	void Update ()
	{
		// The count is rebuilt from zero each frame, so objects that have left no longer weigh on
		// the plank.
		countDownBeforeBreak = 0;
		if (!isBroken)
		{
			CheckPlayer();
			CheckCrate();
			if (isBroken)
			{
				BreakPlank();
			}	
		}
		else
		{
			currentTime += Time.deltaTime;
			if(currentTime >= timeToDestroy)
			{
				Destroy(gameObject);
			}
		}
	}
	
	void OnDestroy(){
		if(oListItem != null){
			oListItem.Clear();
		}
		rightPlank = null;
		leftPlank = null;
		refExplosion = null;
		oListItem = null;
		oExplosion = null;	
		isTaken = false;
		isBroken = false;
		countDownBeforeBreak = 0;
		currentTime = 0;
		timeToDestroy = 0;
	}
	
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log(" >> OnTriggerEnter");
		
		isTaken = false;
		if (oListItem != null)
		{
			foreach (GameObject oItem in oListItem)
			{
				if (oItem == collider.gameObject)
				{
					isTaken = true;
				}	
			}
		}
		else{
			// After Explode the list is null, so nothing new is tracked.
			isTaken = true;
		}
		
		if (!isTaken)
		{
			if (collider.tag == Tag.TagName.LargeBox.ToString())
			{
				// A large box only counts if its centre is above the plank, not when it touches
				// the plank from below.
				if (collider.bounds.center.y > this.transform.position.y)
				{
					oListItem.Add (collider.gameObject);
				}
			}
			else
			{
				oListItem.Add (collider.gameObject);
			}
		}
		if (LevelEngine.Instance.IsLevelStarted && AudioManager.Instance && playCrackSnd)
			AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_BOARDCRACK, AudioManager.SoundCategories.SFX_BG);
	}
	
	void OnTriggerExit(Collider collider)
	{
		if (oListItem != null)
		{
			oListItem.Remove(collider.gameObject);
		}
	}
	
	private void CheckPlayer()
	{
		if (oListItem != null)
		{
			foreach (GameObject oItem in oListItem)
			{
				if(oItem != null)
				{
					// The head alone never counts, ZombieFull adds 2 and any other player part
					// adds 1, so a full zombie or two separate parts break the plank.
					if (oItem.tag == Tag.TagName.Player.ToString() && oItem.name != "ZombieHead")
					{
						if (oItem.name != "ZombieFull")
						{
							countDownBeforeBreak++;
						}
						else
						{
							countDownBeforeBreak += 2;
						}
					}
				}
			}
			
			if (countDownBeforeBreak >= 2)
			{
				isBroken = true;
			}
		}
	}
	
	private void CheckCrate()
	{
		if (oListItem != null)
		{
			foreach (GameObject oItem in oListItem)
			{
				if (oItem != null && oItem.tag == Tag.TagName.LargeBox.ToString())
				{
					isBroken = true;	
				}
			}
		}	
	}
	
	private void BreakPlank()
	{
		//dynamic tutorial
		DynamicTutorialManager.Instance.receiveMessage(15);	
		
		oExplosion = Instantiate(refExplosion, this.transform.position, Quaternion.identity) as GameObject;
		Destroy(oExplosion, 3.0f);

		rightPlank.AddComponent<Rigidbody>();
		leftPlank.AddComponent<Rigidbody>();

		Destroy(this.collider);

		if (AudioManager.Instance){
			playCrackSnd = false;
			AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_BOARDCRACK, AudioManager.SoundCategories.SFX_BG);
			AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_BOARDBREAK, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
		}

        rightPlank.AddComponent<CollisionSoundBoard>();
		leftPlank.AddComponent<CollisionSoundBoard>();
		
		Destroy(leftPlank.collider);
		Destroy(rightPlank.collider);

		// Random.Range with ints excludes the upper bound, so each half spins at 2 or 3 around z,
		// in opposite directions.
		leftPlank.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, Random.Range(2, 4) * -1);
		rightPlank.rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, Random.Range(2, 4));	
	}
	
	public void Explode()
	{
		// Empty the oListItem, clear the memory, set it null
		oListItem.Clear();
		// With the list null, later triggers add nothing, and because isBroken is set, Update goes
		// straight to the destroy countdown.
		oListItem = null;
		
		// Break the plank
		isBroken = true;
		BreakPlank();
	}
}

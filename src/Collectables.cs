/*
 * A level pickup that, on first contact with the player, reports itself to the level, hides its
 * children, spawns a collect effect and destroys itself 0.3 seconds later. Start reads saved
 * progress to choose between the already-collected mesh and an active trigger. The isTaken flag,
 * set in OnTriggerEnter, both blocks repeat pickups and starts the removal timer in Update.
 */
using UnityEngine;

public class Collectables : MonoBehaviour
{	
	public GameObject collectEffect;
	public Mesh meshTaken;
	public GameObject meshToChange;
	public int collectableID = 1;
	
	private GameObject refCollectEffect;
	private bool isTaken = false;
	private float currentTimer = 0;
	private float timeToGo = 0.3f;
	private int totGrabCollectable = 0;

	
	// Use this for initialization
	void Start () 
	{
		// For a pickup saved as collected, only the mesh is swapped to meshTaken. Only an
		// uncollected pickup has its box collider made a trigger here, and OnTriggerEnter depends
		// on that trigger.
		if(ProgressionManager.Instance.GetCollectable(collectableID,Scenes.CurrentLevel))
		{
			meshToChange.GetComponent<MeshFilter>().mesh = meshTaken;
		}
		else
		{
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isTaken)
		{
			currentTimer += Time.deltaTime;
			if (currentTimer >= timeToGo)
			{
				Destroy(refCollectEffect);
				Destroy(gameObject);
			}
		}
	}

    public void OnDestroy()
    {
        collectEffect = null;
        meshTaken = null;
        meshToChange = null;
        refCollectEffect = null;
    }
	
	public void OnTriggerEnter (Collider collider)
	{
		// TUTO PART HIT
		// hit zombie enter
		if ( collider.tag == Tag.TagName.Player.ToString() && !isTaken) 
		{
			DynamicTutorialManager.Instance.receiveMessage(14);
			// PickCollectable returns the running pickup count. TakeCollectable compares it with
			// the level's collectable list length, so the fifth pickup of five plays the
			// collect-all stinger and shows the perfect popup.
			totGrabCollectable = LevelEngine.Instance.PickCollectable(collectableID);
			
			isTaken = true;
			TakeCollectable();			
		}
	}				



	void TakeCollectable()
	{			
		foreach (Transform child in this.transform)
		{
			child.gameObject.active = false;
		}
		
		refCollectEffect =  Instantiate(collectEffect, transform.position, transform.rotation) as GameObject;
		
		if (AudioManager.Instance)
		{
            AudioManager.Instance.PlaySFX(
                AudioManager.SoundID.SFX_COLLECTABLE, 
                Vector3.zero, 
                AudioManager.SoundCategories.SFX_BG);
            if(totGrabCollectable == ProgressionManager.Instance.GetCollectableList(Scenes.currentLevel).Length)
            {
                AudioManager.Instance.PlayStingerAudio(AudioManager.SoundID.STNG_COLLECTALL);
                HudManager.Instance.popupPerfect.Show();
            }
		}
	}
}

using UnityEngine;

// Behavior of bird.
public class Bird : MonoBehaviour
{
	// The gameobject of the brain in the level
	private GameObject brain;
	
	// Position and rotation of the bird
	private Transform _transform;
	
	// Is the bird dead ?
	private bool dead;
	
	// Reference to the 3D model
	private GameObject birdModel;
	
	public float birdVelocity = 1;
	public float viewRadius = 5;
	public GameObject fallbackPosition;
	
	private Vector3 flyAwayDirection = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Bird behaviour is driven from outside this class; only trigger handling and the idle sound
	/// are handled here.
	/// </summary>
	private Toggle toggle = new Toggle();
	private Timer timerWaitForBird = new Timer();
	private float distance;
	private float speed;
	private bool idle;
	private bool flyTowardBrain;
	private bool flyTowardHideout;
	private bool flyAway;
	private Vector3 direction;
	private Anim anim;
	public GameObject crowAnimRoot;
	public GameObject feather_fx;

	private bool bPlayIdleSnd;
	private bool bPlayAttackSnd;
	
	private bool bDive = false;
	private bool bCatchZombie = false;
	
	void Awake()
	{
		_transform = transform;

		birdModel = (_transform.FindChild("Crow")).gameObject;
		
		anim = new Anim();

		bPlayIdleSnd = true;
		bPlayAttackSnd = true;
	}
	
	// Destroy linked resources from static class
	void OnDestroy()
	{
		crowAnimRoot = null;
		fallbackPosition = null;
		feather_fx = null;
		
		brain = null;
		_transform = null;
		birdModel = null;
		
		toggle=null;
		timerWaitForBird = null;
	}

	private void OnTriggerEnter(Collider other)
	{
		// Matches by object name; once a head is caught, the bird can no longer be killed by
		// traps.
		if(other.name == "ZombieHead")
		{
			bCatchZombie = true;
			other.gameObject.GetComponent<ZombieCtrlBase>().KillPlayer("birdbite",gameObject);
	
			// Both components fall between 0.5 and 1.5, so the bird always leaves up and to the
			// right.
			flyAwayDirection = new Vector3(Random.value + 0.5f, Random.value + 0.5f, 0).normalized;
		}

		if(!bCatchZombie && !dead)
		{
		
			// Check if the tag of entered collider is a trap.
		if(other.tag == "Pikes" || other.tag == "BearTrap" || other.tag == "CircularSaw" || other.tag == "ChainSaw")
		{
			// The bird is now dead !
			dead = true;
			
			LevelEngine.Instance.KillBird();
			
			// Check if the box is an bear trap
			if(other.tag == "BearTrap")
			{
				// A bird landing in a bear trap uses it up, leaving it harmless for the player.
				BearTrap bearTrap = other.GetComponent<BearTrap>();
				// Disable bear trap
				bearTrap.DeactivateTrap();
			}
			
			// Show feather effect
			Instantiate(feather_fx, _transform.position, new Quaternion());
			// Destroy the bird
			Destroy(gameObject);
			
			if (AudioManager.Instance)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_BIRDDIE, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
			}
		}
		}
	}
	
	private void playIdleSnd()
	{
		if(!LevelEngine.Instance.IsLevelEnded)
		{
			// Range(0,100) returns 0–99, so the sound plays about 49% of the time.
			bool randomPlayIdle = Random.Range(0, 100) > 50;
			
			if(randomPlayIdle && AudioManager.Instance)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_BIRDIDLE, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
			}
			bPlayIdleSnd = true;
		}
	}
}

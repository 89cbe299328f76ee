using UnityEngine;

/// <summary>
/// Spawn point.
/// Spawns the player, possibly in a different way depending on the setting \mStartIntro
/// Self-destructs after spawning the player.
/// </summary>
public class SpawnPoint : MonoBehaviour {
	public enum IntroType {
		FROM_GROUND,
		CHAPTER_1,
		FROM_LEFT,
		FROM_ABOVE,
	}

	// Design variables	
	public IntroType mStartIntro;		///< type of intro to play when the zombie spawns. this enum's values set which script will be added to the zombie.

	/* Spawn the player, set the intro for the zombie myself, then self-destruct. */
    private void Awake()
    {
		// The player prefab is placed at this spawn point's position and rotation and under the
		// same parent, so it sits where the designer put the marker.
		GameObject prefab = Instantiate(Resources.Load("Prefabs/Player"), transform.position, transform.rotation) as GameObject;
		prefab.transform.parent = this.transform.parent;

		Transform ZombieCtrl = prefab.transform.FindChild("ZombieFull");
		ZombieCtrlFull script = ZombieCtrl.GetComponent<ZombieCtrlFull>();
		// The intro must be set before this object goes away; the player has no other link to
		// mStartIntro.
		script.setIntro(mStartIntro);

		Destroy(gameObject);
    }
}

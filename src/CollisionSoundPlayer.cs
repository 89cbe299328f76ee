/*
 * Plays sounds as colliders cross this object's trigger: entry during a started level plays a
 * random oSoundID sound for non-Player colliders, and exit before the level ends may play a zombie
 * voice line when PlayVO is set.
 */
using UnityEngine;

public class CollisionSoundPlayer : MonoBehaviour {

    public AudioManager.SoundID oSoundID_VO;
    public AudioManager.SoundID oSoundID;
    public AudioManager.SoundCategories oCategory;
    public bool PlayVO = false;
    private int m_NbrRandom = 0;

    public void OnTriggerEnter(Collider collider)
    {
        if (LevelEngine.Instance.IsLevelStarted && collider.tag != Tag.TagName.Player.ToString() && AudioManager.Instance)
            AudioManager.Instance.PlayRandom(oSoundID, Vector3.zero, oCategory);
    } 

    public void OnTriggerExit(Collider collider)
    {
        if (LevelEngine.Instance.IsLevelStarted && !LevelEngine.Instance.IsLevelOver && PlayVO && AudioManager.Instance)
        {
            m_NbrRandom = Random.Range(0, 100);

            // Integer Random.Range excludes 100, so only 71 to 99 pass, a 29-in-100 chance.
            if (m_NbrRandom > 70)
                AudioManager.Instance.PlayVO(oSoundID_VO, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
        }
    } 
}

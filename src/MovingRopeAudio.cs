/*
 * Plays a random rope swing sound each time the absolute x component of the rotation quaternion
 * enters the range between 0 and 0.02, and re-arms once it leaves. For example, 0.05 then 0.01
 * plays once, staying at 0.01 stays silent, and 0.03 re-arms; exactly 0 counts as outside.
 */
using UnityEngine;

public class MovingRopeAudio : MonoBehaviour {

    private Transform mTransform;
    private bool bSfxIsPlayed = false;

    public void Start()
    {
        bSfxIsPlayed = false;
        mTransform = gameObject.transform;
    }

    public void Update()
    {
        if (!LevelEngine.Instance.IsLevelEnded)
        {
            float nAngle = Mathf.Abs(mTransform.rotation.x);
            if (nAngle > 0 && nAngle < 0.02 && !bSfxIsPlayed)
            {
                if (AudioManager.Instance)
                {
                    // PRI-14: Play random swing sound
                    AudioManager.Instance.PlayRandom(AudioManager.SoundID.SFX_ROPESWING, Vector3.zero, AudioManager.SoundCategories.SFX_BG);
                }
                bSfxIsPlayed = true;
            }
            else if (!(nAngle > 0 && nAngle < 0.02))
            {
                bSfxIsPlayed = false;
            }
        }
    }

    private void OnDestroy()
    {
        mTransform = null;
    }
}

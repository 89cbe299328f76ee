/*
 * Plays saw sounds when MoveUpSnd and MoveDownSnd are called. For a saw that is not always
 * running, UpIsOut decides which call uses playOutSnd, which plays SFX_SAWIN and starts
 * SFX_SAWLOOP, and which uses playInSnd, which plays SFX_SAWOUT. An always-running saw starts the
 * loop on its first MoveDownSnd, then plays the in sound only when PlayMoveSnd is set.
 */
using UnityEngine;

public class MovingSawAudio : MonoBehaviour
{
    public bool UpIsOut;
    public bool AlwaysRunning;
    public bool PlayMoveSnd;
    public bool DisableStopLoop;
    private bool bLoopEnabled;

    public void MoveUpSnd()
    {
        if (!AlwaysRunning)
        {
            if (UpIsOut)
            {
                playOutSnd();
            }
            else
            {
                playInSnd();
            }
        }
        else
        {
            if (PlayMoveSnd)
            {
                playInSnd();
            }
        }
    }

    public void MoveDownSnd()
    {
        if (!AlwaysRunning)
        {
            if (UpIsOut)
            {
                playInSnd();
            }
            else
            {
                playOutSnd();
            }
        }
        else
        {
            // bLoopEnabled is set only once startLoopSnd has actually started the loop, so without
            // an AudioManager the next call tries again.
            if( ! bLoopEnabled)
            {
                startLoopSnd();
            }
            else if (PlayMoveSnd)
            {
                playInSnd();
            }
        }
    }

    private void playOutSnd()
    {
        if (!LevelEngine.Instance.IsLevelEnded)
        {
            if (AudioManager.Instance)
            {
				// Play the sound always to avoid missing sounds
                AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_SAWIN, AudioManager.SoundCategories.SFX_BG, false, 0.0f);
                startLoopSnd();
            }
        }
        else
        {
            // Once the level has ended no sound plays. CancelInvoke stops every pending Invoke on
            // this component, not only startLoopSnd.
            if (IsInvoking("startLoopSnd"))
            {
                CancelInvoke();
            }
        }
    }

    private void playInSnd()
    {
        if (!LevelEngine.Instance.IsLevelEnded)
        {
            if (AudioManager.Instance)
            {
				// Void the glitch for the sound not being played for some scenarios
				AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.SFX_SAWOUT, AudioManager.SoundCategories.SFX_BG, false, 0.0f);
            }
        }
        else
        {
            if (IsInvoking("startLoopSnd"))
            {
                CancelInvoke();
            }
        }
    }

    private void startLoopSnd()
    {
        if (!LevelEngine.Instance.IsLevelEnded)
        {
            if (AudioManager.Instance)
            {
                AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_SAWLOOP, AudioManager.SoundCategories.SFX_BG);
                bLoopEnabled = true;
            }
        }
        else
        {
            if (IsInvoking("startLoopSnd"))
            {
                CancelInvoke();
            }
        }
    }

    public void stopLoopSnd()
    {
        AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_SAWLOOP, AudioManager.SoundCategories.SFX_BG);
    }
}

/*
 * Stores the sound-effect and music mute flags. Load both sets them and applies them through
 * CheckVolume. Init and the property setters only change the stored flags, so CheckVolume must be
 * called afterwards to take effect, and it needs AudioManager.Instance to exist.
 */
using UnityEngine;

public class OptionData : ScriptableObject {

	bool mb_FxIsMute = false;
    bool mb_MusIsMute = false;

    public void Init()
    {

        mb_FxIsMute = false;
        mb_MusIsMute = false;
    }

    public void Load(bool ib_FxIsMute , bool ib_MusIsMute)
    {
        mb_FxIsMute = ib_FxIsMute;
		mb_MusIsMute = ib_MusIsMute;
        CheckVolume();
    }	
	
	public void CheckVolume()
	{
        if (FX_isMute)
        {
            AudioManager.Instance.MuteVolumeSFX(true);
        }
        else
        {
            AudioManager.Instance.MuteVolumeSFX(false);
        }

        if (Mus_isMute)
        {
            AudioManager.Instance.MuteVolumeMUS(true);
        }
        else
        {
            AudioManager.Instance.MuteVolumeMUS(false);
        }
	}

	public bool FX_isMute {
		get {
			return mb_FxIsMute;
		}
		set {
			mb_FxIsMute = value;
		}
	}
	
	public bool Mus_isMute {
		get {
			return mb_MusIsMute;
		}
		set {
			mb_MusIsMute = value;
		}
	}


}

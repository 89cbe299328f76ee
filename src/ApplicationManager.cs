/*
 * A persistent singleton that survives scene loads, drops tween entries whose target object has
 * been destroyed, and runs scene changes. LoadScene stores the target id and starts a camera fade.
 * The fade's callback, OnFadeComplete, saves the profile, records the scene, loads the loading
 * screen and chooses music. The music choice splits the scene id into a prefix, which selects the
 * ambience, and a two-digit suffix, which selects the music. sPrevScene lets a reload of the same
 * id leave the current music running and keeps IsRestart true.
 */
using UnityEngine;
using System.Collections;
public class ApplicationManager : MonoBehaviour
{
    static ApplicationManager instance;
    string sPrevScene;
    bool isRestart = false;
    public bool IsRestart
    {
        set
        {
            isRestart = value;
        }
        get
        {
            return isRestart;
        }
    }

    public static ApplicationManager Instance
    {
        set
        {
            instance = value;
        }
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The first instance is kept across loads. Any later copy destroys its own GameObject, so the
    /// original reference is never replaced.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (iTween.tweens.Count > 0)
        {
            for (int i = 0; i < iTween.tweens.Count; i++)
            {
                Hashtable tween = (Hashtable)iTween.tweens[i];
                GameObject target = (GameObject)tween["target"];
                if (target == null)
                {
                    // The post-decrement puts the element that shifts into slot i back under the
                    // check. For [A, dead, B], i goes from 1 to 0 and then up to 1, so B is still
                    // tested.
                    iTween.tweens.RemoveAt(i--);
                    continue;
                }
            }
        }
    }

    void OnDestroy()
    {
        // Only the registered instance clears the reference, so destroying a duplicate in Awake
        // leaves the live one in place.
        if (Instance == this)
            Instance = null;
    }

    string sceneID;
    public void LoadScene(string _sceneID , float delayFadeOut)
    {
        // The id is kept in a field because the fade calls OnFadeComplete by name with no
        // arguments, so that method must not be renamed.
        sceneID = _sceneID;
        CameraFade.Instance.FadeOutWithCallback(gameObject, "OnFadeComplete", delayFadeOut);
    }
    public void OnFadeComplete()
    {
        if (ProfileManager.Instance)
            ProfileManager.Instance.SaveGame();
        Scenes.currentScene = sceneID;
        Application.LoadLevel(Scenes.Scene.LoadingScreen.ToString());
        Invoke("ResetVolumeSFX", 1.0f);
        checkPlayMusic(sceneID);
    }
    void ResetVolumeSFX()
    {
    }
    void checkPlayMusic(string _sceneID)
    {
        IsRestart = true;
        if (AudioManager.Instance)
        {
            int iNum = 1;
            // The id needs at least two characters or Substring throws. If the suffix is not
            // numeric, TryParse sets iNum to 0, so the initial 1 is lost. For example, "Bayou01"
            // gives 1 and "Bayou00" gives 0.
            int.TryParse(_sceneID.Substring(_sceneID.Length - 2, 2), out iNum);

            // The ambience playing is the last scene's: it stops before the type changes.
            if (_sceneID != sPrevScene)
                stopAmbientSnd();
            sCurrentAmbientType = _sceneID.Substring(0, _sceneID.Length - 2);
            // If the same id loads again, nothing below runs: the music and ambience continue,
            // IsRestart stays true and sPrevScene is unchanged.
            if (_sceneID != sPrevScene)
            {
                IsRestart = false;
                AudioManager.Instance.StopMusicSequence();
                // A positive suffix starts the level intro after two seconds. Zero or a negative
                // suffix switches to the slide-guitar sequence instead, and only exactly zero adds
                // the ambience loop.
                if (iNum > 0)
                {
                    Invoke("callLevelIntroMusic", 2.0f);
                }
                else
                {
                    AudioManager.Instance.StopMusic();
                    AudioManager.Instance.StartMusicSequence(AudioManager.SoundID.MUS_SLIDEGUITAR, AudioManager.SoundCategories.MUS_BG);

                    if (iNum == 0)
                    {
                        playAmbientSnd();
                    }
                }
                sPrevScene = _sceneID;
            }
        }
    }
    void callLevelIntroMusic()
    {
        if(ScreenManager.Instance == null)
        {
            stopAmbientSnd();
            AudioManager.Instance.StopMusic();
            // The returned duration schedules callLevelMusic, so the looping track starts when the
            // one-shot intro ends.
            float duration = AudioManager.Instance.PlayOnceSFX(AudioManager.SoundID.MUS_0, AudioManager.SoundCategories.MUS_BG, false, 0);
            Invoke("callLevelMusic", duration);
        }
        
    }
    void callLevelMusic()
    {
        // This is checked again because a ScreenManager may appear while the intro is playing.
        if(ScreenManager.Instance == null)
        {
            playAmbientSnd();
            AudioManager.Instance.PlayMusic(AudioManager.SoundID.MUS_1, AudioManager.SoundCategories.MUS_BG, true);
        }
    }
    //sound ambient
    string sCurrentAmbientType;
    void playAmbientSnd()
    {
        // Any type other than the three listed plays no ambience.
        switch (sCurrentAmbientType)
        {
			case "Bayou":
               AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Bayou, AudioManager.SoundCategories.SFX_BG);
                break;
			case "Beach":
                AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Beach, AudioManager.SoundCategories.SFX_BG);
                break;
			case "Desert":
                AudioManager.Instance.PlayLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Desert, AudioManager.SoundCategories.SFX_BG);
                break;
            default:
                stopAmbientSnd();
                break;
        }
    }
    void stopAmbientSnd()
    {
        // A null or unknown type matches no case and stops nothing.
        switch (sCurrentAmbientType)
        {
			case "Bayou":
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Bayou, AudioManager.SoundCategories.SFX_BG);
				break;
			case "Beach":
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Beach, AudioManager.SoundCategories.SFX_BG);
				break;
			case "Desert":
				AudioManager.Instance.StopLoopSFX(AudioManager.SoundID.SFX_AMBIENT_Desert, AudioManager.SoundCategories.SFX_BG);
				break;
        }
    }
   
}

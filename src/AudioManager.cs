/*
 * Loads every authored AudioSource from a child hierarchy at start, indexes them by SoundID, and
 * plays, fades, mutes and re-pitches them for the rest of the game. Start walks
 * AUDIO_MANAGER/<category>/<SoundID>/<variants>, fills MasterSoundList with the sources and
 * MasterFXArchive with 1-based, comma-separated positions per SoundID, and files each source's
 * authored volume into a music, VO or SFX dictionary. Every play method goes through getSoundByID,
 * which picks one variant at random, and volume changes are computed from the stored base volume
 * times VolumeRatio and a fader ratio. Update drives the frame-based music fades and the
 * slow-motion pitch change, and the object persists across scene loads as a single static
 * instance.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Static flag set in Awake and read through IsEnabled, so callers can ask whether a manager
	/// has woken without holding a reference.
	/// </summary>
	static private bool bEnabled = false;
	/// <summary>
	/// Set by PlayMusic and cleared by StopMusic; StopMusic only stops the current music source
	/// while this is true.
	/// </summary>
	private bool bIsPlaying = false;
	
	[HideInInspector]
	public bool VOPlaying = false;
	[HideInInspector]
	public bool SFXPlaying = false;

	#region SOUND ID Declare
	/// <summary>
	/// Each name must match a child object under a category node, and the ordinal is the index into
	/// MasterFXArchive and TemporaryFXArchive; an ID with no matching node gets no entry, so
	/// getSoundByID returns null for it.
	/// </summary>
	public enum SoundID
	{
		//MUSICS
		MUS_1,
		STNG_WIN,
		//SFX LEVEL
		SFX_BUTTON,
		SFX_LEVER,
		SFX_TRAP,
		SFX_BLOCKFALL,
		SFX_CRATEHITFLOOR,
		SFX_DETONATOR,
		SFX_EXPLOSION,
		SFX_COLLECTABLE,
		SFX_ROPEBREAK,
		//SFX ZOMBIE
		SFX_ZOMB_ATTACH,
		SFX_ZOMB_BRAINDROP,
		SFX_ZOMB_BRAINMOVE,
		SFX_ZOMB_DISMEMBER,
		SFX_ZOMB_FOOTSTEP,
		SFX_ZOMB_HANDSTEP,
		SFX_ZOMB_SELECT,
		SFX_ZOMB_LAND,
		SFX_ZOMB_HUDIN,
		SFX_ZOMB_JUMP,
		//SFX UI
		SFX_UI_CLICKLOCK,
		//VO ZOMBIE
		VO_ZOMBIE_DISMEMBER,
		VO_ZOMBIE_WALK,
		VO_ZOMBIE_ENDLEVEL,
		VO_ZOMBIE_DIE,
		
		SFX_SPIKESBREAK,
		SFX_ROPESWING,
		SFX_SPIKES,
		
		SFX_CHSAW_IDLE,
		SFX_CHSAW_IDLEREV,
		SFX_CHSAW_REV,
		SFX_SAWIN,
		SFX_SAWLOOP,
		SFX_SAWOUT,
		
		SFX_BIRDATTACK,
		SFX_BIRDDIE,
		SFX_BIRDIDLE,
		
		SFX_ROPECRACK,
		
		SFX_CRATESLIDE,
		
		SFX_DOGIDLE,
		SFX_DOGATTACK,
		
		SFX_CBELTIN,
		SFX_CBELTOUT,
		SFX_CBELTRUN,
		
		SFX_BOARDBREAK,
		SFX_BOARDCRACK,
		SFX_BOARDHIT,
		
		SFX_CROCATTACK,
		SFX_CROCDIE,
		
		SFX_MARIACHI_SLOT,
		STNG_MARIACHI,
		SFX_INTRO_BOOK,
		SFX_INTRO_BUS,
		SFX_INTRO_HAND,
		SFX_INTRO_TITLE_IN,
		SFX_ZOMB_OUT,
		SFX_DOGHURT,
		SFX_DOGBITES,
		SFX_STOMPERDOWN,
		SFX_STOMPERUP,
		SFX_STOMPERHIT,
		SFX_SAWKILL,
		SFX_ZOMB_SLIDE,
		VO_ZOMBIE_IDLE,
		VO_ZOMBIE_WALKHAND,
		SFX_UI_SCORE,
		SFX_UI_HUD_IN,
		STNG_COLLECTALL,
		MUS_0,
		MUS_SLIDEGUITAR,
		SFX_AMBIENT_Bayou,
		SFX_AMBIENT_Desert,
		SFX_AMBIENT_Beach,
		STNG_ZOMBRODIE,
		VO_ZOMBIE_BREAKLEG,
		SFX_OUTRO_BRAINHIT,
		SFX_OUTRO_BUSIN,
		SFX_OUTRO_BUSBACK,
		SFX_OUTRO_SLIDEIN,
		SFX_UI_BUYITEM,
		SFX_UI_MAPSELECT,
		SFX_UI_GASPUMP
	}
	
	/// <summary>
	/// Each name must match a child of the AUDIO_MANAGER node; categories with no matching child
	/// are skipped, and a category node's own AudioSource supplies the shared settings for its
	/// sounds.
	/// </summary>
	public enum SoundCategories
	{
		MUS_BG,
		SFX_BG,
		SFX_ZOMBIE_MOVEMENTS,
		SFX_UI,
		VO_ZOMBIE,
		SFX_INTRO,
		SFX_OUTRO,
	}
	#endregion
	
	#region VARIABLES
	// BOOLEAN 
	private bool bFadeDownMusic = false;
	private bool bFadeUpMusic = false;
	/// <summary>
	/// True from StartFadeDown until FadeUp finishes, so ChangeVolumeMUS and DynamicSoundChange
	/// leave the current music volume to the fade.
	/// </summary>
	private bool bInFade = false;
	/// <summary>
	/// Remembers that pitches were changed, so SlowMotionEffect resets them to 1 only once, when
	/// time scale returns to 0.9 or above.
	/// </summary>
	private bool bSlowMotion = false;
	
	// AUDIO SOURCE
	private AudioSource currentMusicAudioClip;
	
	// TRANSFORM
	private Transform AudioContainer = null;

	// INTEGER 
	private int nSoundFXCount;
	/// <summary>
	/// Frame steps taken by the running fade; reset to 0 by StartFadeDown and StartFadeUp.
	/// </summary>
	private int nFadeCount = 0;
	/// <summary>
	/// Length of a music fade in Update frames; each frame moves the volume by nFadeRatio, so a
	/// full fade spans 15 frames.
	/// </summary>
	private int nFadeDuration = 15;
	/// <summary>
	/// Size of the pool built by SetSoundContainer and scanned by CloneSound.
	/// </summary>
	private int nAVAILABLE_SOUND = 6;
	
	//	FLOAT
	public float VolumeRatio = 1f;
	/// <summary>
	/// Multipliers applied on top of VolumeRatio: ratioFaderMus for music, ratioFaderSFX for SFX
	/// and VO; stopAllDistraction drops ratioFaderSFX to 0.
	/// </summary>
	private float ratioFaderMus = 1f;
	private float ratioFaderSFX = 1f;
	
	/// <summary>
	/// Per-frame volume step of the current fade, computed by StartFadeDown or StartFadeUp.
	/// </summary>
	float nFadeRatio = 0;
	
	// STRING
	private string[] sPossibilities;
	
	/// <summary>
	/// Indexed by (int)SoundID; each entry is null or a comma-separated list of 1-based positions
	/// in MasterSoundList, such as "5,6,7" for three variants.
	/// </summary>
	private string[] MasterFXArchive;
	/// <summary>
	/// Same layout for TemporarySoundList; OnLevelWasLoaded sets it to null.
	/// </summary>
	private string[] TemporaryFXArchive;
	
	// LIST
	private System.Collections.Generic.List<AudioSource> MasterSoundList;
	private System.Collections.Generic.List<AudioSource> TemporarySoundList;

	/// <summary>
	/// Map each registered source to its volume at registration; volume changes multiply this base
	/// rather than the current volume, so repeated changes do not compound.
	/// </summary>
	private System.Collections.Generic.Dictionary<AudioSource, float> MasterListMusic;
	private System.Collections.Generic.Dictionary<AudioSource, float> MasterListVO;
	private System.Collections.Generic.Dictionary<AudioSource, float> MasterListSFX;
	
	/// <summary>
	/// Same grouping for the temporary sources; cleared on each scene load.
	/// </summary>
	private System.Collections.Generic.Dictionary<AudioSource, float> TempListMusic;
	private System.Collections.Generic.Dictionary<AudioSource, float> TempListVO;
	private System.Collections.Generic.Dictionary<AudioSource, float> TempListSFX;
	
	/// <summary>
	/// Pooled sources created by SetSoundContainer, used by CloneSound to play a sound at a world
	/// position.
	/// </summary>
	private System.Collections.Generic.List<AudioSource> oContainerSound;
	
	// MUSIC SEQUENCER
	private SoundID seqMusicID = AudioManager.SoundID.MUS_1;
	/// <summary>
	/// Kept in fields because PlayMusicSequence is rescheduled through Invoke, which passes no
	/// arguments.
	/// </summary>
	private AudioManager.SoundCategories seqMusicCat = AudioManager.SoundCategories.MUS_BG;
	#endregion
	
	#region INITIALISATION
	/// <summary>
	/// Set in Awake; the last manager to wake replaces any earlier one.
	/// </summary>
	private static AudioManager instance = null;

	public static AudioManager Instance
	{
		get{ return instance; }
	}
	
	static public bool IsEnabled()
	{
		return bEnabled;
	}

	#region Awake
	/// Awake
	/// Called during the initialization process when the script instance is being loaded.
	/// Avoid using references.
	public void Awake()
	{
		bEnabled = true;
		instance = this;
		bFadeDownMusic = false;
		bFadeUpMusic = false;
	}
	#endregion
	
	#region Start
	/// Start
	/// Called on the first frame when the script is enable just before any of 
	/// the Update methods are called the first time.
	public void Start()
	{
		// Every lookup in doMasterSoundList goes through this child, so it has to be found before
		// the lists are built.
		AudioContainer = transform.Find("AUDIO_MANAGER");
		
		// Keeps the manager and its sources across scene loads; OnLevelWasLoaded then only clears
		// the temporary lists.
		DontDestroyOnLoad(gameObject);
		
		// MASTER
		doMasterSoundList();
		// Order matters: the master pass sets nSoundFXCount, which sizes TemporaryFXArchive here.
		doTempSoundList(true);
		SetMasterVolume();
		SetSoundContainer();
	}
	#endregion
	#endregion
	
	#region UPDATE
	#region Update
	/// Update
	/// Called before rendering a frame
	public void Update()
	{
		// Runs every frame before the fades so pitch follows Time.timeScale.
		SlowMotionEffect();
		
		// At most one fade flag is set at a time, because each StartFade call clears the other.
		if (bFadeDownMusic)
		{
			FadeDown();
		}
		if (bFadeUpMusic)
		{
			FadeUp();
		}
	}
	#endregion

	#region OnDestroy
	/// OnDestroy
	/// Called when the script will be destroyed.
	public void OnDestroy()
	{

	}
	#endregion

	#region OnLevelWasLoaded
	/// OnLevelWasLoaded
	/// Called after sevral frames when loading a level if the script
	/// object persists into the new level.
	void OnLevelWasLoaded(int level)
	{
		// The manager persists across scenes, so only per-scene temporary entries are dropped;
		// master sources and their base volumes stay.
		doTrashOldSoundList();
	}
	#endregion
	
	#endregion
	
	#region SOUNDS LISTS
	private void SetSoundContainer()
	{
		oContainerSound = new System.Collections.Generic.List<AudioSource>();
		GameObject oPlayerSound;
		// Creates nAVAILABLE_SOUND child objects named sound_0 upward, each with a fresh
		// AudioSource at the origin, parented to the manager so they persist with it.
		for (int o=0; o<nAVAILABLE_SOUND; o++)
		{
			oPlayerSound = new GameObject("sound_"+o);
			oPlayerSound.transform.parent = transform;
			oPlayerSound.AddComponent<AudioSource>();
			oPlayerSound.transform.position = Vector3.zero;
			oContainerSound.Add(oPlayerSound.GetComponent(typeof(AudioSource)) as AudioSource);
		}
	}

	#region doMasterSoundList
	private void doMasterSoundList()
	{
		// Counts SoundID members to size the archive, so every ID has a slot even when no node
		// exists for it.
		nSoundFXCount = System.Enum.GetValues(typeof(AudioManager.SoundID)).Length;
		MasterSoundList = new System.Collections.Generic.List<AudioSource>();

		MasterListMusic = new System.Collections.Generic.Dictionary<AudioSource, float>();
		MasterListVO = new System.Collections.Generic.Dictionary<AudioSource, float>();
		MasterListSFX = new System.Collections.Generic.Dictionary<AudioSource, float>();
		
		MasterFXArchive = new string[nSoundFXCount];
		
		int nCategory = 0;
		int nCategoryMaster = 0;
		Transform soundcategory;
		Transform soundType;
		// Walks every category and, inside each, every SoundID, looking for a child named after
		// the ID; an ID found under two categories ends with the later category's entry.
		foreach (AudioManager.SoundCategories SFXcat in System.Enum.GetValues(typeof(AudioManager.SoundCategories)))
		{
			soundcategory = AudioContainer.Find(SFXcat.ToString());
			if (soundcategory != null)
			{
				// Reset per category and advanced once per SoundID, so it equals the ID's ordinal
				// when it indexes MasterFXArchive.
				nCategoryMaster = 0;
				
				// The category node's own AudioSource is read once; its settings are copied onto
				// single-source sounds below.
				AudioSetting oAudioSettingCategory = getAudioSetting(soundcategory.GetComponent<AudioSource>());
				foreach (AudioManager.SoundID SFXtype in System.Enum.GetValues(typeof(AudioManager.SoundID)))
				{
					soundType = soundcategory.Find(SFXtype.ToString());
					if (soundType != null)
					{
						bool bOneShot = false;
						int nSubCat = 0;
						string sSubCat = string.Empty;
						// Children of an ID node are variants: each joins the list and its 1-based
						// position is appended, so with 4 sources already listed three children
						// give "5,6,7,".
						foreach (Transform oSound in soundType)
						{
							bOneShot = true;
							AudioSource oSource = oSound.GetComponent<AudioSource>();
							
							addToVolumeController(oSource, true);
							MasterSoundList.Add (oSource);
							sSubCat += ""+MasterSoundList.Count+",";
							nSubCat += 1;
						}
						// No children: the ID node itself is the source and takes the category
						// settings except volume, so its own authored volume becomes the base.
						if (!bOneShot)
						{
							AudioSource oSource = soundType.GetComponent<AudioSource>();
							applyAudioSetting(oAudioSettingCategory, oSource);
							addToVolumeController(oSource, true);
							MasterSoundList.Add (oSource);
							MasterFXArchive[nCategoryMaster] = ""+MasterSoundList.Count;
						}
						else
						{
							// Drops the trailing comma so Split in getSoundByID yields only
							// numbers.
							sSubCat = sSubCat.Remove(sSubCat.Length-1);
							MasterFXArchive[nCategoryMaster] = sSubCat;
						}
					}
					
					nCategoryMaster++;
				}
			}
			nCategory++;
		}
	}
	#endregion
	
	#region doTempSoundList
	/// <summary>
	/// Allocates (bCreate true) or clears the temporary collections and gives TemporaryFXArchive a
	/// fresh slot per SoundID.
	/// </summary>
	private void doTempSoundList(bool bCreate)
	{
		if (bCreate)
		{
			TemporarySoundList = new System.Collections.Generic.List<AudioSource>();
			TempListMusic = new System.Collections.Generic.Dictionary<AudioSource, float>();
			TempListVO = new System.Collections.Generic.Dictionary<AudioSource, float>();
			TempListSFX = new System.Collections.Generic.Dictionary<AudioSource, float>();
		}
		else
		{
			TemporarySoundList.Clear();
			TempListMusic.Clear();
			TempListVO.Clear();
			TempListSFX.Clear();
		}
		
		TemporaryFXArchive = new string[nSoundFXCount];
		
		int nCategory = 0;
		int nCategoryMaster = 0;
		Transform soundcategory;
		Transform soundType;
		GameObject oPrefabSound = null;
		if (oPrefabSound != null)
		{
			AudioSetting oAudioSettingCategory;
			AudioSource oSource;
			Transform oSoundPrefabContainer = oPrefabSound.transform;
			foreach (AudioManager.SoundCategories SFXcat in System.Enum.GetValues(typeof(AudioManager.SoundCategories)))
			{
				soundcategory = oSoundPrefabContainer.Find(SFXcat.ToString());
				if (soundcategory != null)
				{
					nCategoryMaster = 0;
					
					oAudioSettingCategory = getAudioSetting(soundcategory.GetComponent<AudioSource>());
					
					foreach (AudioManager.SoundID SFXtype in System.Enum.GetValues(typeof(AudioManager.SoundID)))
					{
						soundType = soundcategory.Find(SFXtype.ToString());
						if (soundType != null)
						{
							bool bOneShot = false;
							int nSubCat = 0;
							string sSubCat = string.Empty;
							// Unlike the master pass, variants here also receive the category
							// settings.
							foreach (Transform oSound in soundType)
							{
								bOneShot = true;
								oSource = oSound.GetComponent<AudioSource>();
								applyAudioSetting(oAudioSettingCategory, oSource);
								
								addToVolumeController(oSource, false);
								TemporarySoundList.Add (oSource);
								sSubCat += ""+TemporarySoundList.Count+",";
								nSubCat += 1;
							}
							if (!bOneShot)
							{
								oSource = soundType.GetComponent<AudioSource>();
								applyAudioSetting(oAudioSettingCategory, oSource);
								
								addToVolumeController(oSource, false);
								TemporarySoundList.Add (oSource);
								TemporaryFXArchive[nCategoryMaster] = ""+TemporarySoundList.Count;
							}
							else
							{
								sSubCat = sSubCat.Remove(sSubCat.Length-1);
								TemporaryFXArchive[nCategoryMaster] = sSubCat;
							}
						}
						
						nCategoryMaster++;
					}
				}
				nCategory++;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Classifies a source by its GameObject name: containing MUS_ or STNG_ means music, VO_ means
	/// voice, anything else SFX. The current volume is stored as the base, and Dictionary.Add
	/// throws if the same source is added twice to one group.
	/// </summary>
	private void addToVolumeController(AudioSource oSound, bool bMaster)
	{
		GameObject oSource = oSound.gameObject;
		if (oSource.name.IndexOf("MUS_") != -1 || oSource.name.IndexOf("STNG_") != -1)
		{
			if (bMaster)
			{
				MasterListMusic.Add(oSound, oSound.volume);
			}
			else
			{
				TempListMusic.Add(oSound, oSound.volume);
			}
		}
		else if (oSource.name.IndexOf("VO_") != -1)
		{
			if (bMaster)
			{
				MasterListVO.Add(oSound, oSound.volume);
			}
			else
			{
				TempListVO.Add(oSound, oSound.volume);
			}
		}
		else
		{
			if (bMaster)
			{
				MasterListSFX.Add(oSound, oSound.volume);
			}
			else
			{
				TempListSFX.Add(oSound, oSound.volume);
			}
		}
	}
	
	#region getAudioSetting
	/// <summary>
	/// Snapshots ten AudioSource properties of a category node so they can be copied onto its
	/// sounds.
	/// </summary>
	public AudioSetting getAudioSetting(AudioSource oOriginal)
	{
		AudioSetting oSetting =	new AudioSetting()
									{
										priority = oOriginal.priority,
										volume = oOriginal.volume,
										pitch = oOriginal.pitch,
										panLevel = oOriginal.panLevel,
										pan = oOriginal.pan,
										spread = oOriginal.spread,
										dopplerLevel = oOriginal.dopplerLevel,
										minDistance = oOriginal.minDistance,
										maxDistance = oOriginal.maxDistance,
										rolloffMode = oOriginal.rolloffMode
									};
		
		return oSetting;
	}
	#endregion
	
	#region applyAudioSetting
	/// <summary>
	/// Copies every captured property except volume, so each sound keeps its own authored loudness.
	/// </summary>
	public void applyAudioSetting(AudioSetting oAudioSetting, AudioSource oCopy)
	{
		oCopy.priority = oAudioSetting.priority;
		oCopy.pitch = oAudioSetting.pitch;
		
		oCopy.panLevel = oAudioSetting.panLevel;
		oCopy.pan = oAudioSetting.pan;
		oCopy.spread = oAudioSetting.spread;
		oCopy.dopplerLevel = oAudioSetting.dopplerLevel;
		
		oCopy.minDistance = oAudioSetting.minDistance;
		oCopy.maxDistance = oAudioSetting.maxDistance;
		oCopy.rolloffMode = oAudioSetting.rolloffMode;
	}
	#endregion
	
	#region trashList
	/// <summary>
	/// Null checks keep this from throwing when the temporary collections were never created.
	/// </summary>
	private void doTrashOldSoundList()
	{
		if (TemporaryFXArchive != null)
		{
			TemporaryFXArchive = null;
		}
		if (TempListMusic != null)
		{
			TempListMusic.Clear();
		}
		if (TempListVO != null)
		{
			TempListVO.Clear();
		}
		if (TempListSFX != null)
		{
			TempListSFX.Clear();
		}
		if (TemporarySoundList != null)
		{
			TemporarySoundList.Clear();
		}
	}
	#endregion
	
	#endregion
	
	#region PLAY METHODS
	#region getSoundByID
	/// <summary>
	/// Splits the archive entry, picks one item uniformly with Random.Range (exclusive upper bound
	/// for ints) and turns the 1-based position back into a list index: "5,6,7" returns
	/// MasterSoundList[4], [5] or [6]; no entry returns null.
	/// </summary>
	public AudioSource getSoundByID(AudioManager.SoundID SFXID)
	{
		int nSFXID = (int)SFXID;

		AudioSource oSFXSound = null;
		
		int SoundIndex;
		
		if (MasterFXArchive[nSFXID] != null)
		{
			// ","[0] is the comma character, the separator written by the list builders.
			sPossibilities = MasterFXArchive[nSFXID].Split(","[0]);
			SoundIndex = System.Int32.Parse(sPossibilities[Random.Range(0,sPossibilities.Length)]);
			
			oSFXSound = MasterSoundList[SoundIndex-1];
		}
		return oSFXSound;
	}
	#endregion
	
	#region PlayMusic
	/// <summary>
	/// Replaces whatever music is playing with the chosen source and returns its clip length in
	/// seconds, or 0.5 when the ID has no source, which PlayMusicSequence then uses as its delay.
	/// </summary>
	public float PlayMusic(AudioManager.SoundID SFXID, AudioManager.SoundCategories _SoundCategories, bool isLooping)
	{
		float nMethodSoundDuration = 0.5f;
		
		// MUS_0 is stopped even when it is not the current music.
		if(getSoundByID(AudioManager.SoundID.MUS_0).isPlaying)
		{
			getSoundByID(AudioManager.SoundID.MUS_0).Stop();
		}
		if (currentMusicAudioClip != null)
		{
			currentMusicAudioClip.Stop();
			currentMusicAudioClip = null;
		}
		currentMusicAudioClip = getSoundByID(SFXID);
		if (currentMusicAudioClip != null)
		{
			if (isLooping)
			{
				currentMusicAudioClip.loop = true;
			}
			else
			{
				currentMusicAudioClip.loop = false;
			}
			
			// Applying Music Volume
			if (MasterFXArchive[(int)SFXID] != null)
			{
				// Restores the authored base volume, undoing any fade or zero left on this source;
				// VolumeRatio is not applied here.
				currentMusicAudioClip.volume = MasterListMusic[currentMusicAudioClip];
			}
			else if (TemporaryFXArchive[(int)SFXID] != null)
			{
				currentMusicAudioClip.volume = TempListMusic[currentMusicAudioClip];
			}
			currentMusicAudioClip.Play();
			
			bIsPlaying = true;
			nMethodSoundDuration = currentMusicAudioClip.clip.length;
			
			//Mute Sound
			if (ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
			{
				// Muting happens after Play, so the music keeps running silently until a later
				// volume change makes it audible.
				currentMusicAudioClip.volume = 0;
			}
		}
		return nMethodSoundDuration;
	}

	/// <summary>
	/// Starts a chain that replays the same music each time its clip ends, without using
	/// AudioSource looping.
	/// </summary>
	public void StartMusicSequence(AudioManager.SoundID _SFXID, AudioManager.SoundCategories _SoundCategories)
	{
		seqMusicID = _SFXID;
		seqMusicCat = _SoundCategories;
		PlayMusicSequence();
	}

	private void PlayMusicSequence()
	{
		float nClipDuration = PlayMusic(seqMusicID, seqMusicCat, false);
		// Invoke by name reschedules this method after the returned duration; the chain runs until
		// StopMusicSequence cancels it, which StopMusic does not do.
		Invoke("PlayMusicSequence", nClipDuration);
	}

	/// <summary>
	/// Stops the current source only; currentMusicAudioClip stays set, so CheckMusicPlaying still
	/// returns true afterwards.
	/// </summary>
	public void StopMusic()
	{		
		if (bIsPlaying)
		{
			if (currentMusicAudioClip)
			{
				currentMusicAudioClip.Stop();
			}
			bIsPlaying = false;
		}
	}

	public void StopMusicSequence()
	{
		CancelInvoke("PlayMusicSequence");
	}
	#endregion


	#region SFX
	#region PlaySFX

	/// <summary>
	/// A zero emitter plays the registered source itself; any other position plays a copy through
	/// CloneSound so several instances can overlap at different places.
	/// </summary>
	public void PlaySFX(AudioManager.SoundID SFXID, Vector3 emitter, AudioManager.SoundCategories _SoundCategories)
	{
		if (!ProgressionManager.Instance.OptionDataInfo.FX_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				//play sound
				if (emitter == Vector3.zero)
				{
					// Flag SFX playing
					SFXPlaying = true;
					sound.transform.position = emitter;
					// Play is skipped on a playing source, but setting time to 0 rewinds it, so a
					// repeat call restarts the sound either way.
					if (!sound.isPlaying)
					{
						sound.Play();
					}
					sound.time = 0;
				}
				else
				{
					//create temporary sound
					CloneSound(sound, emitter, sound);
				}
			}
		}
	}
	/// <summary>
	/// Same as PlaySFX except Play is called unconditionally, which restarts the source.
	/// </summary>
	public void PlayRandom(AudioManager.SoundID SFXID, Vector3 emitter, AudioManager.SoundCategories _SoundCategories)
	{
		if (!ProgressionManager.Instance.OptionDataInfo.FX_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				//play sound
				if (emitter == Vector3.zero)
				{
					// Flag SFX playing
					SFXPlaying = true;
					sound.transform.position = emitter;
					sound.Play();
				}
				else
				{
					//create temporary sound
					CloneSound(sound, emitter, sound);
				}
			}
		}
	}

	/// <summary>
	/// Starts a looping source only if it is not already playing, so repeated calls do not restart
	/// it. Unlike the other SFX methods it plays even when effects are muted, at volume 0.
	/// </summary>
	public void PlayLoopSFX(AudioManager.SoundID SFXID, AudioManager.SoundCategories _SoundCategories)
	{
		AudioSource sound = getSoundByID(SFXID);
		if (sound != null)
		{
			if (!sound.isPlaying)
			{
				// Flag SFX playing
				SFXPlaying = true;
				
				//play sound
				sound.loop = true;
				sound.Play();
				
				//Update Volume
				if (MasterListSFX.ContainsKey(sound))
				{
					// Example: base 0.8, VolumeRatio 0.5, ratioFaderSFX 1 gives 0.4. Sources
					// outside MasterListSFX keep their current volume.
					sound.volume = MasterListSFX[sound] * VolumeRatio * ratioFaderSFX;
				}
				
				//Mute Sound
				if (ProgressionManager.Instance.OptionDataInfo.FX_isMute)
				{
					sound.volume = 0;
				}
			}
		}
	}

	/// <summary>
	/// Returns how long the sound will play: 0.5 when muted, unknown or already playing, otherwise
	/// clip length minus _TimeStart, so a 2.0 s clip started at 0.5 returns 1.5.
	/// </summary>
	public float PlayOnceSFX(AudioManager.SoundID SFXID, AudioManager.SoundCategories _SoundCategories, bool _bLoop = false, float _TimeStart = 0f)
	{
		//Method Duration
		float nMethodSoundDuration = 0.5f;

		if (!ProgressionManager.Instance.OptionDataInfo.FX_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				if (!sound.isPlaying)
				{
					// Flag SFX playing
					SFXPlaying = true;
					
					//play sound
					if (_bLoop)
					{
						sound.loop = true;
					}
					else
					{
						sound.loop = false;
					}
					
					// Reactivates the object, which StopSFX or StopVO may have deactivated.
					sound.gameObject.active = true;
					sound.Play();
					if (MasterListSFX.ContainsKey(sound))
					{
						sound.volume = MasterListSFX[sound] * VolumeRatio * ratioFaderSFX;
						Debug.Log("INSTANCE AFFECTED : " + sound.name);
					}
					
					//Set Method Duration Time
					nMethodSoundDuration = sound.clip.length;
					// Seeking after Play starts the clip part way through.
					if (_TimeStart != 0)
					{
						sound.time = _TimeStart;
						nMethodSoundDuration -= _TimeStart;
					}
				}
			}
		}
		return nMethodSoundDuration;
	}

	/// <summary>
	/// Plays even while another voice line runs, unlike PlayRandomVO.
	/// </summary>
	public void PlayVO(AudioManager.SoundID SFXID, Vector3 emitter, AudioManager.SoundCategories _SoundCategories)
	{
		if (!ProgressionManager.Instance.OptionDataInfo.FX_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				// Flag VO playing
				VOPlaying = true;
				
				// StopVO deactivates the source once a play is over.
				sound.gameObject.active = true;
				sound.Play();
				StartCoroutine(StopVO(sound));
			}
		}
	}
	/// <summary>
	/// Drops the request rather than queueing it when a voice line is already flagged.
	/// </summary>
	public void PlayRandomVO(AudioManager.SoundID SFXID, Vector3 emitter, AudioManager.SoundCategories _SoundCategories)
	{
		if (!ProgressionManager.Instance.OptionDataInfo.FX_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				if (!VOPlaying)
				{
					// Flag VO playing
					VOPlaying = true;
					
					sound.gameObject.active = true;
					sound.Play();
					StartCoroutine(StopVO(sound));
				}
			}
		}
	}

	/// <summary>
	/// Plays a music cue at its authored volume and, through StingerMusic, ducks the current music
	/// for the cue's length.
	/// </summary>
	public void PlayStingerAudio(AudioManager.SoundID SFXID)
	{
		if (!ProgressionManager.Instance.OptionDataInfo.Mus_isMute)
		{
			AudioSource sound = getSoundByID(SFXID);
			if (sound != null)
			{
				//Apply Volume
				if (MasterFXArchive[(int)SFXID] != null)
				{
					sound.volume = MasterListMusic[sound];
				}
				else if (TemporaryFXArchive[(int)SFXID] != null)
				{
					sound.volume = TempListMusic[sound];
				}

				sound.Play();
				StartCoroutine(StingerMusic(sound));
			}
		}
	}

	/// <summary>
	/// Stops the source only if it is playing; its loop flag is left as set.
	/// </summary>
	public void StopLoopSFX(AudioManager.SoundID SFXID, AudioManager.SoundCategories _SoundCategories)
	{
		AudioSource sound = getSoundByID(SFXID);
		
		if (sound != null)
		{
			if (sound.isPlaying)
			{
				sound.Stop();
			}
		}
	}
	#endregion
	#endregion

	#region GetSoundInstance
	/// <summary>
	/// Wrapper over getSoundByID; the lookup uses the ID only.
	/// </summary>
	public AudioSource GetSound(AudioManager.SoundID _SoundID, AudioManager.SoundCategories _SoundCategories)
	{
		return getSoundByID(_SoundID);
	}
	#endregion
	
	/// <summary>
	/// Zeroes the SFX fader; it takes effect on later recomputations such as ChangeVolumeSFX or
	/// PlayLoopSFX, not on volumes already set.
	/// </summary>
	public void stopAllDistraction()
	{
		ratioFaderSFX = 0.0f;
	}
	#endregion
	
	#region VOLUME
	/// <summary>
	/// Recomputes every master SFX and VO volume from its base rather than scaling the current
	/// value.
	/// </summary>
	public void ChangeVolumeSFX(float VolumeValue)
	{
		VolumeRatio = VolumeValue;
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			audioclip.volume = MasterListSFX[audioclip] * VolumeRatio * ratioFaderSFX;
		}
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			audioclip.volume = MasterListVO[audioclip] * VolumeRatio * ratioFaderSFX;
		}
	}
	
	public void ChangeVolumeMUS(float VolumeValue)
	{
		// VolumeRatio is one field for both groups, so this also sets the ratio that later SFX
		// recomputations use.
		VolumeRatio = VolumeValue;
		foreach (AudioSource audioclip in MasterListMusic.Keys)
		{
			// While a fade runs, the current music is skipped so the per-frame fade keeps control
			// of its volume.
			if (!bInFade || audioclip != currentMusicAudioClip)
			{
				audioclip.volume = MasterListMusic[audioclip] * VolumeRatio * ratioFaderMus;
			}
		}
		
	}
	
	/// <summary>
	/// Uses the mute flag, which leaves volumes intact, unlike the FX_isMute path that writes 0
	/// into volume.
	/// </summary>
	public void MuteVolumeSFX(bool ib_Mute)
	{
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			audioclip.mute = ib_Mute;
		}
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			audioclip.mute = ib_Mute;
		}
	}
	
	public void MuteVolumeMUS(bool ib_Mute)
	{
		foreach (AudioSource audioclip in MasterListMusic.Keys)
		{
			audioclip.mute = ib_Mute;
		}
	}

	/// <summary>
	/// Stops looping master and temporary SFX whose object name does not contain AMBIENT, then
	/// recomputes SFXPlaying.
	/// </summary>
	public void StopAllLoopSFX()
	{
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null && audioclip.name.IndexOf("AMBIENT") == -1)
			{
				if (audioclip != null && audioclip.loop)
				{
					audioclip.Stop();
				}
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null && audioclip.name.IndexOf("AMBIENT") == -1)
			{
				if (audioclip != null && audioclip.loop)
				{
					audioclip.Stop();
				}
			}
		}
		CheckSFXPlaying();
	}
	/// <summary>
	/// Counterpart that stops only looping sources whose name contains AMBIENT.
	/// </summary>
	public void StopAmbientSound()
	{
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null && audioclip.name.IndexOf("AMBIENT") != -1)
			{
				if (audioclip != null && audioclip.loop)
				{
					audioclip.Stop();
				}
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null && audioclip.name.IndexOf("AMBIENT") != -1)
			{
				if (audioclip != null && audioclip.loop)
				{
					audioclip.Stop();
				}
			}
		}
		CheckSFXPlaying();
	}

	/// <summary>
	/// Silences looping SFX by volume while letting them play, so ResumeAllLoopSFX can bring back
	/// those still playing.
	/// </summary>
	public void MuteAllLoopSFX()
	{
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.loop)
				{
					Debug.Log("MUTE NAME 1: " + audioclip.name + " / " + audioclip.volume);
					audioclip.volume = 0;
					Debug.Log("MUTE VOLUME 1: " + audioclip.volume);
					Debug.Log("MUTE isPlaying 1: " + audioclip.isPlaying);
				}
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.loop)
				{
					Debug.Log("NAME 2: " + audioclip.name + " / " + audioclip.volume);
					audioclip.volume = 0;
					Debug.Log("VOLUME 2: " + audioclip.volume);
					Debug.Log("isPlaying 2: " + audioclip.isPlaying);
				}
			}
		}
	}

	/// <summary>
	/// Restores base times VolumeRatio times ratioFaderSFX on looping sources that are still
	/// playing.
	/// </summary>
	public void ResumeAllLoopSFX()
	{
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.loop && audioclip.isPlaying)
				{
					Debug.Log("RESUME NAME 1: " + audioclip.name + " / " + MasterListSFX[audioclip]);
					audioclip.volume = MasterListSFX[audioclip] * VolumeRatio * ratioFaderSFX;
					Debug.Log("RESUME VOLUME 1: " + audioclip.volume);
				}
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.loop && audioclip.isPlaying)
				{
					Debug.Log("RESUME NAME 2: " + audioclip.name);
					audioclip.volume = MasterListSFX[audioclip] * VolumeRatio * ratioFaderSFX;
					Debug.Log("RESUME VOLUME 2: " + audioclip.volume);
				}
			}
		}
	}
	#endregion
	
	#region COROUTINE/DURATION
	#region StopSFX
	/// <summary>
	/// Waits one clip length, then stops the source, recentres it on its parent and deactivates it
	/// before rechecking SFXPlaying; with no clip it does this at once.
	/// </summary>
	IEnumerator StopSFX(AudioSource oSFX)
	{
		if (oSFX.clip != null)
		{
			yield return new WaitForSeconds(oSFX.clip.length);
			oSFX.Stop();
			oSFX.transform.localPosition = Vector3.zero;
			oSFX.gameObject.active = false;
		}
		else
		{
			oSFX.Stop();
			oSFX.transform.localPosition = Vector3.zero;
			oSFX.gameObject.active = false;
		}
		
		CheckSFXPlaying();
	}
	#endregion
	
	#region StingerMusic
	/// <summary>
	/// Ducks only when a current music source exists, and forces the stinger not to loop. The wait
	/// subtracts 15/30 = 0.5 s, so the fade-up starts that long before the stinger ends.
	/// </summary>
	IEnumerator StingerMusic(AudioSource oSFX)
	{
		if (oSFX.clip != null && currentMusicAudioClip != null)
		{
			StartFadeDown();
			oSFX.loop = false;
			yield return new WaitForSeconds(oSFX.clip.length - (nFadeDuration /30f));
			StartFadeUp();
		}
	}
	#endregion
	
	#region StopVO
	/// <summary>
	/// Waits one clip length, stops and deactivates the source, then CheckVOPlaying clears
	/// VOPlaying if no voice source still plays.
	/// </summary>
	IEnumerator StopVO(AudioSource oSFX)
	{
		if (oSFX.clip != null)
		{
			yield return new WaitForSeconds(oSFX.clip.length);
			oSFX.Stop();
			oSFX.transform.localPosition = Vector3.zero;
			oSFX.gameObject.active = false;
		}
		else
		{
			oSFX.Stop();
			oSFX.transform.localPosition = Vector3.zero;
			oSFX.gameObject.active = false;
		}
		CheckVOPlaying();
	}
	#endregion
	#endregion
	
	#region FADE METHODS
	#region StartFadeDown
	/// <summary>
	/// The step is the current volume over nFadeDuration, so 0.6 / 15 = 0.04 per frame and FadeDown
	/// reaches about 0 after 15 Update calls.
	/// </summary>
	public void StartFadeDown()
	{
		if (currentMusicAudioClip)
		{
			bInFade = true;
			bFadeDownMusic = true;
			bFadeUpMusic = false;
			
			float levelSound = currentMusicAudioClip.volume;
			
			nFadeRatio = levelSound / nFadeDuration;
			nFadeCount = 0;
		}
	}
	#endregion
	
	#region StartFadeUp
	/// <summary>
	/// The step comes from the stored base volume, not the current one, so fading up from 0 over 15
	/// frames lands on the authored level; a source in neither group gets a step of 0.
	/// </summary>
	public void StartFadeUp()
	{
		if (currentMusicAudioClip)
		{
			bFadeDownMusic = false;
			bFadeUpMusic = true;
			
			float levelSound = 0;
			if (MasterListMusic.ContainsKey(currentMusicAudioClip))
			{
				levelSound = MasterListMusic[currentMusicAudioClip];
			}
			else if (TempListMusic.ContainsKey(currentMusicAudioClip))
			{
				levelSound = TempListMusic[currentMusicAudioClip];
			}
			nFadeRatio = levelSound / nFadeDuration;
			nFadeCount = 0;
		}
	}
	#endregion
	
	#region FadeDown
	/// <summary>
	/// Called from Update while bFadeDownMusic is set; one step per frame, so the fade's duration
	/// in seconds depends on frame rate.
	/// </summary>
	public void FadeDown()
	{
		if (currentMusicAudioClip)
		{
			if (nFadeCount < nFadeDuration)
			{
				nFadeCount += 1;
				currentMusicAudioClip.volume -= nFadeRatio;
			}
			else
			{
				bFadeDownMusic = false;
			}
		}
	}
	#endregion
	
	#region FadeUp
	/// <summary>
	/// After the last step it clears bInFade, handing the music volume back to ChangeVolumeMUS.
	/// </summary>
	public void FadeUp()
	{
		if (currentMusicAudioClip)
		{
			if (nFadeCount < nFadeDuration)
			{
				nFadeCount += 1;
				currentMusicAudioClip.volume += nFadeRatio;
			}
			else
			{
				bFadeUpMusic = false;
				bInFade = false;
			}
		}
	}	
	#endregion
	#endregion
	
	#region SPECIAL EFFECTS
	#region SlowMotionEffect
	/// <summary>
	/// Pitch follows time scale only strictly between 0.1 and 0.9, so 0.5 gives pitch 0.7; at 0.1
	/// or below, including 0, pitches are left as they are. Only master music sources are
	/// re-pitched.
	/// </summary>
	private void SlowMotionEffect()
	{
		// Slow Motion Sound tweaks
		if (Time.timeScale < 0.9f && Time.timeScale > 0.1f)
		{//Slow motion on
			bSlowMotion = true;
			
			//Fix for audio pitch issue with slow motion
			foreach (AudioSource audioclip in MasterListMusic.Keys)
			{
				audioclip.pitch = Time.timeScale + 0.2f;
			}
			foreach (AudioSource audioclip in MasterListSFX.Keys)
			{
				audioclip.pitch = Time.timeScale + 0.2f;
			}
			foreach (AudioSource audioclip in TempListSFX.Keys)
			{
				audioclip.pitch = Time.timeScale + 0.2f;
			}
			foreach (AudioSource audioclip in MasterListVO.Keys)
			{
				audioclip.pitch = Time.timeScale + 0.2f;
			}
			foreach (AudioSource audioclip in TempListVO.Keys)
			{
				audioclip.pitch = Time.timeScale + 0.2f;
			}
		}
		else if (bSlowMotion && Time.timeScale >= 0.9f)
		{//Slow motion off: back to the normal pitch
			bSlowMotion = false;
			// Resets the same five groups in one pass, once, because bSlowMotion is cleared first.
			foreach (System.Collections.Generic.Dictionary<AudioSource, float> list in new System.Collections.Generic.Dictionary<AudioSource, float>[] { MasterListMusic, MasterListSFX, TempListSFX, MasterListVO, TempListVO })
			{
				foreach (AudioSource audioclip in list.Keys)
				{
					audioclip.pitch = 1f;
				}
			}
		}
	}
	#endregion
	
	#region CloneSound
	/// <summary>
	/// Takes the first pooled source that is not playing; setting i to nAVAILABLE_SOUND ends the
	/// loop early. The copy gets the registered source's clip and current volume, centred pan, zero
	/// spread and no looping.
	/// </summary>
	private void CloneSound(AudioSource curSound, Vector3 emitter, AudioSource basePlayer)
	{
		AudioSource oFreeSound = null;
		for (int i=0; i<nAVAILABLE_SOUND; i++)
		{
			if (!oContainerSound[i].isPlaying)
			{
				oFreeSound = oContainerSound[i];
				i = nAVAILABLE_SOUND;
			}
		}
		
		if (oFreeSound != null)
		{
			oFreeSound.transform.localPosition= Vector3.zero;
			oFreeSound.transform.position = emitter;
			oFreeSound.pan = 0;
			oFreeSound.spread = 0;
		
			oFreeSound.volume = curSound.volume;
			oFreeSound.loop = false;
			oFreeSound.clip = null;
			oFreeSound.clip = curSound.clip;
			oFreeSound.Play();
		}
		else
		{
			// With the whole pool busy, the registered source moves to the emitter and PlayOneShot
			// layers the clip on it without cutting what it already plays.
			curSound.transform.position = emitter;
			curSound.PlayOneShot(curSound.clip);
		}
	}
	#endregion
	#endregion
	
	#region MISC
	#region SetMasterVolume
	private void SetMasterVolume()
	{
	}
	#endregion
	
	#region DynamicSoundChange
	/// <summary>
	/// Applies only the fader ratios to the base volumes, without VolumeRatio, for master and
	/// temporary groups; music is left alone during a fade.
	/// </summary>
	private void DynamicSoundChange()
	{
		Debug.Log("DynamicSoundChange");
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null)
			{
				audioclip.volume = MasterListSFX[audioclip] * ratioFaderSFX;
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null)
			{
				audioclip.volume = TempListSFX[audioclip] * ratioFaderSFX;
			}
		}
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			if (audioclip != null)
			{
				audioclip.volume = MasterListVO[audioclip] * ratioFaderSFX;
			}
		}
		foreach (AudioSource audioclip in TempListVO.Keys)
		{
			if (audioclip != null)
			{
				audioclip.volume = TempListVO[audioclip] * ratioFaderSFX;
			}
		}
		if (!bInFade)
		{
			foreach (AudioSource audioclip in MasterListMusic.Keys)
			{
				if (audioclip != null)
				{
					audioclip.volume = MasterListMusic[audioclip] * ratioFaderMus;
				}
			}
			foreach (AudioSource audioclip in TempListMusic.Keys)
			{
				if (audioclip != null)
				{
					audioclip.volume = TempListMusic[audioclip] * ratioFaderMus;
				}
			}
		}
	}
	#endregion
	
	#region CheckSFXPlaying / CheckVOPlaying
	/// <summary>
	/// Sets SFXPlaying to whether any non-null master or temporary SFX source is playing.
	/// </summary>
	void CheckSFXPlaying()
	{
		bool result = false;
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.isPlaying)
					result = true;
			}
		}
		foreach (AudioSource audioclip in TempListSFX.Keys)
		{
			if (audioclip != null)
			{
				if (audioclip.isPlaying)
					result = true;
			}
		}
		if (result)
		{
			SFXPlaying = true;
		}
		else
		{
			SFXPlaying = false;
		}
	}
	
	/// <summary>
	/// Sets VOPlaying to whether any master or temporary voice source is playing.
	/// </summary>
	void CheckVOPlaying()
	{
		bool result = false;
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			if (audioclip.isPlaying)
				result = true;
		}
		foreach (AudioSource audioclip in TempListVO.Keys)
		{
			if (audioclip.isPlaying)
				result = true;
		}		
		if (result)
		{
			VOPlaying = true;
		}
		else
		{
			VOPlaying = false;
		}
	}

	/// <summary>
	/// Reports whether a current music source is set, not whether it is audible or playing.
	/// </summary>
	public bool CheckMusicPlaying()
	{
		return currentMusicAudioClip != null;
	}

	/// <summary>
	/// Zeroes master VO and SFX volumes at once; music and temporary sources are untouched, and
	/// FadeUpAllSound brings the master levels back.
	/// </summary>
	public void FadeDownAllSound()
	{
		Debug.Log("FadeDownAllSound");
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			audioclip.volume = 0.0f;
		}
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			audioclip.volume = 0.0f;
		}
	}

	public void FadeUpAllSound()
	{
		Debug.Log("FadeUpAllSound");
		foreach (AudioSource audioclip in MasterListVO.Keys)
		{
			// Back to the authored volumes at the user's volume, as ChangeVolumeSFX sets them.
			audioclip.volume = MasterListVO[audioclip] * VolumeRatio * ratioFaderSFX;
		}
		foreach (AudioSource audioclip in MasterListSFX.Keys)
		{
			audioclip.volume = MasterListSFX[audioclip] * VolumeRatio * ratioFaderSFX;
		}
	}
	#endregion
	#endregion
}

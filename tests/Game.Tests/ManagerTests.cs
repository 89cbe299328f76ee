using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
	static AudioSource Sound(AudioManager.SoundID id)
	{
		return AudioManager.Instance.getSoundByID(id);
	}

	static void LoadScene(string scene)
	{
		Host.RunSeconds(1f);
		ApplicationManager.Instance.LoadScene(scene, 0.5f);
		RunUntil(delegate { return Application.loadedLevelName == Boot.LoadingScreen; }, 1f, "the loading screen");
		RunUntil(delegate { return Application.loadedLevelName == scene; }, 1f, scene);
	}

	// A scene change saves, passes the loading screen, plays the menu guitar or the level music, and a reload keeps it.
	[Fact]
	public void SceneChangeSavesAndPlaysTheMusicOfItsScene()
	{
		UiScene.Register();
		Host.RegisterScene("Beach03", delegate { new GameObject("CameraFade").AddComponent<CameraFade>(); });
		Managers();
		Host.Build(delegate { new GameObject("CameraFade").AddComponent<CameraFade>(); });
		ProgressionManager.Instance.MoneyDataInfo.BrainMoney = 321;
		LoadScene("UIScreen");
		Assert.Equal(321, PreviewLabs.PlayerPrefs.GetInt("01335_0MB_"));
		Assert.True(Sound(AudioManager.SoundID.MUS_SLIDEGUITAR).isPlaying);

		LoadScene("Beach03");
		Host.RunSeconds(2.5f);
		Assert.True(Sound(AudioManager.SoundID.MUS_0).isPlaying);
		Assert.False(Sound(AudioManager.SoundID.MUS_SLIDEGUITAR).isPlaying);
		Host.RunSeconds(30f);
		Assert.True(Sound(AudioManager.SoundID.MUS_1).isPlaying && Sound(AudioManager.SoundID.MUS_1).loop);
		Assert.True(Sound(AudioManager.SoundID.SFX_AMBIENT_Beach).isPlaying);

		LoadScene("Beach03");
		Host.RunSeconds(2.5f);
		Assert.True(Sound(AudioManager.SoundID.MUS_1).isPlaying);
		Assert.False(Sound(AudioManager.SoundID.MUS_0).isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	// ApplicationManager: on a scene change the ambience of the scene left stops, for another world's level or for the menus.
	[Fact]
	public void TheAmbienceOfTheSceneLeftStops()
	{
		UiScene.Register();
		foreach (string level in new string[] { "Desert02", "Bayou11" })
			Host.RegisterScene(level, delegate { new GameObject("CameraFade").AddComponent<CameraFade>(); });
		Managers();
		Host.Build(delegate { new GameObject("CameraFade").AddComponent<CameraFade>(); });
		LoadScene("Desert02");
		Host.RunSeconds(32.5f);
		Assert.True(Sound(AudioManager.SoundID.SFX_AMBIENT_Desert).isPlaying);
		LoadScene("Bayou11");
		Host.RunSeconds(32.5f);
		Assert.True(Sound(AudioManager.SoundID.SFX_AMBIENT_Bayou).isPlaying);
		Assert.False(Sound(AudioManager.SoundID.SFX_AMBIENT_Desert).isPlaying);
		LoadScene("UIScreen");
		Assert.False(Sound(AudioManager.SoundID.SFX_AMBIENT_Bayou).isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	// AudioManager: a voice plays again after its first play, a one-shot of a sound once looped plays once, and the pitch comes back after a slow motion.
	[Fact]
	public void SoundsPlayAgainOnceAndAtTheirPitch()
	{
		Managers();
		AudioManager audio = AudioManager.Instance;
		audio.PlayVO(AudioManager.SoundID.VO_ZOMBIE_IDLE, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
		Host.RunSeconds(3f);
		audio.PlayVO(AudioManager.SoundID.VO_ZOMBIE_IDLE, Vector3.zero, AudioManager.SoundCategories.VO_ZOMBIE);
		Assert.True(Sound(AudioManager.SoundID.VO_ZOMBIE_IDLE).isPlaying);

		audio.PlayLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		audio.StopLoopSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
		audio.PlayOnceSFX(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS, false, 0f);
		Host.RunSeconds(3f);
		Assert.False(Sound(AudioManager.SoundID.SFX_ZOMB_BRAINMOVE).isPlaying);

		Time.timeScale = 0.5f;
		Host.Frame();
		Time.timeScale = 1f;
		Host.Frame();
		Assert.Equal(1f, Sound(AudioManager.SoundID.MUS_1).pitch);
	}

	// AudioManager: with the sound volume lowered, loops and one-shots start at it, and loops resumed after the pause menu and the fade up of a level start come back to it.
	[Fact]
	public void SoundsKeepTheVolumeTheUserChose()
	{
		Managers();
		AudioManager audio = AudioManager.Instance;
		audio.ChangeVolumeSFX(0.5f);
		audio.PlayLoopSFX(AudioManager.SoundID.SFX_CRATESLIDE, AudioManager.SoundCategories.SFX_BG);
		audio.PlayOnceSFX(AudioManager.SoundID.SFX_LEVER, AudioManager.SoundCategories.SFX_BG, false, 0f);
		Assert.Equal(0.5f, Sound(AudioManager.SoundID.SFX_CRATESLIDE).volume);
		Assert.Equal(0.5f, Sound(AudioManager.SoundID.SFX_LEVER).volume);
		audio.MuteAllLoopSFX();
		audio.ResumeAllLoopSFX();
		Assert.Equal(0.5f, Sound(AudioManager.SoundID.SFX_CRATESLIDE).volume);
		audio.FadeDownAllSound();
		audio.FadeUpAllSound();
		Assert.Equal(0.5f, Sound(AudioManager.SoundID.SFX_LEVER).volume);
		Assert.Equal(0.5f, Sound(AudioManager.SoundID.VO_ZOMBIE_WALK).volume);
	}

	// ApplicationManager: a second manager object that comes with a scene goes, and the first stays the one Instance gives.
	[Fact]
	public void ASecondManagerGoesAndTheFirstStays()
	{
		GameObject managers = Managers();
		Managers();
		Assert.Same(managers.GetComponent<ApplicationManager>(), ApplicationManager.Instance);
	}

	// The persistent managers open the analytics session with the Android key and close it when they go.
	[Fact]
	public void AnalyticsSessionOpensWithTheManagersAndClosesWithThem()
	{
		GameObject managers = Managers();
		Assert.Equal(managers.GetComponent<FlurryManager>().mANDROID_API_KEY, FlurryAgent.Instance.sessionKey);
		Object.Destroy(managers);
		Host.Frame();
		Assert.Null(FlurryAgent.Instance.sessionKey);
	}
}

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
		RunUntil(delegate { return Application.loadedLevelName == "LoadingScreen"; }, 1f, "the loading screen");
		RunUntil(delegate { return Application.loadedLevelName == scene; }, 1f, scene);
	}

	// Job 3: a scene change saves, passes the loading screen, plays the menu guitar or the level music, and a reload keeps it.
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

	// Job 30: the persistent managers open the analytics session with the Android key and close it when they go.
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

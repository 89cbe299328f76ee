using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static GameObject Option(string name)
	{
		return UiScene.menu.mo_optionScreen.transform.Find(name).gameObject;
	}

	static Transform TutorialPage(int index)
	{
		return UiScene.tutorial.transform.Find("container/containerPanels").GetChild(index);
	}

	static GameObject TutorialBackground()
	{
		return UiScene.tutorial.GetComponentInChildren<BoxCollider>().gameObject;
	}

	// Each main menu button opens its page and each page's back returns; an open popup refuses them.
	[Fact]
	public void MainMenuButtonsOpenTheirPages()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.MainMenu);
		Tap(UiScene.menu.btnPlay, UiScene.cam);
		Assert.Equal("LevelSelectorScene", UiScene.Active);
		Host.RunSeconds(1.5f);
		Tap(UiScene.Find("LevelSelectorScene/btnBack"), UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);
		Tap(UiScene.menu.btnHowTo, UiScene.cam);
		Assert.Equal("HowToScene", UiScene.Active);
		Tap(UiScene.Find("HowToScene/btnBack"), UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);
		Tap(UiScene.menu.btnStore, UiScene.cam);
		Assert.Equal("StoreScene", UiScene.Active);
		Host.RunSeconds(1f);
		Tap(UiScene.Find("StoreScene/btnBack"), UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);
		Tap(UiScene.menu.btnOpenFeint, UiScene.cam);
		Assert.Equal(WarningPopup.PopupType.NO_INTERNET_MAIN_MENU, UiScene.menu.mo_popup.popupType);
		Tap(UiScene.menu.btnPlay, UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);
		Assert.Empty(Host.Exceptions);
	}

	// The options popup mutes effects and music, its icons follow, and the next start keeps both muted.
	[Fact]
	public void OptionsMuteEffectsAndMusicAndTheProfileKeepsIt()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.MainMenu);
		Tap(UiScene.menu.btnOption, UiScene.cam);
		Tap(Option("btn_fx"), UiScene.cam);
		Tap(Option("btn_music"), UiScene.cam);
		Assert.True(Option("btn_fx/mute").active && Option("btn_music/mute").active);
		Assert.True(AudioManager.Instance.getSoundByID(AudioManager.SoundID.SFX_UI_SCORE).mute);
		Assert.True(AudioManager.Instance.getSoundByID(AudioManager.SoundID.MUS_1).mute);
		Tap(UiScene.menu.mo_optionScreen.btnNo, UiScene.cam);
		Tap(UiScene.menu.btnPlay, UiScene.cam);
		Assert.Equal("LevelSelectorScene", UiScene.Active);
		Host.Quit();

		Restart();
		Managers();
		Assert.True(ProgressionManager.Instance.OptionDataInfo.FX_isMute && ProgressionManager.Instance.OptionDataInfo.Mus_isMute);
		Assert.True(AudioManager.Instance.getSoundByID(AudioManager.SoundID.MUS_1).mute);
		Assert.Empty(Host.Exceptions);
	}

	// A swipe on the How-To pages brings the next page to the centre and lights its dot.
	[Fact]
	public void HowToPagesFollowASwipe()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.HowTo);
		UiScene.Swipe(TutorialBackground(), -30, 0);
		Host.RunSeconds(2f);
		Assert.InRange(TutorialPage(1).position.x, -1f, 1f);
		TutorialSelectorDot[] dots = UiScene.tutorial.GetComponentsInChildren<TutorialSelectorDot>();
		Assert.Equal(Color.red, dots[1].renderer.material.color);
		Assert.Equal(Color.white, dots[0].renderer.material.color);
		Assert.Empty(Host.Exceptions);
	}

	// TutorialManager: the move tutorial shown outside a level, with no back button, is set up and closes on a tap of its background.
	[Fact]
	public void TheMoveTutorialOutsideALevelClosesOnATap()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.HowTo);
		UiScene.tutorial.ForceKillTutorial();
		UiScene.tutorial.mPageList.Add(UiScene.tutorial.mPageList[0]);
		UiScene.tutorial.ShowTutorial(HudManager.HELP_TYPE.Tutorial_Move, UiScene.cam);
		Host.Frame();
		Tap(TutorialBackground(), UiScene.cam);
		Assert.False(UiScene.tutorial.getTutoShow());
		Assert.Empty(Host.Exceptions);
	}

	// LevelSelectorWorld: a page carousel destroyed within its scene takes its pages with it.
	[Fact]
	public void ADestroyedCarouselTakesItsPagesWithIt()
	{
		GameObject page = Host.Prefab(delegate { return new GameObject("Page").AddComponent<StyleSheet>().gameObject; });
		GameObject dot = Host.Prefab(delegate { GameObject go = new GameObject("Dot"); go.AddComponent<MeshRenderer>(); go.AddComponent<StyleSheet>(); go.AddComponent<TutorialSelectorDot>(); return go; });
		LevelSelectorWorld carousel = null;
		Host.Build(delegate
		{
			carousel = new GameObject("Carousel").AddComponent<LevelSelectorWorld>();
			carousel.mPageList = new List<GameObject> { page, page };
			carousel.mDotSelector = dot;
			carousel.mRefTr = carousel.transform;
		});
		carousel.ShowTutorial(HudManager.HELP_TYPE.none);
		Host.Frame();
		Object.Destroy(carousel.gameObject);
		Host.Frame();
		Assert.Null(GameObject.Find("containerPanels"));
		Assert.Empty(Host.Exceptions);
	}

	// Credits from the options scroll the list and back returns; after the last level the ending plays first.
	[Fact]
	public void CreditsOpenFromTheOptionsAndAfterTheLastLevel()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.MainMenu);
		Tap(UiScene.menu.btnOption, UiScene.cam);
		Tap(Option("btn_Credits"), UiScene.cam);
		Assert.Equal("CreditsScene", UiScene.Active);
		Host.RunSeconds(5f);
		Assert.True(UiScene.credits.mtr_cameraCredits.position.y < 0);
		Tap(UiScene.credits.mo_btnBack, UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);

		ProgressionManager.Instance.CreditsComingFromGame = true;
		UiScene.Open(ScreenManager.Screens.Credits);
		Assert.True(UiScene.credits.animZombro.animation.IsPlaying("Ending"));
		Assert.False(UiScene.credits.State_credits.active);
		Host.RunSeconds(5f);
		Assert.True(UiScene.credits.State_credits.active);
		Assert.True(UiScene.credits.mtr_cameraCredits.position.y < 0);
		Assert.Empty(Host.Exceptions);
	}

	// ScreenManager: back returns to the page the store was opened from; a page opened by another scene goes back to the main menu.
	[Fact]
	public void BackReturnsToThePageLeft()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.Store);
		Tap(UiScene.Find("StoreScene/btnBack"), UiScene.cam);
		Assert.Equal("MainMenuScene", UiScene.Active);
		Tap(UiScene.menu.btnPlay, UiScene.cam);
		Host.RunSeconds(1.5f);
		Tap(UiScene.Find("LevelSelectorScene/btnStore"), UiScene.cam);
		Host.RunSeconds(1f);
		Tap(UiScene.Find("StoreScene/btnBack"), UiScene.cam);
		Assert.Equal("LevelSelectorScene", UiScene.Active);
	}

	// EventManager: the options register their buttons again on each opening, and a tap still toggles once.
	[Fact]
	public void ReopenedOptionsToggleOncePerTap()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.MainMenu);
		Tap(UiScene.menu.btnOption, UiScene.cam);
		Tap(UiScene.menu.mo_optionScreen.btnNo, UiScene.cam);
		Tap(UiScene.menu.btnOption, UiScene.cam);
		Tap(Option("btn_fx"), UiScene.cam);
		Assert.True(ProgressionManager.Instance.OptionDataInfo.FX_isMute);
	}

	// EventManager: a swipe lifted off the How-To background (release outside) still settles on the nearest page.
	[Fact]
	public void HowToSwipeLiftedOffTheBackgroundStillSettles()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.HowTo);
		UiScene.Swipe(TutorialBackground(), -30, 200);
		Host.RunSeconds(2f);
		Assert.InRange(TutorialPage(1).position.x, -1f, 1f);
	}
}

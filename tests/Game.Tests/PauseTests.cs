using UnityEngine;
using Xunit;

public class PauseTests : LevelPlayTest
{
	static void TapMenu(GameObject button)
	{
		Tap(button, PauseMenu.Instance.oCamera);
	}

	// Pause stops the level under the menu; resume brings it back; quit asks, then leaves for the main menu.
	[Fact]
	public void PauseResumesAndQuits()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		TapHud(HudManager.Instance.btnPause);
		Assert.NotNull(PauseMenu.Instance);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(HudManager.Instance.btnPause.active);
		TapMenu(PauseMenu.Instance.btn_resume);
		Assert.Null(PauseMenu.Instance);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(HudManager.Instance.btnPause.active);

		TapHud(HudManager.Instance.btnPause);
		TapMenu(PauseMenu.Instance.btn_mainMenu);
		Answer(WarningPopup.PopupType.GOTOMAINMENU, true);
		Arrive("UIScreen");
		Assert.Equal(ScreenManager.Screens.MainMenu, ProgressionManager.Instance.ScreenToLoad);
		Assert.Empty(Host.Exceptions);
	}

	// PauseMenu and HudManager.ShowlevelSelectorSection: No on the quit question brings the menu back working; yes from a Desert level opens the Desert level list.
	[Fact]
	public void QuitToTheLevelListOfTheWorld()
	{
		Managers();
		LevelScene.Register("Desert02", null);
		LevelScene.Play("Desert", 2);
		TapHud(HudManager.Instance.btnPause);
		TapMenu(PauseMenu.Instance.btn_levelSelector);
		Answer(WarningPopup.PopupType.GOTOLEVELSELECTOR, false);
		Assert.False(HudManager.Instance.popupBrain.isShow);
		Assert.Equal(Vector3.zero, PauseMenu.Instance.transform.localPosition);
		TapMenu(PauseMenu.Instance.btn_levelSelector);
		Answer(WarningPopup.PopupType.GOTOLEVELSELECTOR, true);
		Arrive("UIScreen");
		Assert.Equal(ScreenManager.Screens.LevelSelectorDesert, ProgressionManager.Instance.ScreenToLoad);
		Assert.Empty(Host.Exceptions);
	}

	static bool TimePopupShown()
	{
		return HudManager.Instance.TimePopupRef.gameObject.active;
	}

	// The popup hidden by the HUD goes and the level runs; the zombie left idle gets the popup every minute, resumed; when the time score runs out (150 s) it comes again, and Replay plays the level anew.
	[Fact]
	public void TheTimePopupComesWhenTheTimeScoreRunsOut()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Enter("Beach", 3);
		float start = Time.time;
		LevelScene.Started();
		TimePopup popup = HudManager.Instance.TimePopupRef;
		HudManager.Instance.ShowPopupTime();
		HudManager.Instance.HidePopupTime();
		Assert.False(TimePopupShown());
		Assert.True(HudManager.Instance.btnPause.active);
		for (int i = 0; i < 2; i++)
		{
			RunUntil(TimePopupShown, 70f, "the idle popup");
			Tap(popup.btnResume, popup.oCamera);
			Assert.False(TimePopupShown());
			Assert.Equal(1f, Time.timeScale);
		}
		RunUntil(TimePopupShown, 40f, "the time popup");
		Assert.InRange(Time.time - start, 149f, 151f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(HudManager.Instance.btnPause.active);
		LevelEngine played = LevelEngine.Instance;
		Tap(popup.btnReplay, popup.oCamera);
		RunUntil(delegate { return LevelEngine.Instance != null && LevelEngine.Instance != played; }, 5f, "the level again");
		Assert.Empty(Host.Exceptions);
	}

	// TimePopup.CheckAsk: "don't ask again" ticked keeps both triggers quiet for good; the save keeps it.
	[Fact]
	public void DontAskAgainSilencesTheTimePopup()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		TimePopup popup = HudManager.Instance.TimePopupRef;
		RunUntil(TimePopupShown, 70f, "the idle popup");
		Tap(popup.btnCheckAsk, popup.oCamera);
		Assert.True(popup.btnCheckAsk.transform.Find("Check").gameObject.active);
		Tap(popup.btnResume, popup.oCamera);
		Assert.False(Host.RunUntil(TimePopupShown, 30 * 150));
		Assert.Empty(Host.Exceptions);
		Host.Quit();
		Restart();
		Managers();
		Assert.True(ProgressionManager.Instance.WantPopupTime);
	}

	static PowerUpData Mariachis()
	{
		return ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi);
	}

	// Taps the piñata's slot to stop it; returns the score it stopped on.
	static int StopPinata()
	{
		Pinata pinata = (Pinata)Object.FindObjectOfType(typeof(Pinata));
		Host.RunFrames(5);
		TapHud(pinata.gameObject);
		return int.Parse(pinata.mScoreText.Text);
	}

	// Level 6 gives a free Mariachi and 100 brains; the Mariachi, used from the pause menu, skips the level with the piñata's score, all cans and perfect.
	[Fact]
	public void TheFreeMariachiSkipsTheLevel()
	{
		Managers();
		int brains = ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
		LevelScene.Register("Beach06", null);
		LevelScene.Play("Beach", 6);
		Answer(WarningPopup.PopupType.GETMARIACHI, true);
		Assert.Equal(1, Mariachis().InStock);
		Answer(WarningPopup.PopupType.GETBRAIN, true);
		Assert.Equal(brains + 100, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);
		Assert.False(LevelEngine.Instance.IsPause);

		TapHud(HudManager.Instance.btnPause);
		Assert.Equal("1", PauseMenu.Instance.txt_mariachi.Text);
		TapMenu(PauseMenu.Instance.btn_mariachi);
		Answer(WarningPopup.PopupType.USEMARIACHI, true);
		Assert.Equal(0, Mariachis().InStock);
		int score = StopPinata();
		RunUntil(delegate { return WinPopup.Instance != null; }, 10f, "the results popup");
		Assert.Equal(3000 + score, ScoreManager.Instance.GetScore(5));
		Assert.Equal(3, ProgressionManager.Instance.GetLevelCollectableCount(5));
		Assert.True(ProgressionManager.Instance.GetLevel(6).mb_perfect);
		Assert.Empty(Host.Exceptions);
	}

	// The Mariachi stock: the gift comes once for good; the time popup's Mariachi takes one and skips; with none left the pause menu offers the store's accessories.
	[Fact]
	public void MariachiStock()
	{
		Managers();
		LevelScene.Register("Beach06", null);
		LevelScene.Play("Beach", 6);
		RunUntil(delegate { return HudManager.Instance.popupBrain.isShow; }, 2f, "the gift");
		Host.Quit();
		Restart();
		Managers();
		LevelScene.Register("Beach06", null);
		LevelScene.Play("Beach", 6);
		Host.RunSeconds(2f);
		Assert.False(HudManager.Instance.popupBrain.isShow);
		Assert.Equal(1, Mariachis().InStock);

		TimePopup popup = HudManager.Instance.TimePopupRef;
		RunUntil(TimePopupShown, 70f, "the idle popup");
		Tap(popup.btnMariachi, popup.oCamera);
		Assert.Equal(0, Mariachis().InStock);
		Assert.NotNull(Object.FindObjectOfType(typeof(Pinata)));
		Assert.False(TimePopupShown());

		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		TapHud(HudManager.Instance.btnPause);
		TapMenu(PauseMenu.Instance.btn_mariachi);
		Answer(WarningPopup.PopupType.GOBUYMARIACHI, true);
		Arrive("UIScreen");
		Assert.Equal(ScreenManager.Screens.Store, ProgressionManager.Instance.ScreenToLoad);
		Assert.Equal(StoreScene.Tables.Accessories, ProgressionManager.Instance.storeCurrentTable);
		Assert.Empty(Host.Exceptions);
	}
}

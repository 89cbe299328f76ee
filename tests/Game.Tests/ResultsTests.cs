using UnityEngine;
using Xunit;

public class ResultsTests : LevelPlayTest
{
	// The last level of a section, with every can of the section, pays both section rewards (+20 brains) in a popup, then counts up to the buttons.
	[Fact]
	public void TheLastLevelOfAFullSectionPaysBothSectionRewards()
	{
		Managers();
		for (int level = 1; level <= 4; level++) Done(level, 3);
		int brains = ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
		WinPopup win = Win("Beach", 5, 3);
		Answer(WarningPopup.PopupType.GETBRAIN, true);
		Assert.Equal("x20", HudManager.Instance.popupBrain.ms_qteBrain.Text);
		Assert.Equal(brains + 20, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);
		RunUntil(delegate { return win.btnNext.active; }, 30f, "the buttons");
		Assert.Equal(ScoreManager.Instance.GetScore(4).ToString(), win.mTotalScorePts.Text);
		Assert.Equal("3000", win.mCollectablePts.Text);
		Assert.Empty(Host.Exceptions);
		Host.Quit();
		Restart();
		Managers();
		SectionData section = ProgressionManager.Instance.GetSection(1, 1);
		Assert.True(section.SectionCompleted && section.SectionFullCompleted);
		Assert.Equal(brains + 20, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);
	}

	// WinPopup.ShowScore: each section reward is paid once, whichever comes first (completed: ENDPOPUP_BRAIN01, then full: ENDPOPUP_BRAIN02), and never again.
	[Fact]
	public void EachSectionRewardIsPaidOnce()
	{
		Managers();
		for (int level = 1; level <= 4; level++) Done(level, 0);
		int brains = ProgressionManager.Instance.MoneyDataInfo.BrainMoney;
		Win("Beach", 5, 0);
		Answer(WarningPopup.PopupType.GETBRAIN, true);
		Assert.Equal("ENDPOPUP_BRAIN01 x10", HudManager.Instance.popupBrain.definition.Text + " " + HudManager.Instance.popupBrain.ms_qteBrain.Text);
		Assert.Equal(brains + 10, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);

		for (int level = 1; level <= 4; level++) Done(level, 3);
		Win("Beach", 5, 3);
		Answer(WarningPopup.PopupType.GETBRAIN, true);
		Assert.Equal("ENDPOPUP_BRAIN02 x10", HudManager.Instance.popupBrain.definition.Text + " " + HudManager.Instance.popupBrain.ms_qteBrain.Text);
		Assert.Equal(brains + 20, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);

		WinPopup win = Win("Beach", 5, 3);
		RunUntil(delegate { return win.mCollectablePts.gameObject.active; }, 5f, "the count-up");
		Assert.False(HudManager.Instance.popupBrain.isShow);
		Assert.Equal(brains + 20, ProgressionManager.Instance.MoneyDataInfo.BrainMoney);
		Assert.Empty(Host.Exceptions);
	}

	// Next on the results of a level plays the next level of the section.
	[Fact]
	public void NextPlaysTheNextLevel()
	{
		Managers();
		Register("Beach", 4);
		WinPopup win = Win("Beach", 3, 0);
		Skip(win);
		TapHud(win.btnNext);
		Arrive("Beach04");
		LevelScene.Started();
		Assert.Equal(4, Scenes.currentLevel);
		Assert.Equal(Language.Get("LEVELSELECTION_SECTION2_NAME") + " 04", HudManager.Instance.levelTitle.Text);
		Assert.Empty(Host.Exceptions);
	}

	// LevelEngine.LoadNextLevel: the intro goes on to the main menu the first time; a section's end goes to the world map, level 9 to level 10, the last level to the credits.
	[Fact]
	public void NextLevelBranches()
	{
		Managers();
		LevelScene.Register("Beach00", null);
		LevelScene.Play("Beach", 0);
		LevelScene.ReachExit();
		Arrive("UIScreen");
		Assert.True(ProgressionManager.Instance.IsIntroPlayed);
		Assert.Equal(ScreenManager.Screens.MainMenu, ProgressionManager.Instance.ScreenToLoad);

		WinPopup win = Win("Beach", 5, 0);
		Skip(win);
		TapHud(win.btnNext);
		Arrive("UIScreen");
		Assert.Equal(ScreenManager.Screens.LevelSelector, ProgressionManager.Instance.ScreenToLoad);
		Assert.Equal(1, Scenes.currentLevel);

		Register("Beach", 10);
		win = Win("Beach", 9, 0);
		Skip(win);
		TapHud(win.btnNext);
		Arrive("Beach10");
		LevelScene.Started();

		win = Win("Bayou", 15, 0);
		Skip(win);
		TapHud(win.btnNext);
		Arrive("UIScreen");
		Assert.Equal(ScreenManager.Screens.Credits, ProgressionManager.Instance.ScreenToLoad);
		Assert.True(ProgressionManager.Instance.CreditsComingFromGame);
		Assert.Empty(Host.Exceptions);
	}

	// The results' buttons send the score of the whole section, every level of it summed, to its leaderboard.
	[Fact]
	public void TheSectionScoreGoesToItsLeaderboard()
	{
		Managers();
		Skip(Win("Beach", 7, 3));
		int first = ScoreManager.Instance.GetScore(6);
		WinPopup win = Win("Beach", 8, 1);
		string log = Logged(delegate { Skip(win); });
		Assert.Contains("REGISTER " + (first + ScoreManager.Instance.GetScore(7)) + " pts in Section 2", log);
		Assert.Empty(Host.Exceptions);
	}

	// ProgressionManager.SaveScoreGameCenter: a section's sum holds only its own world's levels, and its board is the section's place in the world list.
	[Fact]
	public void TheSectionSumIsOfItsOwnWorld()
	{
		Managers();
		Skip(Win("Beach", 1, 3));
		WinPopup win = Win("Desert", 1, 0);
		string log = Logged(delegate { Skip(win); });
		Assert.Contains("REGISTER " + ScoreManager.Instance.GetScore(15) + " pts in Section 4", log);
		Assert.Empty(Host.Exceptions);
	}

	// Online, Facebook on the results asks the player to log in (the stand-in never does), once; nothing is posted yet.
	[Fact]
	public void FacebookAsksToLogIn()
	{
		Managers();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		WinPopup win = Win("Beach", 3, 0);
		Skip(win);
		string log = Logged(delegate { TapHud(win.btnFacebook); });
		Assert.Contains("Facebook: login dialog asked", log);
		Assert.DoesNotContain("Facebook: post asked", log);
		Assert.False(win.btnFacebook.active);
		Assert.False(AchievementTests.Of(Achievement.Type.FACEBOOK_POST).unlocked);
		Assert.Empty(Host.Exceptions);
	}

	// WinPopup offline: Facebook and the leaderboard warn there is no connection; once the warning is closed the buttons answer again.
	[Fact]
	public void OfflineTheResultsWarnThenAnswerAgain()
	{
		Managers();
		Register("Beach", 4);
		WinPopup win = Win("Beach", 3, 0);
		Skip(win);
		TapHud(win.btnFacebook);
		Answer(WarningPopup.PopupType.NOINTERNET, true);
		Assert.True(win.btnFacebook.active);
		TapHud(win.btnLeaderboard);
		Answer(WarningPopup.PopupType.NOINTERNET, true);
		TapHud(win.btnNext);
		Arrive("Beach04");
		Assert.Empty(Host.Exceptions);
	}

	// ScoreManager.SetScore: the time score falls 100 a second from 15000 and stops at 0; each can adds 1000; worn items raise the time score only (+10% each); the level keeps its best.
	[Fact]
	public void ScoreRules()
	{
		Managers();
		AccessoryManager.Instance.EquipAccessory("HatBasket");
		AccessoryManager.Instance.EquipAccessory("Tshirt_N");
		WinPopup win = Win("Beach", 3, 1);
		Skip(win);
		int time = int.Parse(win.mScorePts.Text);
		Assert.InRange(time, 14000, 14900);
		Assert.Equal(0, time % 100);
		Assert.Equal("+20%", win.mFashionPts.Text);
		int best = 1000 + Mathf.RoundToInt(time * 1.2f);
		Assert.Equal(best.ToString(), win.mTotalScorePts.Text);

		ProgressionManager.Instance.WantPopupTime = true;
		win = Win("Beach", 3, 1, 160f);
		Skip(win);
		Assert.Equal("0", win.mScorePts.Text);
		Assert.Equal("1000", win.mTotalScorePts.Text);
		Assert.Equal(best, ScoreManager.Instance.GetScore(2));
		Assert.Empty(Host.Exceptions);
	}
}

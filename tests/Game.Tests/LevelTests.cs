using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	// Job 9: a level starts: the zombie plays its intro with the controls held, then the level runs with the HUD up and titled.
	[Fact]
	public void ALevelStartsWithTheZombieIntroThenTheHud()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Enter("Beach", 3);
		Host.RunSeconds(0.6f);
		ZombieCtrlFull zombie = CharacterSwitcher.Instance.ZombieFull_scriptRef;
		Assert.StartsWith("Idle_IN", zombie.GetStateMachine.GetCurrentState());
		Assert.True(CharacterSwitcher.Instance.bBusy);
		Assert.False(LevelEngine.Instance.IsLevelStarted);
		LevelScene.Started();
		Assert.Equal("Idle", zombie.GetStateMachine.GetCurrentState());
		Assert.False(CharacterSwitcher.Instance.bBusy);
		Assert.True(HudManager.Instance.btnPause.active && HudManager.Instance.btnReplay.active && HudManager.Instance.btnStore.active);
		Assert.Equal(Language.Get("LEVELSELECTION_SECTION2_NAME") + " 03", HudManager.Instance.levelTitle.Text);
		Assert.Empty(Host.Exceptions);
	}

	// Job 14: reaching the exit whole plays the win, scores and completes the level and shows the results; the save keeps them.
	[Fact]
	public void TheExitScoresAndCompletesTheLevel()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		LevelScene.ReachExit();
		Assert.True(CharacterSwitcher.Instance.ZombieFull_scriptRef.HaveWon);
		Assert.False(HudManager.Instance.btnPause.active);
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
		int score = ScoreManager.Instance.GetScore(2);
		Assert.True(score > 0);
		Assert.True(ProgressionManager.Instance.GetLevel(3).mbComplete);
		Assert.Empty(Host.Exceptions);
		Host.Quit();
		Restart();
		Managers();
		Assert.True(ProgressionManager.Instance.GetLevel(3).mbComplete);
		Assert.Equal(score, ScoreManager.Instance.GetScore(2));
	}
}

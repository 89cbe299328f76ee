using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ProfileTests : GameTest
{
	// What the player has is saved on quit and on going to the background, and loaded at the next start; a profile saved by another version is wiped.
	[Fact]
	public void ProfileIsSavedLoadedAndWipedWhenFromAnotherVersion()
	{
		Managers();
		ProgressionManager progress = ProgressionManager.Instance;
		progress.MoneyDataInfo.BrainMoney = 250;
		progress.DesertUnlock = true;
		progress.GetLevel(3).mbComplete = true;
		progress.GetCollectableList(2)[1] = true;
		AccessoryManager.Instance.BuyAccessory("HatBomb");
		AccessoryManager.Instance.EquipAccessory("HatBomb");
		Host.Quit();

		Restart();
		GameObject managers = Managers();
		progress = ProgressionManager.Instance;
		Assert.Equal(250, progress.MoneyDataInfo.BrainMoney);
		Assert.True(progress.DesertUnlock);
		Assert.True(progress.GetLevelComplete(3));
		Assert.True(progress.GetCollectable(2, 3));
		Assert.Equal("HatBomb", AccessoryManager.Instance.ActiveHat.mName);
		progress.MoneyDataInfo.BrainMoney = 300;
		managers.SendMessage("OnApplicationPause", true);

		Restart();
		Managers();
		progress = ProgressionManager.Instance;
		Assert.Equal(300, progress.MoneyDataInfo.BrainMoney);
		PlayerPrefs.SetInt("01335_0AP_", 1004);
		PlayerPrefs.Flush();

		Restart();
		Managers();
		progress = ProgressionManager.Instance;
		Assert.Equal(0, progress.MoneyDataInfo.BrainMoney);
		Assert.False(progress.DesertUnlock);
		Assert.False(progress.GetLevelComplete(3));
		Assert.False(progress.GetCollectable(2, 3));
		Assert.Null(AccessoryManager.Instance.ActiveHat);
		Assert.False(AccessoryManager.Instance.GetAccessory("HatBomb").mBought);
		Assert.Equal(1005, PlayerPrefs.GetInt("01335_0AP_"));
		Assert.Empty(Host.Exceptions);
	}

	// ScoreManager: the saved scores of every level slot load back, and the map shows their total without counting it up again.
	[Fact]
	public void ScoresOfEveryLevelSlotLoadAndTheMapShowsTheirTotal()
	{
		PlayerPrefs.SetInt("01335_0AP_", 1005);
		PlayerPrefs.SetInt("01335_0SCORE_0", 1200);
		PlayerPrefs.SetInt("01335_0SCORE_49", 3400);
		PlayerPrefs.Flush();
		Managers();
		Assert.Equal(3400, ScoreManager.Instance.GetScore(49));
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Assert.Equal("4600", UiScene.map.totalScore.Text);
	}
}

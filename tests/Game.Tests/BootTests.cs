using UnityEngine;
using Xunit;

// The boot scene shows the splash screens, then routes a first start to the intro level and
// a later one to the main menu.
public class BootTests : GameTest
{
	[Fact]
	public void FirstStartGoesToTheIntroLevelThenLaterStartsToTheMainMenu()
	{
		Application.LoadLevel(Boot.ApplicationScreen);
		RunUntil(delegate { return Application.loadedLevelName == "Beach00"; }, 15f, "the intro level");
		ProgressionManager.Instance.IsIntroPlayed = true;
		Host.Quit();

		Restart();
		Application.LoadLevel(Boot.ApplicationScreen);
		RunUntil(delegate { return Application.loadedLevelName == "UIScreen"; }, 15f, "the menus");
		Assert.Equal(ScreenManager.Screens.MainMenu, ProgressionManager.Instance.ScreenToLoad);
		Assert.Empty(Host.Exceptions);
	}
}

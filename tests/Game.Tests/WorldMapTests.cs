using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	static void TakeCans(int cans)
	{
		for (int i = 0; i < cans; i++)
			ProgressionManager.Instance.GetCollectableList(i / 3)[i % 3] = true;
	}

	static GameObject Section(int world, int section)
	{
		return UiScene.map.worldMapData[world - 1].sectionData[section - 1].btnSection;
	}

	// A section opens once the fuel total reaches its need and then lists its levels; a locked one asks for more gas.
	[Fact]
	public void SectionsUnlockByFuelAndOpenTheirLevelList()
	{
		Managers();
		TakeCans(10);
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Assert.Equal("x10", UiScene.map.jerricanText.Text);
		Assert.Equal("UNLOCK", ProgressionManager.Instance.GetSection(1, 2).State);
		Assert.True(ProgressionManager.Instance.GetSection(1, 3).IsLock);
		Tap(Section(1, 3), UiScene.cam);
		Assert.Equal(Language.Get("MORE_GAS"), UiScene.map.popupJerrican.Definition.Text);
		Assert.Equal("LevelSelectorScene", UiScene.Active);
		Tap(UiScene.map.popupJerrican.btnYes, UiScene.cam);
		Tap(Section(1, 2), UiScene.cam);
		Assert.Equal("LevelSelectorBeachScene", UiScene.Active);
		Assert.Equal(2, Scenes.mi_currentSection);
		Assert.Empty(Host.Exceptions);
	}

	// Bayou asks for Desert first; Desert answered unpaid stays locked, paid by the test's call it unlocks, is saved and opens.
	[Fact]
	public void DesertStaysLockedUnpaidAndUnlocksWhenPaid()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Managers();
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		WarningPopup popup = UiScene.map.popupJerrican;
		Tap(UiScene.map.worldMapData[2].btnWorld, UiScene.cam);
		Assert.Equal(Language.Get("SHOP_PREVIUS"), popup.Definition.Text);
		Tap(popup.btnYes, UiScene.cam);
		Tap(UiScene.map.worldMapData[1].btnWorld, UiScene.cam);
		Host.RunFrames(2);
		Assert.Equal(Language.Get("STORE_FAILED"), popup.Definition.Text);
		Assert.False(ProgressionManager.Instance.DesertUnlock);
		Tap(popup.btnYes, UiScene.cam);

		Billing.AnswerPaidForTests(true);
		Tap(UiScene.map.worldMapData[1].btnWorld, UiScene.cam);
		Host.RunFrames(2);
		Assert.Equal(Language.Get("SHOP_DESERT_IN"), popup.Definition.Text);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("01335_0WDU_"));
		Tap(popup.btnYes, UiScene.cam);
		Host.RunSeconds(1.5f);
		Tap(UiScene.map.worldMapData[1].btnWorld, UiScene.cam);
		Assert.Equal("Desert", Scenes.currentWorld);
		Assert.Empty(Host.Exceptions);
	}

	// LevelSelectorScreen: an unbought world is locked from the map's first frame (online, a tap asks billing), and a bought one the player comes back from opens at once.
	[Fact]
	public void WorldLocksHoldFromTheMapsFirstFrame()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Managers();
		TakeCans(30);
		UiScene.Register();
		ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.LevelSelector;
		Application.LoadLevel("UIScreen");
		Host.RunSeconds(0.3f);
		Tap(UiScene.map.worldMapData[1].btnWorld, UiScene.cam);
		Host.RunFrames(2);
		Assert.Equal("Beach", Scenes.currentWorld);
		Assert.Equal(Language.Get("STORE_FAILED"), UiScene.map.popupJerrican.Definition.Text);

		ProgressionManager.Instance.DesertUnlock = true;
		Scenes.currentWorld = "Desert";
		ScreenManager before = ScreenManager.Instance;
		Application.LoadLevel("UIScreen");
		RunUntil(delegate { return ScreenManager.Instance != before && UiScene.Active == "LevelSelectorScene"; }, 0.1f, "the map");
		Assert.Equal("Desert", Scenes.currentWorld);
		Assert.Empty(Host.Exceptions);
	}

	// In a section's level list a locked card does nothing, and tapping an unlocked card loads that level.
	[Fact]
	public void TappingALevelCardLoadsThatLevel()
	{
		Managers();
		TakeCans(10);
		Scenes.mi_currentSection = 2;
		UiScene.Open(ScreenManager.Screens.LevelSelectorBeach);
		Tap(UiScene.beach.transform.Find("Panel07").gameObject, UiScene.cam);
		Host.RunSeconds(1f);
		Assert.Equal("UIScreen", Application.loadedLevelName);
		Tap(UiScene.beach.transform.Find("Panel06").gameObject, UiScene.cam);
		RunUntil(delegate { return Application.loadedLevelName == "Beach06"; }, 3f, "the level");
		Assert.Equal(6, Scenes.currentLevel);
		Assert.Empty(Host.Exceptions);
	}

	// A level list let go off its card eases back a sixth of the way each frame.
	[Fact]
	public void ALevelListLetGoEasesBackASixthAFrame()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.LevelSelectorBeach);
		Transform card = UiScene.beach.transform.Find("Panel01");
		Input.mousePosition = UiScene.cam.WorldToScreenPoint(card.position + Vector3.down * 5);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.mousePosition += Vector3.left;
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		float gap = card.position.x;
		Host.Frame();
		Assert.Equal(gap * 5 / 6, card.position.x, 4);
	}

	// The world map shows the ad banner while it is open and hides it on leaving.
	[Fact]
	public void WorldMapShowsTheBannerWhileOpen()
	{
		Managers();
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Assert.True(TapjoyManagerStart.Instance.bannerShown);
		Tap(UiScene.Find("LevelSelectorScene/btnBack"), UiScene.cam);
		Assert.False(TapjoyManagerStart.Instance.bannerShown);
	}

	// ProgressionManager: a level opens once the fuel total reaches its need and the level before is complete or it starts its section.
	[Fact]
	public void LevelsUnlockByFuelAndTheLevelBefore()
	{
		Managers();
		ProgressionManager progress = ProgressionManager.Instance;
		TakeCans(9);
		progress.CheckCollectable();
		Assert.False(progress.GetLevelLock(1));
		Assert.True(progress.GetLevelLock(2));
		Assert.True(progress.GetLevelLock(6));
		TakeCans(10);
		progress.GetLevel(1).mbComplete = true;
		progress.CheckCollectable();
		Assert.False(progress.GetLevelLock(2));
		Assert.True(progress.GetLevelLock(3));
		Assert.False(progress.GetLevelLock(6));
		Assert.True(progress.GetLevelLock(7));
		Assert.True(progress.GetLevelLock(11));
	}

	static bool WorldMarkPlayed()
	{
		return !UiScene.map.worldMapData[0].mlock.transform.Find("FuelNeed").renderer.enabled;
	}

	// LevelSelectorScreen: a fully completed section shows FULL_COMPLETE, and one whose levels are all perfect shows PERFECT; once every section is, the world plays its check mark, then its perfect mark.
	[Fact]
	public void SectionStatesFollowFullCompletionAndPerfects()
	{
		Managers();
		ProgressionManager progress = ProgressionManager.Instance;
		TakeCans(30);
		for (int level = 1; level <= 10; level++)
		{
			progress.GetLevel(level).mbComplete = true;
			progress.GetLevel(level).mb_perfect = level <= 5;
		}
		progress.GetSection(1, 1).SectionFullCompleted = progress.GetSection(1, 2).SectionFullCompleted = true;
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Assert.Equal("PERFECT", progress.GetSection(1, 1).State);
		Assert.Equal("FULL_COMPLETE", progress.GetSection(1, 2).State);
		Assert.Equal("UNLOCK", progress.GetSection(1, 3).State);

		for (int level = 11; level <= 15; level++)
			progress.GetLevel(level).mbComplete = true;
		progress.GetSection(1, 3).SectionFullCompleted = true;
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Host.RunSeconds(1f);
		Assert.True(WorldMarkPlayed());
		for (int level = 1; level <= 15; level++)
			progress.GetLevel(level).mb_perfect = true;
		UiScene.Open(ScreenManager.Screens.LevelSelector);
		Host.RunSeconds(1f);
		Assert.True(WorldMarkPlayed());
	}
}

using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	// A level starts: the zombie plays its intro with the controls held, then the level runs with the HUD up and titled.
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

	// Reaching the exit whole plays the win, scores and completes the level and shows the results; the save keeps them.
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

	// A tap on the zombie offers its parts, the head bubble throws the head off, and with the head back by the body the reconnect bubble puts it on again.
	[Fact]
	public void TheHeadComesOffAndGoesBackOn()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		CharacterSwitcher zombie = CharacterSwitcher.Instance;
		Tap(zombie.Zombiebtn_Head, Camera.main);
		Assert.True(zombie.oLinker_Ref_1.gameObject.active);
		Tap(zombie.oLinker_Ref_1.gameObject, Camera.main);
		Assert.False(zombie.IsFull);
		Assert.True(zombie.ZombieHead.active && zombie.ZombieHead_scriptRef.bIsSelected);
		Assert.False(zombie.ZombieFull_scriptRef.RefAccessoryLinker.HeadShown);
		zombie.ZombieHead.transform.position = zombie.ZombieFull.transform.position + Vector3.right;
		RunUntil(delegate { return zombie.oLinker_Ref_3.gameObject.active; }, 1f, "the reconnect bubble");
		Tap(zombie.oLinker_Ref_3.gameObject, Camera.main);
		Assert.True(zombie.IsFull);
		Assert.False(zombie.ZombieHead.active);
		Assert.True(zombie.ZombieFull_scriptRef.bIsSelected && zombie.ZombieFull_scriptRef.RefAccessoryLinker.HeadShown);
		Assert.Equal("Assembled", zombie.ZombieFull_scriptRef.GetStateMachine.GetCurrentState());
		// Held past the run distance, the whole body jogs: it has no Run state.
		RunUntil(delegate { return zombie.ZombieFull_scriptRef.GetStateMachine.GetCurrentState() == "Idle"; }, 3f, "the body idle");
		Input.mousePosition = Camera.main.WorldToScreenPoint(zombie.ZombieFull.transform.position) + new Vector3(300, 0, 0);
		Input.SetMouseButton(0, true);
		Host.RunFrames(5);
		Assert.Equal("Jog", zombie.ZombieFull_scriptRef.GetStateMachine.GetCurrentState());
		Input.SetMouseButton(0, false);
		Host.RunFrames(2);
		// A part that goes leaves the level's camera to the level.
		Object.Destroy(zombie.ZombieHead);
		Host.Frame();
		Assert.NotNull(Camera.main);
		Assert.Empty(Host.Exceptions);
	}

	Switch lever;

	// With the zombie by a lever, a tap on the lever's bubble pulls it and the door it drives opens; a press on the bubble let go off it leaves the zombie free to walk.
	[Fact]
	public void ALeverOpensADoor()
	{
		Managers();
		LevelScene.Register("Beach03", delegate { lever = LevelScene.Lever(1); });
		LevelScene.Play("Beach", 3);
		GameObject bubble = lever.transform.Find("LeverActivationPopup/Bulle/btnHelp").gameObject;
		RunUntil(delegate { return bubble.active; }, 3f, "the lever bubble");
		Input.mousePosition = Camera.main.WorldToScreenPoint(bubble.transform.position);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.mousePosition += new Vector3(0, 300, 0);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.False(lever.IsOn);
		Input.mousePosition = Camera.main.WorldToScreenPoint(CharacterSwitcher.Instance.ZombieFull.transform.position) + new Vector3(300, 0, 0);
		Input.SetMouseButton(0, true);
		Host.RunFrames(5);
		Assert.Equal("Jog", CharacterSwitcher.Instance.ZombieFull_scriptRef.GetStateMachine.GetCurrentState());
		Input.SetMouseButton(0, false);
		RunUntil(delegate { return CharacterSwitcher.Instance.ZombieFull_scriptRef.GetStateMachine.GetCurrentState() == "Idle"; }, 3f, "the body idle");
		Tap(bubble, Camera.main);
		Assert.True(lever.IsOn);
		ZombieCtrlFull zombie = CharacterSwitcher.Instance.ZombieFull_scriptRef;
		Assert.Equal("LeverFront2Back", zombie.GetStateMachine.GetCurrentState());
		RunUntil(delegate { return lever.oToActivate[1].GetComponent<StateMachine>().GetCurrentState() == "Idle_Open"; }, 3f, "the door open");
		Assert.Equal("Idle", zombie.GetStateMachine.GetCurrentState());
		Assert.False(zombie.isInAction);
		Assert.Empty(Host.Exceptions);
	}

	// Taking the level's three fuel cans shows the perfect banner; the win then keeps the cans and marks the level perfect.
	[Fact]
	public void ThreeFuelCansMakeTheLevelPerfect()
	{
		Managers();
		LevelScene.Register("Beach03", delegate { LevelScene.Can(1, 3); LevelScene.Can(2, 5); LevelScene.Can(3, 7); });
		LevelScene.Play("Beach", 3);
		Collider body = CharacterSwitcher.Instance.ZombieFull_scriptRef.collider;
		GameObject.Find("Can1").SendMessage("OnTriggerEnter", body);
		GameObject.Find("Can2").SendMessage("OnTriggerEnter", body);
		Assert.False(HudManager.Instance.popupPerfect.IsPerfect);
		GameObject.Find("Can3").SendMessage("OnTriggerEnter", body);
		Assert.True(HudManager.Instance.popupPerfect.IsPerfect);
		Host.RunSeconds(0.5f);
		Assert.Null(GameObject.Find("Can1"));
		LevelScene.ReachExit();
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
		Assert.True(ProgressionManager.Instance.GetLevel(3).mb_perfect);
		Assert.Equal(3, ProgressionManager.Instance.GetLevelCollectableCount(2));
		Assert.Empty(Host.Exceptions);
	}

	// Spikes kill the zombie and the level reloads without the intro; the replay button reloads it too.
	[Fact]
	public void DeathReloadsTheLevelAndSoDoesReplay()
	{
		Managers();
		LevelScene.Register("Beach03", delegate { LevelScene.Spikes(2); });
		LevelScene.Play("Beach", 3);
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		Assert.True(CharacterSwitcher.Instance.bIsDead);
		Assert.Equal("Spiked", CharacterSwitcher.Instance.ZombieFull_scriptRef.GetStateMachine.GetCurrentState());
		Assert.False(HudManager.Instance.btnReplay.active);
		LevelScene.Reloaded("Beach03");
		Assert.False(CharacterSwitcher.Instance.bIsDead);
		Tap(HudManager.Instance.btnReplay, HudManager.Instance.hudCamera);
		LevelScene.Reloaded("Beach03");
		Assert.Empty(Host.Exceptions);
	}

	// The lever tutorial holds back the controls, waits for the lever in reach, refuses the lever until it hands it over, and ends on the pull.
	[Fact]
	public void TheLeverTutorialGatesTheLeverUntilItHandsItOver()
	{
		Managers();
		LevelScene.Register("Beach03", SpawnPoint.IntroType.FROM_GROUND, HudManager.HELP_TYPE.Switch, delegate { lever = LevelScene.Lever(1); });
		LevelScene.Play("Beach", 3);
		DynamicTutorialManager tutorial = DynamicTutorialManager.Instance;
		RunUntil(tutorial.tutorialActive, 1f, "the tutorial");
		Assert.False(HudManager.Instance.btnPause.active);
		TutorialMessage message = (TutorialMessage)Object.FindObjectOfType(typeof(TutorialMessage));
		RunUntil(delegate { return message.oDescription.Text == "TUTO_04_POPUP_1"; }, 2f, "the first message");
		CharacterSwitcher zombie = CharacterSwitcher.Instance;
		Tap(zombie.Zombiebtn_Head, Camera.main);
		Assert.False(zombie.oLinker_Ref_1.gameObject.active);
		GameObject bubble = lever.transform.Find("LeverActivationPopup/Bulle/btnHelp").gameObject;
		RunUntil(delegate { return bubble.active; }, 3f, "the lever bubble");
		Tap(bubble, Camera.main);
		Assert.False(lever.IsOn);
		RunUntil(tutorial.canActivateSwitch, 10f, "the lever handed over");
		Tap(bubble, Camera.main);
		Assert.True(lever.IsOn);
		Assert.False(tutorial.tutorialActive());
		Assert.True(HudManager.Instance.btnPause.active);
		Assert.Empty(Host.Exceptions);
	}

	// The first start's intro level plays the chapter cutscene into the move tutorial, and its exit leads to the main menu with the intro counted as played.
	[Fact]
	public void TheIntroLevelEndsOnTheMainMenuTheFirstTime()
	{
		Managers();
		LevelScene.Register("Beach00", SpawnPoint.IntroType.CHAPTER_1, HudManager.HELP_TYPE.Tutorial_Move, null);
		LevelScene.Enter("Beach", 0);
		Host.Frame();
		Assert.Equal("Chapter1", CharacterSwitcher.Instance.ZombieFull_scriptRef.GetStateMachine.GetCurrentState());
		Assert.True(HudManager.Instance.levelTitle == null);
		LevelScene.Started();
		Assert.True(DynamicTutorialManager.Instance.tutorialActive());
		Assert.Equal("01", DynamicTutorialManager.Instance.mTutoNum);
		LevelScene.ReachExit();
		RunUntil(delegate { return Application.loadedLevelName == "UIScreen"; }, 15f, "the menus");
		Assert.True(ProgressionManager.Instance.IsIntroPlayed);
		Assert.Equal(ScreenManager.Screens.MainMenu, ProgressionManager.Instance.ScreenToLoad);
		Assert.Empty(Host.Exceptions);
	}
}

using UnityEngine;
using Xunit;

public class LevelRuleTests : GameTest
{
	// CharacterSwitcher: loose legs offer to take the torso back only within reach and with room above them; rejoined, the whole body stands where the legs were.
	[Fact]
	public void LegsRejoinOnlyWithinReachAndWithRoomAbove()
	{
		Managers();
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		CharacterSwitcher zombie = CharacterSwitcher.Instance;
		Tap(zombie.Zombiebtn_Legs, Camera.main);
		Tap(zombie.oLinker_Ref_2.gameObject, Camera.main);
		Assert.True(zombie.ZombieLegs_scriptRef.bIsSelected && zombie.ZombieTorso.active && !zombie.ZombieFull.active);
		GameObject reconnect = zombie.oLinker_Ref_3.gameObject;
		Vector3 legs = zombie.ZombieLegs.transform.position;
		zombie.ZombieTorso.transform.position = legs + new Vector3(3, 0, 0);
		Host.RunFrames(5);
		Assert.False(reconnect.active);
		zombie.ZombieTorso.transform.position = legs + Vector3.right;
		GameObject crate = null;
		Host.Build(delegate { crate = LevelScene.Go("Crate", null, legs.x, legs.y + 2, 0); crate.AddComponent<BoxCollider>(); });
		Host.RunFrames(5);
		Assert.False(reconnect.active);
		Object.Destroy(crate);
		RunUntil(delegate { return reconnect.active; }, 1f, "the reconnect bubble");
		Tap(reconnect, Camera.main);
		Assert.True(zombie.IsFull && zombie.ZombieFull.active && zombie.ZombieFull_scriptRef.bIsSelected);
		Assert.False(zombie.ZombieLegs.active || zombie.ZombieTorso.active);
		Assert.Equal(legs, zombie.ZombieFull.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	// Switch: the lever bubble shows only for the body carrying the torso within reach, and a second pull closes the door again;
	// a lever set on at start has its door open from the start, and its first pull closes it.
	[Fact]
	public void TheLeverAnswersOnlyTheTorsoInReachAndTogglesTheDoor()
	{
		Managers();
		Switch lever = null, on = null;
		LevelScene.Register("Beach03", delegate { lever = LevelScene.Lever(1); on = LevelScene.Lever(-4); on.activateOnStart = true; });
		LevelScene.Play("Beach", 3);
		GameObject bubble = lever.transform.Find("LeverActivationPopup/Bulle/btnHelp").gameObject;
		StateMachine door = lever.oToActivate[1].GetComponent<StateMachine>();
		StateMachine onDoor = on.oToActivate[1].GetComponent<StateMachine>();
		Assert.True(on.IsOn);
		Assert.Equal("Idle_Open", onDoor.GetCurrentState());
		CharacterSwitcher zombie = CharacterSwitcher.Instance;
		RunUntil(delegate { return bubble.active; }, 3f, "the lever bubble");
		Tap(bubble, Camera.main);
		RunUntil(delegate { return door.GetCurrentState() == "Idle_Open" && !zombie.ZombieFull_scriptRef.isInAction; }, 3f, "the pull");
		Host.RunFrames(60);
		Assert.False(bubble.active);
		Tap(zombie.Zombiebtn_Head, Camera.main);
		Tap(zombie.oLinker_Ref_1.gameObject, Camera.main);
		zombie.ZombieFull.transform.position = lever.transform.position;
		Host.RunFrames(60);
		Assert.False(bubble.active);
		Tap(zombie.Zombiebtn_Torso, Camera.main);
		RunUntil(delegate { return bubble.active; }, 3f, "the lever bubble again");
		Tap(bubble, Camera.main);
		Assert.False(lever.IsOn);
		RunUntil(delegate { return door.GetCurrentState() == "Idle_Close"; }, 3f, "the door closed");
		zombie.ZombieFull.transform.position = on.transform.position;
		bubble = on.transform.Find("LeverActivationPopup/Bulle/btnHelp").gameObject;
		RunUntil(delegate { return bubble.active; }, 3f, "the bubble of the lever set on");
		Tap(bubble, Camera.main);
		Assert.False(on.IsOn);
		RunUntil(delegate { return onDoor.GetCurrentState() == "Idle_Close"; }, 3f, "its door closed");
		Assert.Empty(Host.Exceptions);
	}

	// Switch: a timed plate switches off when its time runs out, so a later press opens its door again.
	[Fact]
	public void ATimedPlateOpensItsDoorAgainAfterItsTimeRunsOut()
	{
		Managers();
		Switch plate = null;
		LevelScene.Register("Desert05", delegate
		{
			plate = LevelScene.Lever(1);
			plate.triggerType = Switch.Type.Button_Time;
			plate.timeTrigger = 2f;
			plate.oToActivate = new MonoBehaviour[] { plate.oToActivate[1] };
		});
		LevelScene.Play("Desert", 5);
		StateMachine door = plate.oToActivate[0].GetComponent<StateMachine>();
		for (int press = 1; press <= 2; press++)
		{
			plate.SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
			RunUntil(delegate { return door.GetCurrentState() == "Idle_Open"; }, 1.9f, "the door open, press " + press);
			RunUntil(delegate { return door.GetCurrentState() == "Idle_Close"; }, 3f, "the door closed, press " + press);
		}
		Assert.False(plate.IsOn);
		Assert.Empty(Host.Exceptions);
	}

	// ChainSaw, TNTBarrel, MovingRopeAudio: the saw's rev stops when the last piece in it is gone without leaving, a barrel's slide
	// stops when it explodes, and a rope swings its sound once per pass through the bottom.
	[Fact]
	public void TheSawTheBarrelAndTheRopeSoundOnlyWhileTheyShould()
	{
		Managers();
		ChainSaw saw = null;
		TNTBarrel tnt = null;
		GameObject rope = null;
		LevelScene.Register("Bayou02", delegate
		{
			saw = LevelScene.Go("ChainSaw", null, 3, 0, 0).AddComponent<ChainSaw>();
			saw.chainSaw = LevelScene.Go("Blade", saw.gameObject, 0, 1, 0);
			saw.aim = LevelScene.Go("Aim", saw.gameObject, 0, 1, 0);
			saw.animContainer = LevelScene.Go("Model", saw.gameObject, 0, 0, 0);
			LevelScene.Clips(saw.animContainer, 1f, "Vibration", "Idle");
			GameObject barrel = LevelScene.Go("TNTBarrel", null, 6, 0, 0);
			barrel.AddComponent<Rigidbody>();
			tnt = LevelScene.Go("TNTBarrel", barrel, 0, 0, 0).AddComponent<TNTBarrel>();
			tnt.refBarrel = barrel;
			tnt.refExplosion = Host.Prefab(delegate { return new GameObject("Explosion"); });
			rope = LevelScene.Go("Rope", null, -6, 4, 0);
			rope.transform.rotation = Quaternion.Euler(10, 0, 0);
			rope.AddComponent<MovingRopeAudio>();
		});
		LevelScene.Play("Bayou", 2);
		CharacterSwitcher zombie = CharacterSwitcher.Instance;
		saw.SendMessage("OnTriggerEnter", zombie.ZombieFull_scriptRef.collider);
		Host.Frame();
		Assert.True(Sound(AudioManager.SoundID.SFX_CHSAW_IDLEREV).isPlaying);
		Tap(zombie.Zombiebtn_Legs, Camera.main);
		Tap(zombie.oLinker_Ref_2.gameObject, Camera.main);
		Assert.False(zombie.ZombieFull.active);
		Assert.Equal("Idle", saw.GetComponent<StateMachine>().GetCurrentState());
		Assert.False(Sound(AudioManager.SoundID.SFX_CHSAW_IDLEREV).isPlaying);
		Assert.True(Sound(AudioManager.SoundID.SFX_CHSAW_IDLE).isPlaying);

		tnt.refBarrel.transform.position += Vector3.right * 0.1f;
		Host.Frame();
		Assert.True(Sound(AudioManager.SoundID.SFX_CRATESLIDE).isPlaying);
		tnt.refBarrel.transform.position += Vector3.right * 0.1f;
		tnt.Explode();
		Host.RunFrames(2);
		Assert.False(Sound(AudioManager.SoundID.SFX_CRATESLIDE).isPlaying);

		AudioSource swing = Sound(AudioManager.SoundID.SFX_ROPESWING);
		for (int pass = 0; pass < 2; pass++)
		{
			rope.transform.rotation = Quaternion.Euler(2, 0, 0);
			Host.Frame();
			Assert.True(swing.isPlaying);
			swing.Stop();
			Host.RunFrames(3);
			Assert.False(swing.isPlaying);
			rope.transform.rotation = Quaternion.Euler(10, 0, 0);
			Host.Frame();
		}
		Assert.Empty(Host.Exceptions);
	}

	// Gator, in a scene with no audio manager: seen while its alert plays, the zombie stays in sight, so the gator runs at it, then it
	// stops running once the zombie is gone.
	[Fact]
	public void TheGatorKeepsTheZombieInSightAndStopsRunningWithNoAudioManager()
	{
		Gator gator = null;
		GameObject zombie = null;
		Host.Build(delegate
		{
			GameObject floor = LevelScene.Go("Floor", null, 0, -1, 0);
			floor.tag = "Floor";
			floor.AddComponent<BoxCollider>().size = new Vector3(20, 1, 1);
			GameObject go = LevelScene.Go("Gator", null, 0, 0, 0);
			go.AddComponent<Rigidbody>();
			LevelScene.Clips(LevelScene.Go("Gator", go, 0, 0, 0), 1f, "CatchZombie", "Alerted", "Angry", "Walk", "Run");
			gator = go.AddComponent<Gator>();
			gator.patrolDirection = Vector3.right;
			gator.agressiveCooldownTime = 1f;
			zombie = LevelScene.Go("Zombie", null, 0.6f, 0, 0);
			zombie.tag = "Player";
			zombie.AddComponent<BoxCollider>();
		});
		Animation model = gator.transform.Find("Gator").animation;
		RunUntil(delegate { return model.IsPlaying("Run"); }, 2f, "the gator's run");
		zombie.active = false;
		RunUntil(delegate { return model.IsPlaying("Walk"); }, 2f, "the gator's walk");
		Assert.Empty(Host.Exceptions);
	}

	static AudioSource Sound(AudioManager.SoundID id)
	{
		return AudioManager.Instance.getSoundByID(id);
	}

	// LevelEngine.EndLevel and the collectable slots: a can counts only on a win, in the level's own slot, and stays taken on the next visit.
	[Fact]
	public void FuelCansAreKeptOnlyOnAWinInTheLevelsSlot()
	{
		Managers();
		LevelScene.Register("Beach03", delegate { LevelScene.Can(1, 3); LevelScene.Can(2, 5); LevelScene.Can(3, 7); LevelScene.Spikes(-3); });
		LevelScene.Play("Beach", 3);
		GameObject.Find("Can2").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		LevelScene.Reloaded("Beach03");
		Assert.True(GameObject.Find("Can2").collider.isTrigger);
		GameObject.Find("Can2").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		LevelScene.ReachExit();
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
		Assert.Equal(new bool[] { false, true, false }, ProgressionManager.Instance.GetCollectableList(2));
		Assert.Equal(0, ProgressionManager.Instance.GetLevelCollectableCount(3));
		Assert.False(ProgressionManager.Instance.GetLevel(3).mb_perfect);
		LevelScene.Play("Beach", 3);
		Assert.False(GameObject.Find("Can2").collider.isTrigger);
		Assert.True(GameObject.Find("Can1").collider.isTrigger && GameObject.Find("Can3").collider.isTrigger);
		Assert.Empty(Host.Exceptions);
	}

	// LevelEngine.EndLevel and KillPlayer: after a death the exit wins nothing, and after a win a trap kills nothing.
	[Fact]
	public void OnlyTheFirstEndOfARunCounts()
	{
		Managers();
		LevelScene.Register("Beach03", delegate { LevelScene.Spikes(2); });
		LevelScene.Play("Beach", 3);
		Collider body = CharacterSwitcher.Instance.ZombieFull_scriptRef.collider;
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", body);
		LevelScene.ReachExit();
		Assert.False(CharacterSwitcher.Instance.ZombieFull_scriptRef.HaveWon);
		LevelScene.Reloaded("Beach03");
		Assert.False(ProgressionManager.Instance.GetLevel(3).mbComplete);
		body = CharacterSwitcher.Instance.ZombieFull_scriptRef.collider;
		LevelScene.ReachExit();
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", body);
		LevelEngine level = LevelEngine.Instance;
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
		Host.RunSeconds(5f);
		Assert.True(LevelEngine.Instance == level && WinPopup.Instance != null);
		Assert.True(ProgressionManager.Instance.GetLevel(3).mbComplete);
		Assert.Empty(Host.Exceptions);
	}

	// HudManager and DynamicTutorialManager: a level's tutorial holds back walking, and offers its skip button only on a replay, where the skip hands the controls back.
	[Fact]
	public void TheTutorialCanBeSkippedOnlyOnAReplay()
	{
		Managers();
		LevelScene.Register("Beach03", SpawnPoint.IntroType.FROM_GROUND, HudManager.HELP_TYPE.Switch, delegate { LevelScene.Spikes(-3); });
		LevelScene.Play("Beach", 3);
		RunUntil(DynamicTutorialManager.Instance.tutorialActive, 1f, "the tutorial");
		Assert.Null(GameObject.Find("btnSkip(Clone)"));
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		LevelScene.Reloaded("Beach03");
		RunUntil(DynamicTutorialManager.Instance.tutorialActive, 1f, "the tutorial again");
		Assert.Equal("Idle", Walk());
		Tap(GameObject.Find("btnSkip(Clone)").transform.Find("Button").gameObject, HudManager.Instance.hudCamera);
		Assert.False(DynamicTutorialManager.Instance.tutorialActive());
		Assert.True(HudManager.Instance.btnPause.active);
		Assert.Null(GameObject.Find("btnSkip(Clone)"));
		Assert.Equal("Jog", Walk());
		Assert.Empty(Host.Exceptions);
	}

	// The zombie's state while the pointer is held a little right of it.
	static string Walk()
	{
		Input.mousePosition = new Vector3(600, 320, 0);
		Input.SetMouseButton(0, true);
		Host.RunFrames(5);
		string state = CharacterSwitcher.Instance.ZombieFull_scriptRef.GetStateMachine.GetCurrentState();
		Input.SetMouseButton(0, false);
		Host.RunFrames(2);
		return state;
	}

	// LevelEngine and HudManager reloads: a level numbered 10 or more reloads under its own two-digit name, after a death and on replay.
	[Fact]
	public void ALevelAboveNineReloadsUnderItsOwnName()
	{
		Managers();
		LevelScene.Register("Beach12", delegate { LevelScene.Spikes(2); });
		LevelScene.Play("Beach", 12);
		GameObject.Find("Pikes").SendMessage("OnTriggerEnter", CharacterSwitcher.Instance.ZombieFull_scriptRef.collider);
		LevelScene.Reloaded("Beach12");
		Tap(HudManager.Instance.btnReplay, HudManager.Instance.hudCamera);
		LevelScene.Reloaded("Beach12");
		Assert.Empty(Host.Exceptions);
	}

	// LevelEngine.LoadNextLevel: the intro replayed from the world map returns to the level selector.
	[Fact]
	public void AReplayedIntroReturnsToTheLevelSelector()
	{
		Managers();
		ProgressionManager.Instance.IsIntroPlayed = true;
		Scenes.mi_currentWorld = 0;
		LevelScene.Register("Beach00", SpawnPoint.IntroType.CHAPTER_1, HudManager.HELP_TYPE.Tutorial_Move, null);
		LevelScene.Play("Beach", 0);
		LevelScene.ReachExit();
		RunUntil(delegate { return Application.loadedLevelName == "UIScreen"; }, 15f, "the menus");
		Assert.Equal(ScreenManager.Screens.LevelSelector, ProgressionManager.Instance.ScreenToLoad);
		Assert.Empty(Host.Exceptions);
	}

	// StateMachine: asking for the playing state again changes nothing, a Once state is entered again after its clip ends, and a state's update runs only while it is current.
	[Fact]
	public void AStateIsEnteredAgainOnlyAfterItsClipEnds()
	{
		GameObject go = null;
		Host.Build(delegate { go = new GameObject("Door"); LevelScene.Clips(go, 1f, "Open", "Idle"); });
		StateMachine sm = go.AddComponent<StateMachine>();
		sm.Init(go.animation, true);
		sm.AddState("Open", WrapMode.Once);
		sm.AddState("Idle", WrapMode.Loop);
		int loads = 0, updates = 0;
		sm.AddCallback("Open", StateMachine.callback_state_load, delegate { loads++; });
		sm.AddCallback("Open", StateMachine.callback_update, delegate { updates++; });
		sm.SetState("Open", StateMachine.AnimationMode.Play);
		Host.RunFrames(10);
		sm.SetState("Open", StateMachine.AnimationMode.Crossfade);
		Assert.Equal(1, loads);
		Assert.Equal(10, updates);
		Assert.True(sm.IsPlaying());
		Host.RunSeconds(1f);
		Assert.False(sm.IsPlaying());
		sm.SetState("Open", StateMachine.AnimationMode.Play);
		Assert.Equal(2, loads);
		Assert.True(sm.IsPlaying());
		sm.SetState("Idle", StateMachine.AnimationMode.Crossfade);
		updates = 0;
		Host.RunFrames(5);
		Assert.Equal(0, updates);
		Assert.Equal("Idle", sm.GetCurrentState());
	}
}

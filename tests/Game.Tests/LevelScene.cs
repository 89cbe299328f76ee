using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A level scene as the game's level scenes hold it (bounds, main camera, fader, LevelEngine, the
/// tutorial managers, the HUD, the spawn point and the exit, then the level's own mechanics),
/// registered under its level name so that loads, reloads and LoadNextLevel build it again, and
/// the prefabs a level loads by path. HUD objects sit at z -50, in front of the level for the HUD
/// camera at z -100 and behind the main camera at z -20.
/// </summary>
public static class LevelScene
{
	static readonly string[] PartClips = {
		"Idle", "Idle_BG", "Jog", "Run", "BearTrap", "Fall", "Gator", "Stomped", "Spiked", "Idle2",
		"Idle_IN", "Idle_IN2", "Drop_IN", "Level_IN", "LeverBack2Front", "LeverFront2Back", "Assembled",
		"Idle_Final", "Idle_Final2", "Idle_Final3", "Idle_Final4", "Idle_Final5", "Idle_Final6",
		"Fall2Idle", "Ending", "Chapter1", "DropHead", "DropLegs", "DropTorso", "Full2Torso", "Jump",
		"Wall_Idle", "Full2Legs" };

	public static void Register(string name, Action mechanics)
	{
		Register(name, SpawnPoint.IntroType.FROM_GROUND, HudManager.HELP_TYPE.none, mechanics);
	}

	public static void Register(string name, SpawnPoint.IntroType intro, HudManager.HELP_TYPE help, Action mechanics)
	{
		Host.RegisterPrefab("Prefabs/Player", Player);
		Host.RegisterPrefab("Prefabs/WinPopup", Results);
		Host.RegisterPrefab("Prefabs/menuPause", Pause);
		Host.RegisterPrefab("Prefabs/MariachiPinata", Mariachis);
		Host.RegisterPrefab("Prefabs/Tuto_Message", TutoMessage);
		Host.RegisterPrefab("Prefabs/Tuto_Arrow", TutoArrow);
		Host.RegisterPrefab("Prefabs/Tuto_Tilt", delegate { return Go("Tuto_Tilt", null, 0, 0, 0).AddComponent<TutorialTiltArrow>().gameObject; });
		Host.RegisterPrefab("Prefabs/btnSkip", delegate { return Offset("btnSkip", 2025, 10); });
		Host.RegisterPrefab("Prefabs/ZombieFullRagdoll", delegate { return Ragdoll("ZombieFullRagdoll", "j_hips"); });
		Host.RegisterPrefab("Prefabs/ZombieTorsoRagdoll", delegate { return Ragdoll("ZombieTorsoRagdoll", "j_torso"); });
		Host.RegisterPrefab("Prefabs/ZombieLegsRagdoll", delegate { return Ragdoll("ZombieLegsRagdoll", "j_hips"); });
		Host.RegisterPrefab("Prefabs/DogRagdoll", delegate { return Ragdoll("DogRagdoll", "j_body"); });
		Host.RegisterScene(name, delegate { Build(intro, help, mechanics); });
	}

	public static string Name(string world, int level)
	{
		return world + (level < 10 ? "0" : "") + level;
	}

	/// <summary>
	/// Enters a level through the fade and the loading screen, from a screen with its fader (faded
	/// in long ago), with Scenes set as the level list sets them (the intro: as the first start
	/// does); set once the screen left is gone, so a level left sees none of it. Returns once the
	/// level's scene is loaded.
	/// </summary>
	public static void Enter(string world, int level)
	{
		if (CameraFade.Instance == null) Host.Build(delegate { new GameObject("CameraFade").AddComponent<CameraFade>().fadeIntoScene = false; });
		string name = Name(world, level);
		LevelEngine before = LevelEngine.Instance;
		ApplicationManager.Instance.LoadScene(name, 0.5f);
		Assert.True(Host.RunUntil(delegate { return Application.loadedLevelName == Boot.LoadingScreen; }, 150), "never left for " + name);
		Scenes.currentWorld = world;
		Scenes.currentLevel = level;
		if (level > 0)
		{
			Scenes.mi_currentWorld = Array.IndexOf(new string[] { "", "Beach", "Desert", "Bayou" }, world);
			Scenes.mi_currentSection = (level - 1) / 5 + 1;
			Scenes.mi_currentLevel = (level - 1) % 5 + 1;
		}
		Assert.True(Host.RunUntil(delegate { return Application.loadedLevelName == name && LevelEngine.Instance != before; }, 150), "never loaded " + name);
	}

	/// <summary>
	/// Runs until the zombie's intro is over and the level has started.
	/// </summary>
	public static void Started()
	{
		Assert.True(Host.RunUntil(delegate { return LevelEngine.Instance != null && LevelEngine.Instance.IsLevelStarted; }, 300), "the level never started");
	}

	public static void Play(string world, int level)
	{
		Enter(world, level);
		Started();
	}

	/// <summary>
	/// Runs until the level is loaded anew (after a death or a replay), and checks it started at
	/// once, with no intro.
	/// </summary>
	public static void Reloaded(string name)
	{
		LevelEngine before = LevelEngine.Instance;
		Assert.True(Host.RunUntil(delegate { return LevelEngine.Instance != null && LevelEngine.Instance != before; }, 300), "never reloaded");
		Assert.Equal(name, Application.loadedLevelName);
		Host.RunFrames(2);
		Assert.True(LevelEngine.Instance.IsLevelStarted);
	}

	/// <summary>
	/// The whole zombie walks into the exit (a physics contact, sent).
	/// </summary>
	public static void ReachExit()
	{
		GameObject.Find("LevelExit").SendMessage("OnCollisionEnter", new Collision(CharacterSwitcher.Instance.ZombieFull_scriptRef.collider, Vector3.left));
	}

	/// <summary>
	/// A fuel can of the level, for the test's mechanics.
	/// </summary>
	public static Collectables Can(int id, float x)
	{
		GameObject go = Box(Go("Can" + id, null, x, 1, 0), Vector3.zero, Vector3.one).gameObject;
		Collectables can = go.AddComponent<Collectables>();
		can.collectableID = id;
		can.meshToChange = Go("Mesh", go, 0, 0, 0);
		can.meshToChange.AddComponent<MeshFilter>();
		can.meshTaken = new Mesh();
		can.collectEffect = Host.Prefab(delegate { return new GameObject("CollectEffect"); });
		return can;
	}

	/// <summary>
	/// Spikes of the level, for the test's mechanics.
	/// </summary>
	public static Pikes Spikes(float x)
	{
		return Box(Go("Pikes", null, x, 0, 0), Vector3.zero, Vector3.one).gameObject.AddComponent<Pikes>();
	}

	/// <summary>
	/// A lever of the level, whose switch (returned) drives the lever's handle and a door 5 further
	/// right, for the test's mechanics. It starts off: the switch's start turns the handle to the back.
	/// </summary>
	public static Switch Lever(float x)
	{
		GameObject go = Go("Lever", null, x, 0, 0);
		Clips(go, 1f, "FullBack2Front", "FullFront2Back", "TorsolBack2Front", "TorsolFront2Back", "IdleBack", "IdleFront");
		Lever handle = go.AddComponent<Lever>();
		handle.positionStart = global::Lever.POSITION.FRONT;
		GameObject popup = Go("LeverActivationPopup", go, 0, 4, -5);
		GameObject help = Go("btnHelp", Go("Bulle", popup, 0, 0, 0), 0, 0, 0);
		help.AddComponent<BoxCollider>();
		popup.AddComponent<LeverPopup>().mRef = help.transform;
		GameObject door = Go("Door", null, x + 5, 0, 0);
		Clips(Go("DoorSingle", door, 0, 0, 0), 1f, "Idle_Close", "Idle_Open", "Open", "Closing");
		Switch lever = go.AddComponent<Switch>();
		lever.oToActivate = new MonoBehaviour[] { handle, door.AddComponent<DoorSingle>() };
		return lever;
	}

	static void Build(SpawnPoint.IntroType intro, HudManager.HELP_TYPE help, Action mechanics)
	{
		Go("Right_side", null, -50, 0, 0);
		Go("Left_side", null, 50, 0, 0);
		GameObject cam = Go("Main Camera", null, 0, 3, -20);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraSeeker>();
		new GameObject("CameraFade").AddComponent<CameraFade>();
		new GameObject("LevelEngine").AddComponent<LevelEngine>();
		new GameObject("DynamicTutorialManager").AddComponent<DynamicTutorialManager>();
		Help(new GameObject("TutorialManager").AddComponent<TutorialManager>());
		Hud(help);
		Go("SpawnPoint", null, 0, 0, 0).AddComponent<SpawnPoint>().mStartIntro = intro;
		Box(Go("LevelExit", null, 12, 1, 0), Vector3.zero, new Vector3(1, 3, 1)).gameObject.AddComponent<LevelExit>();
		if (mechanics != null) mechanics();
	}

	static void Hud(HudManager.HELP_TYPE help)
	{
		GameObject hud = new GameObject("HUD");
		Camera cam = Go("HudCamera", hud, 0, 0, -100).AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 20;
		Button("btnPause", hud, -27, 17);
		Button("btnReplay", hud, -22, 17);
		Button("btnStore", hud, 27, 17);
		Text(hud, "LevelTitle", 0, 17);
		Button("btnConnectionHead", hud, -27, -17);
		Button("btnConnectionTorso", hud, -22, -17);
		Button("btnConnectionLegs", hud, -17, -17);

		// Placed aside in the editor; HudManager moves it 1000 to the left, into view.
		TimePopup time = Go("TimePopup", hud, 1000, 0, 0).AddComponent<TimePopup>();
		time.btnReplay = Button("btnReplay", time.gameObject, -8, 0);
		time.btnResume = Button("btnResume", time.gameObject, 0, 0);
		time.btnMariachi = Button("btnMariachi", time.gameObject, 8, 0);
		Text(time.btnMariachi, "txt", 0, 0);
		time.btnCheckAsk = Button("btnCheckAsk", time.gameObject, 0, -8);
		Go("Check", time.btnCheckAsk, 0, 0, 0);
		time.oCamera = cam;

		WarningPopup popup = Go("PopupBrain", hud, 0, 0, 0).AddComponent<WarningPopup>();
		popup.btnYes = Button("btnYes", popup.gameObject, 20, -17);
		popup.btnNo = Button("btnNo", popup.gameObject, -20, -17);
		popup.definition = Text(popup.gameObject, "Definition", 0, 5);
		popup.mo_oneBrain = Go("OneBrain", popup.gameObject, 0, -5, -50);
		popup.ms_qteBrain = Text(popup.mo_oneBrain, "Quantity", 0, 0);
		popup.mo_mariachiPinata = Go("Mariachi", popup.gameObject, 0, -5, -50);
		popup.oCamera = cam;

		PerfectPopup perfect = Go("PopupPerfect", hud, 0, 10, -50).AddComponent<PerfectPopup>();
		Go("Popup", perfect.gameObject, 0, 0, 0);

		GameObject banner = Go("AchievementsPopup", hud, 0, 25, -50);
		PackedSprite sprite = banner.AddComponent<PackedSprite>();
		sprite.width = 30;
		sprite.height = 6;
		banner.AddComponent<StyleSheet>();
		Text(banner, "Title", 0, 1);
		Text(banner, "Description", 0, -1);
		banner.AddComponent<AchievementsPopup>().AchievementToSize = Go("Background", banner, 0, 0, 0);
		banner.GetComponent<AchievementsPopup>().AchievementToSize.AddComponent<MeshRenderer>();

		HudManager manager = hud.AddComponent<HudManager>();
		manager.helpType = help;
		manager.popupBrain = popup;
		manager.popupPerfect = perfect;
	}

	// The help pages of the pause menu: five pages with their dots, the background and back.
	static void Help(TutorialManager help)
	{
		help.mPageList = new List<GameObject>();
		for (int i = 0; i < 5; i++)
			help.mPageList.Add(Host.Prefab(delegate { return Go("Page", null, 0, 0, -50).AddComponent<StyleSheet>().gameObject; }));
		help.mDotSelector = Host.Prefab(delegate
		{
			GameObject dot = Go("Dot", null, 0, -15, -50);
			dot.AddComponent<MeshRenderer>();
			dot.AddComponent<StyleSheet>();
			return dot.AddComponent<TutorialSelectorDot>().gameObject;
		});
		help.mTutoBG = Host.Prefab(delegate { return Box(Go("TutoBG", null, 0, 0, 0), new Vector3(0, 0, -45), new Vector3(60, 40, 1)).gameObject; });
		help.mBackBtn = Host.Prefab(delegate { return Offset("btnBack", -27, -17); });
	}

	// The player: the switcher with its aiming and particles (on a child ahead of the parts, so
	// it is awake when they are), the four linker bubbles the parts share, the four parts and the
	// part buttons.
	static GameObject Player()
	{
		GameObject player = new GameObject("Player");
		GameObject blood = new GameObject("Blood");
		GameObject holder = Go("Switcher", player, 0, 0, 0);
		CharacterSwitcher sw = holder.AddComponent<CharacterSwitcher>();
		AimingCtrl aim = holder.AddComponent<AimingCtrl>();
		aim.targetRef = Go("Target", holder, 0, 0, 0).transform;
		aim.trajectoryRef = new GameObject("Round");
		aim.trajectoryRef.AddComponent<Rigidbody>();
		aim.trajectoryRef.AddComponent<BoxCollider>();
		aim.trajectoryRef.AddComponent<MeshRenderer>();
		aim.trajectoryRef.AddComponent<TrajectoryBullet>();
		holder.AddComponent<Trajectory>();
		holder.AddComponent<ParticleGenerator>();

		Transform head = Bubble(player, LinkerPopup.LinkType.Head);
		Transform legs = Bubble(player, LinkerPopup.LinkType.Legs);
		Transform reconnect = Bubble(player, LinkerPopup.LinkType.Reconnect);
		Transform torso = Bubble(player, LinkerPopup.LinkType.Torso);
		sw.oLinker_Ref_1 = head;
		sw.oLinker_Ref_2 = legs;
		sw.oLinker_Ref_3 = reconnect;
		sw.oLinker_Ref_4 = torso;

		sw.ZombieFull_scriptRef = Part<ZombieCtrlFull>(player, "ZombieFull", blood, "Zombie_Head", "Zombie_Legs", "Zombie_Torso");
		sw.ZombieFull_scriptRef.LinkerHeadRef = head;
		sw.ZombieFull_scriptRef.LinkerTorsoRef = torso;
		sw.ZombieFull_scriptRef.LinkerLegRef = legs;
		sw.ZombieFull_scriptRef.LinkerReconnectRef = reconnect;
		sw.ZombieTorso_scriptRef = Part<ZombieCtrlTorso>(player, "ZombieTorso", blood, "Zombie_Head", "Zombie_Torso");
		sw.ZombieTorso_scriptRef.LinkerHeadRef = head;
		sw.ZombieTorso_scriptRef.LinkerReconnectRef = reconnect;
		sw.ZombieHead_scriptRef = Part<ZombieCtrlHead>(player, "ZombieHead", blood);
		sw.ZombieHead_scriptRef.LinkerReconnectRef = reconnect;
		sw.ZombieLegs_scriptRef = Part<ZombieCtrlLegs>(player, "ZombieLegs", blood, "Zombie_Legs");
		sw.ZombieLegs_scriptRef.LinkerReconnectRef = reconnect;
		sw.ZombieFull = sw.ZombieFull_scriptRef.gameObject;
		sw.ZombieTorso = sw.ZombieTorso_scriptRef.gameObject;
		sw.ZombieHead = sw.ZombieHead_scriptRef.gameObject;
		sw.ZombieLegs = sw.ZombieLegs_scriptRef.gameObject;
		sw.Zombiebtn_Head = Go("btnHead", player, 0, 0, 0);
		sw.Zombiebtn_Torso = Go("btnTorso", player, 0, 0, 0);
		sw.Zombiebtn_Legs = Go("btnLegs", player, 0, 0, 0);
		sw.Zombiebtn_Head.AddComponent<MeshRenderer>();
		sw.Zombiebtn_Torso.AddComponent<MeshRenderer>();
		sw.Zombiebtn_Legs.AddComponent<MeshRenderer>();
		return player;
	}

	static Transform Bubble(GameObject player, LinkerPopup.LinkType type)
	{
		GameObject go = Box(Go(type + "Linker", player, 0, 0, 0), Vector3.zero, new Vector3(2, 2, 1)).gameObject;
		LinkerPopup bubble = go.AddComponent<LinkerPopup>();
		bubble.linkType = type;
		bubble.mRef = go.transform;
		return go.transform;
	}

	static T Part<T>(GameObject player, string name, GameObject blood, params string[] skin) where T : ZombieCtrlBase
	{
		GameObject go = Go(name, player, 0, 0, 0);
		go.tag = "Player";
		go.AddComponent<Rigidbody>();
		Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		go.AddComponent<AccessoryLinker>();
		go.AddComponent<RagdollPartLinker>();
		GameObject model = Go(name + "Model", go, 0, 0, 0);
		Clips(model, 1f, PartClips);
		if (skin.Length > 0)
		{
			GameObject mesh = Go(name, go, 0, 0, 0);
			foreach (string piece in skin) Go(piece, mesh, 0, 0, 0).AddComponent<MeshRenderer>();
		}
		T part = go.AddComponent<T>();
		part.animContainer = model;
		part.mRefBlood = blood;
		return part;
	}

	static GameObject Ragdoll(string name, string joint)
	{
		GameObject ragdoll = new GameObject(name);
		Go(joint, ragdoll, 0, 0, 0).AddComponent<Rigidbody>();
		ragdoll.AddComponent<RagdollPartLinker>();
		ragdoll.AddComponent<AccessoryLinker>();
		return ragdoll;
	}

	// The results popup, instantiated at the origin: its buttons, the background tap that skips
	// the count-up, the counters and their labels, and the Facebook poster.
	static GameObject Results()
	{
		GameObject root = new GameObject("WinPopup");
		string[] buttons = { "btnLevelSelector", "btnFacebook", "btnLeaderboard", "btnMainMenu", "btnNext" };
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], root, -20 + 10 * i, -12);
		root.transform.Find("btnLeaderboard").gameObject.AddComponent<PackedSprite>();
		WinPopup win = root.AddComponent<WinPopup>();
		win.btnBG = Box(Go("btnBG", root, 0, 0, -40), Vector3.zero, new Vector3(60, 40, 1)).gameObject;
		win.mLevelLabels = Text(root, "Level", 0, 12);
		win.mCollectablePtsLabels = Text(root, "CollectableLabel", -10, 6);
		win.mCollectablePts = Text(root, "Collectable", 10, 6);
		win.mScorePtsLabels = Text(root, "TimeLabel", -10, 3);
		win.mScorePts = Text(root, "Time", 10, 3);
		win.mFashionPtsLabels = Text(root, "FashionLabel", -10, 0);
		win.mFashionPts = Text(root, "Fashion", 10, 0);
		win.mTotalScorePtsLabels = Text(root, "TotalLabel", -10, -4);
		win.mTotalScorePts = Text(root, "Total", 10, -4);
		root.AddComponent<FacebookManager>();
		return root;
	}

	// The pause menu, parented to the HUD, with a camera of its own for its buttons; the sound
	// buttons answer on the HUD camera.
	static GameObject Pause()
	{
		GameObject root = new GameObject("menuPause");
		PauseMenu menu = root.AddComponent<PauseMenu>();
		Go("BG", root, 0, 0, -45);
		Go("WarningPopup", root, 0, 0, -50);
		menu.mainSection = Go("MainSection", root, 0, 0, 0);
		menu.btn_resume = Button("btnResume", menu.mainSection, 0, 10);
		menu.btn_levelSelector = Button("btnLevelSelector", menu.mainSection, -10, 0);
		menu.btn_mainMenu = Button("btnMainMenu", menu.mainSection, 10, 0);
		menu.btn_help = Button("btnHelp", menu.mainSection, 0, -10);
		menu.btn_mariachi = Button("btnMariachi", menu.mainSection, 0, 0);
		menu.txt_mariachi = Text(menu.btn_mariachi, "txt", 0, 0);
		menu.btn_fx = Button("btnFx", root, 20, -12);
		menu.mute_fx = Go("mute", menu.btn_fx, 0, 0, 0);
		menu.btn_mus = Button("btnMus", root, 25, -12);
		menu.mute_mus = Go("mute", menu.btn_mus, 0, 0, 0);
		menu.oCamera = Go("PauseCamera", root, 0, 0, -100).AddComponent<Camera>();
		menu.oCamera.orthographic = true;
		menu.oCamera.orthographicSize = 20;
		return root;
	}

	// The Mariachi skip: the slot (tap anywhere on it), four mariachis and the piñata, each playing
	// In then Loop, then Out; the piñata swaps for its broken model.
	static GameObject Mariachis()
	{
		GameObject root = Box(new GameObject("MariachiPinata"), new Vector3(0, 0, -50), new Vector3(40, 30, 1)).gameObject;
		Pinata pinata = root.AddComponent<Pinata>();
		pinata.mMinScore = 5000;
		pinata.mMaxScore = 15000;
		pinata.mScoreText = Text(root, "Score", 0, 0);
		pinata.mMariachiA = Queued(root, "MariachiA");
		pinata.mMariachiB = Queued(root, "MariachiB");
		pinata.mMariachiC = Queued(root, "MariachiC");
		pinata.mMariachiD = Queued(root, "MariachiD");
		pinata.mPinata = Queued(root, "Pinata");
		pinata.mPinata.gameObject.AddComponent<SkinnedMeshRenderer>();
		pinata.mPrefabBG = Go("BG", root, 0, 0, -45);
		pinata.mPrefabPinataBreak = Queued(null, "PinataBreak").gameObject;
		return root;
	}

	static QueuedAnim Queued(GameObject parent, string name)
	{
		GameObject go = Go(name, parent, 0, 0, -50);
		Clips(go, 1f, "In", "Loop", "Out");
		QueuedAnim queued = go.AddComponent<QueuedAnim>();
		queued.sAnimName1 = "In";
		queued.sAnimName2 = "Loop";
		queued.sAnimName3 = "Out";
		return queued;
	}

	static GameObject TutoMessage()
	{
		GameObject root = new GameObject("Tuto_Message");
		TutorialMessage message = root.AddComponent<TutorialMessage>();
		message.oTitle = Text(root, "Title", 0, 4);
		message.oDescription = Text(root, "Description", 0, 0);
		message.oConfirm = Button("btnConfirm", root, 0, -4);
		return root;
	}

	static GameObject TutoArrow()
	{
		GameObject root = new GameObject("Tuto_Arrow");
		GameObject arrow = Go("Arrow", root, 0, 0, 0);
		arrow.AddComponent<MeshRenderer>();
		root.AddComponent<TutorialArrow>().oPackedSprite = arrow.AddComponent<PackedSprite>();
		return root;
	}

	public static GameObject Go(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Placeholder clips of that length, as an Animation of the object.
	/// </summary>
	public static void Clips(GameObject go, float length, params string[] names)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string name in names) anim.AddClip(new AnimationClip(name, length), name);
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	// A button made at the origin (or aside): its collider is its child "Button", placed by the
	// designer where it shows.
	static GameObject Offset(string name, float x, float y)
	{
		GameObject root = new GameObject(name);
		Button("Button", root, x, y);
		return root;
	}

	// A HUD button: a collider at z -50.
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		return Box(Go(name, parent, x, y, -50), Vector3.zero, new Vector3(3, 3, 1)).gameObject;
	}

	static SpriteText Text(GameObject parent, string name, float x, float y)
	{
		return Go(name, parent, x, y, 0).AddComponent<SpriteText>();
	}
}

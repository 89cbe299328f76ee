// Unity's part of the boot: the scenes the start can build and the persistent manager prefab, with
// the inspector values their code needs. Scenes and prefabs are not written: these builders hold
// only what the code looks up. The tests build their scenes with them too.
using UnityEngine;

public static class Boot
{
	public const string ApplicationScreen = "ApplicationScreen";
	public const string LoadingScreen = "LoadingScreen";
	public const string ManagerPrefab = "Prefabs/_ApplicationManager";

	public static void Register()
	{
		Host.RegisterScene(ApplicationScreen, BuildApplicationScreen);
		Host.RegisterScene(LoadingScreen, BuildLoadingScreen);
		Host.RegisterPrefab(ManagerPrefab, BuildManagers);
	}

	// Scene 0: the persistent managers, the fader and the two splash screens.
	public static void BuildApplicationScreen()
	{
		Object.Instantiate(Resources.Load(ManagerPrefab));
		new GameObject("CameraFade").AddComponent<CameraFade>();
		GaldavoScreen galdavo = new GameObject("GaldavoScreen").AddComponent<GaldavoScreen>();
		new GameObject("PublisherScreen").AddComponent<PublisherScreen>().GaldavoSplashScreen = galdavo;
	}

	public static void BuildLoadingScreen()
	{
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
	}

	// The prefab that ApplicationScreen holds and LevelEngine instantiates when it is missing. The
	// components are added in the start order the code needs: AudioManager builds its lists before
	// ProfileManager loads the options, which ProgressionManager then reads.
	public static GameObject BuildManagers()
	{
		GameObject root = new GameObject("_ApplicationManager");
		root.AddComponent<ApplicationManager>();
		root.AddComponent<AudioManager>();
		BuildAudioTree(root.transform);
		root.AddComponent<ProfileManager>();
		root.AddComponent<ProgressionManager>().mWorldXml = (TextAsset)Resources.Load("World");
		root.AddComponent<AccessoryManager>().mAccessory = Accessories();
		root.AddComponent<AchievementManager>();
		ScoreManager score = root.AddComponent<ScoreManager>();
		score.BaseScoreTime = 15000;
		score.PointPerSeconds = 100;
		root.AddComponent<ResourceManager>();
		root.AddComponent<EventManager>();
		root.AddComponent<InAppPurchaseManager>();
		root.AddComponent<TapjoyManagerStart>();
		root.AddComponent<OpenFeintController>();
		root.AddComponent<FlurryManager>();
		return root;
	}

	// AUDIO_MANAGER/<category>/<sound>: a silent placeholder source per SoundID, under the category
	// its name prefix gives; each category node holds the template source.
	static void BuildAudioTree(Transform root)
	{
		GameObject tree = new GameObject("AUDIO_MANAGER");
		tree.transform.parent = root;
		foreach (AudioManager.SoundCategories category in System.Enum.GetValues(typeof(AudioManager.SoundCategories)))
		{
			GameObject node = new GameObject(category.ToString());
			node.transform.parent = tree.transform;
			node.AddComponent<AudioSource>();
		}
		foreach (AudioManager.SoundID id in System.Enum.GetValues(typeof(AudioManager.SoundID)))
		{
			string name = id.ToString();
			GameObject sound = new GameObject(name);
			sound.transform.parent = tree.transform.Find(CategoryOf(name).ToString());
			sound.AddComponent<AudioSource>().clip = new AudioClip(name, name.StartsWith("MUS_") ? 30f : 2f);
		}
	}

	static AudioManager.SoundCategories CategoryOf(string sound)
	{
		if (sound.StartsWith("MUS_") || sound.StartsWith("STNG_")) return AudioManager.SoundCategories.MUS_BG;
		if (sound.StartsWith("VO_")) return AudioManager.SoundCategories.VO_ZOMBIE;
		if (sound.StartsWith("SFX_ZOMB_")) return AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS;
		if (sound.StartsWith("SFX_UI_")) return AudioManager.SoundCategories.SFX_UI;
		if (sound.StartsWith("SFX_INTRO_")) return AudioManager.SoundCategories.SFX_INTRO;
		if (sound.StartsWith("SFX_OUTRO_")) return AudioManager.SoundCategories.SFX_OUTRO;
		return AudioManager.SoundCategories.SFX_BG;
	}

	// The catalogue: the items RefAccessories can show, and one shirt (sold in three sleeve lengths).
	static Accessory[] Accessories()
	{
		return new Accessory[] {
			Item("HatJapanBandana", AccessoryManager.mTYPE.HAT, 150),
			Item("HatBasket", AccessoryManager.mTYPE.HAT, 150),
			Item("HatBomb", AccessoryManager.mTYPE.HAT, 200),
			Item("HatBownling", AccessoryManager.mTYPE.HAT, 200),
			Item("HatRadish", AccessoryManager.mTYPE.HAT, 250),
			Item("Google", AccessoryManager.mTYPE.GOOGLE, 100),
			Item("PantBoxer", AccessoryManager.mTYPE.PANT, 150),
			Item("Backpack1", AccessoryManager.mTYPE.BACKPACK, 300),
			Item("Tshirt", AccessoryManager.mTYPE.SHIRT, 50),
		};
	}

	static Accessory Item(string name, AccessoryManager.mTYPE type, int cost)
	{
		Accessory item = new Accessory();
		item.mName = name;
		item.mType = type;
		item.mMoneyCost = cost;
		item.mAccessoryTexture = new Texture();
		return item;
	}
}
